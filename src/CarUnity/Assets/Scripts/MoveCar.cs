/*
 * Moves the object with the Horizontal and Vertical input axes, after lowering its Rigidbody
 * centre of mass at start.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveCar : MonoBehaviour
{
    public float speed = 5f;
    public float turnSpeed = 8f;
    public float tilt;

    public Boundary boundary;

    public virtual void Start()
    {
        GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -0.5f, -0.3f);
    }

    public virtual void Update()
    {
        var translationX = Input.GetAxis("Horizontal");
        var translationZ = Input.GetAxis("Vertical");

        // Both axes are negated, so positive input moves along local −x and −z at speed units per
        // second.
        transform.Translate(-translationX * speed * Time.deltaTime, 0, -translationZ * speed * Time.deltaTime);

    }
}
