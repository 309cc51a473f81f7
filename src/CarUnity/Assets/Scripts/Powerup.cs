/*
 * Moves the power-up along local z by objectSpeed per frame, scaled by Time.timeScale.
 */
using System;
using UnityEngine;

[Serializable]
public class Powerup : MonoBehaviour
{
    public float objectSpeed = 0.05f;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.Translate(0, 0, objectSpeed * Time.timeScale);
    }
}
