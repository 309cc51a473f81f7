/*
 * Scrolls the ground texture vertically by Time.time × speed; Stop sets speed to 0, which sends
 * the offset back to 0.
 */
using System;
using UnityEngine;

[Serializable]
public class GroundMovement : MonoBehaviour
{
    public float speed = 0.5f;

    public virtual void Update()
    {
        var offset = Time.time * speed;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, offset);
  }

  public virtual void Stop()
  {
        speed = 0;
  }
}
