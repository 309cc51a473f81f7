/*
 * Tracks the player car's fuel and distance, drains fuel on a timer, refills it from fuel cans and
 * reports game over on an empty tank or on contact with an obstacle. Results go up the hierarchy
 * by SendMessageUpwards: RefreshGui after each change, carrying fuel and distance, and GameOver
 * carrying the distance. Nothing ticks until EnableCarControls is called.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarStatus : MonoBehaviour
{
    public AudioClip runOutOfFuelSound;

    private float fuel;
    private float fuelDeduction = 5.0f;
    /// <summary>
    /// Countdown to the next fuel deduction; its first value of 15 differs from the 10 it is reset
    /// to afterwards.
    /// </summary>
    private float fuelDeductionCycleDistance = 15.0f;
    private float distanceTraveled;
    private string distanceTraveledKey = "distanceTraveled";

    private string fuelKey = "fuel";
    private float fuelReFill = 40.0f;
    private bool controlsAreEnabled = false;
    private AudioSource source;
    private float volLowRange = 0.5f;
    private float volHighRange = 1.0f;

    public virtual void Awake()
    {
        source = gameObject.GetComponent<AudioSource>();
    }

    public virtual void Start()
    {
        fuel = 100;
        refreshGui();
    }

    public virtual void Update()
    {
        if (!controlsAreEnabled)
            return;
        if (fuel <= 0)
            SendMessageUpwards("GameOver", distanceTraveled);
        // Distance grows 3 units per second and the countdown falls 4 per second, so the first
        // 5-point deduction comes after 3.75 s and each later one every 2.5 s; a full tank lasts
        // 3.75 + 19 × 2.5 = 51.25 s without refills.
        distanceTraveled += Time.deltaTime * 3;
        fuelDeductionCycleDistance -= Time.deltaTime * 4;
        if (fuelDeductionCycleDistance <= 0)
        {
            fuel -= fuelDeduction;
            fuelDeductionCycleDistance = 10;
        }
        refreshGui();
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("FuelCan"))
        {
            fuel += fuelReFill;
            // A refill of 40 is capped at 100, so a can picked up at 80 fuel gives 100, not 120.
            if (fuel > 100)
                fuel = 100;
            refreshGui();
        }
        else if (other.gameObject.CompareTag("CarObstacle"))
            SendMessageUpwards("GameOver", distanceTraveled);
        // The entering object is destroyed whatever its tag, untagged ones included.
        UnityEngine.Object.Destroy(other.gameObject);
    }

    private void refreshGui()
    {
        // The push order is the contract with GameControl.RefreshGui, which reads index 0 as fuel
        // and index 1 as distance.
        UnityScript.Lang.Array array = new UnityScript.Lang.Array();
        array.Push(fuel);
        array.Push(distanceTraveled);
        SendMessageUpwards("RefreshGui", array);
    }

    public virtual void EnableCarControls()
    {
        controlsAreEnabled = true;
    }
}
