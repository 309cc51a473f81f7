/*
 * Destroys any object entering this trigger; an object tagged PoliceCar first triggers an
 * EnableControls message sent up the hierarchy, which GameControl.EnableControls handles.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerDestroyZone : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("PoliceCar"))
            SendMessageUpwards("EnableControls");
        UnityEngine.Object.Destroy(other.gameObject);
    }
}
