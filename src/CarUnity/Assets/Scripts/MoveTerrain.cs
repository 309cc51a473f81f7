/*
 * Keeps terrain pieces moving. At start it pushes the existing piece along z. When a
 * Terrain-tagged collider enters this trigger, it destroys that collider's parent after one second
 * and spawns a new piece at the original position and rotation. LevelUp raises the force given to
 * pieces spawned after it.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveTerrain : MonoBehaviour
{
    public GameObject terrainToSpawn;
    public GameObject actualTerrain;

    private Vector3 positionToSpawn;

    Quaternion rotation;

    public float power = 1000f;
    private float initialPower;

    public virtual void Start()
    {
        positionToSpawn = actualTerrain.transform.position;
        rotation = actualTerrain.transform.rotation;
        initialPower = power;
        print("Entro");
        // AddForce with the default force mode is applied just once, so each piece gets a single
        // push when it is created.
        actualTerrain.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, power));
  }

    public virtual void spawnTerrain()
    {
        var newTerrain = (GameObject)UnityEngine.Object.Instantiate(terrainToSpawn, positionToSpawn, rotation);
        newTerrain.GetComponent<Rigidbody>().AddForce(new Vector3(0, 0, power));
    }

    public virtual void OnTriggerEnter(Collider other)
  {
        if (other.gameObject.CompareTag("Terrain"))
        {
          UnityEngine.Object.Destroy(other.gameObject.transform.parent.gameObject, 1);
          spawnTerrain();
        }
  }

  public virtual void LevelUp(float newPower)
  {
      // Example: LevelUp(0.9) gives 1000 + 0.9 × 100 = 1090 with the default initial power.
      power = initialPower + (newPower * 100);
  }
}
