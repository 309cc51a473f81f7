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
        var translationFer = Input.GetAxis("Horizontal");
        var translationZ = Input.GetAxis("Vertical");

        var translationFer2 = -translationFer * speed * Time.deltaTime;
        var translationZ2 = -translationZ * speed * Time.deltaTime;
        transform.Translate(translationFer2, 0, translationZ2);

    }
}
