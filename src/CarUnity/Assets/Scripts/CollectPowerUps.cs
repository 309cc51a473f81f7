using System;
using UnityEngine;

[Serializable]
public class CollectPowerUps : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Powerup(Clone)")
        {
        }
        else if (other.gameObject.name == "Obstacle(Clone)")
        {
        }
        // Every object entered is destroyed, whatever the name checks find.
        UnityEngine.Object.Destroy(other.gameObject);
    }
}
