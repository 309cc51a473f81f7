using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarStatus : MonoBehaviour
{
    public AudioClip runOutOfFuelSound;

    private float fuel;
    private float fuelDeduction = 5.0f;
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
        CarStatus CarStatus = this;
        CarStatus.fuel = 100;
        CarStatus.refreshGui();
    }

    public virtual void Update()
    {
        CarStatus CarStatus = this;
        if (!CarStatus.controlsAreEnabled)
            return;
        if (CarStatus.fuel <= 0)
            CarStatus.SendMessageUpwards("GameOver", CarStatus.distanceTraveled);
        CarStatus.distanceTraveled += Time.deltaTime * 3;
        CarStatus.fuelDeductionCycleDistance -= Time.deltaTime * 4;
        if (CarStatus.fuelDeductionCycleDistance <= 0)
        {
            CarStatus.fuel -= CarStatus.fuelDeduction;
            CarStatus.fuelDeductionCycleDistance = 10;
        }
        CarStatus.refreshGui();
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        CarStatus CarStatus = this;
        if (other.gameObject.CompareTag("FuelCan"))
        {
            CarStatus.fuel += CarStatus.fuelReFill;
            if (CarStatus.fuel > 100)
                CarStatus.fuel = 100;
            CarStatus.refreshGui();
        }
        else if (other.gameObject.CompareTag("CarObstacle"))
            CarStatus.SendMessageUpwards("GameOver", CarStatus.distanceTraveled);
        UnityEngine.Object.Destroy(other.gameObject);
    }

    private void refreshGui()
    {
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
