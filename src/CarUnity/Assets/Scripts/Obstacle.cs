/*
 * Moves the obstacle along local z by objectSpeed per frame, scaled by Time.timeScale so that it
 * stops while time is frozen.
 */
using System;
using UnityEngine;

[Serializable]
public class Obstacle : MonoBehaviour
{
    public float objectSpeed = -2f;
    private float initialSpeed;

    public virtual void Start()
    {
        initialSpeed = objectSpeed;
    }
  public virtual void Update()
  {
        initialSpeed = objectSpeed;
        transform.Translate(0, 0, objectSpeed * Time.timeScale);
  }
}
