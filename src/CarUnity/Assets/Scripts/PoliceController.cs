/*
 * Moves a police car along z. Until PoliceCatchUpCar is called, it moves by objectSpeed per frame
 * scaled by Time.timeScale. After that call, it slides its Rigidbody's z toward 370 at drift units
 * per second. SetSpeed replaces the per-frame speed.
 */
using System;
using UnityEngine;

[Serializable]
public class PoliceController : MonoBehaviour
{
    public float objectSpeed = -0.04f;

    public float drift = 13.0f;

    public GameObject policeCar;

    private bool isCatched;
    private float zCatchedPosition = 370f;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        if (!isCatched)
        {
            transform.Translate(0, 0, objectSpeed * Time.timeScale);
        }
        else
        {
            Vector3 v;
            v = ((Rigidbody)GetComponent("Rigidbody")).position;
            v.z = Mathf.MoveTowards(v.z, zCatchedPosition, drift * Time.deltaTime);
            ((Rigidbody)GetComponent("Rigidbody")).position = v;
        }
    }

    public virtual void PoliceCatchUpCar()
    {
        isCatched = true;
        objectSpeed = 0.09f;
        Vector3 v;
        v = ((Rigidbody)GetComponent("Rigidbody")).position;
        // This is an immediate first step; clones made by GameControl.CarCatchUp already start at
        // z 370, so for them it moves nothing.
        v.z = Mathf.MoveTowards(v.z, zCatchedPosition, drift * Time.deltaTime);
        ((Rigidbody)GetComponent("Rigidbody")).position = v;
    }

    public virtual void SetSpeed(float newSpeed)
    {
        objectSpeed = newSpeed;
    }
}
