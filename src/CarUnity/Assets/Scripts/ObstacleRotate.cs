/*
 * Moves along local x by objectSpeed per frame, scaled by Time.timeScale so that pause and game
 * over freeze it.
 */
using System;
using UnityEngine;

[Serializable]
public class ObstacleRotate : MonoBehaviour
{
    public float objectSpeed = -2f;
    private float initialSpeed;

    public virtual void Start()
    {
        initialSpeed = objectSpeed;
    }

    public virtual void Update()
    {
        transform.Translate(objectSpeed * Time.timeScale, 0, 0);
  }
}
