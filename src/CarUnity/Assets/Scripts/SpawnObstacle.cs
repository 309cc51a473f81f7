/*
 * Spawns one of three obstacle prefabs, chosen at random, in a random lane: the first after 15
 * seconds and then one every spawnCycleObstacle seconds. LevelUp subtracts the level value from
 * the initial cycle, Stop stretches the cycle to 1000 seconds and Resume restores the initial
 * value.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnObstacle : MonoBehaviour
{
	public GameObject obstacle1;
	public GameObject obstacle2;
	public GameObject obstacle3;
	float timeElapsed = 0;
	float timeCounter = 0;

	private float startSpawnObstacleCycle = 15f;
	public float spawnCycleObstacle = 5f;
	private float initialSpawnCycleObstacle;

	public virtual void Start () {
		// The first countdown uses startSpawnObstacleCycle, giving 15 seconds before any obstacle
		// appears.
		this.timeCounter = this.startSpawnObstacleCycle;
		this.initialSpawnCycleObstacle = this.spawnCycleObstacle;
	}

	public virtual void Update () {
		this.timeCounter -= Time.deltaTime;
		if (this.timeCounter <= 0) {
			GameObject cloneObs = null;
			// The countdown reloads from the current cycle, so Stop, Resume and LevelUp apply from
			// the next interval.
			this.timeCounter = this.spawnCycleObstacle;
			cloneObs = RandomCarObstacle();
			Vector3 vector1 = cloneObs.transform.position;
			var lane = randomLane ();
			// Only x is replaced; y and z come from the prefab.
			cloneObs.transform.position = new Vector3(lane, vector1.y, vector1.z);
		}
	}

	public virtual float randomLane ()
	{
		var lane1 = 134f;
		var lane2 = 128f;
		var lane3 = 122f;
		// 1, 2 and 3 select x 134, 128 and 122, the same lanes SpawnFuel uses.
		int whichLane = UnityEngine.Random.Range (1, 4);
		return whichLane == 1 ? lane1 : whichLane == 2 ? lane2 : whichLane == 3 ? lane3 : lane2;
	}

	public virtual GameObject RandomCarObstacle ()
	{
		// Integer Range(1, 4) yields 1 to 3, each picking one prefab with equal chance.
		int whichCar = UnityEngine.Random.Range (1, 4);
		return whichCar == 1 ? (GameObject)(Instantiate(this.obstacle1)) : whichCar == 2 ? (GameObject)(Instantiate(this.obstacle2)) : whichCar == 3 ? (GameObject)(Instantiate(this.obstacle3)) : (GameObject)(Instantiate(this.obstacle1));
	}

	public virtual void Stop () {
		this.spawnCycleObstacle = 1000;
	}
	
	public virtual void Resume () {
		this.spawnCycleObstacle = this.initialSpawnCycleObstacle;
	}

	public virtual void LevelUp (float newVelocity) {
		if(this.spawnCycleObstacle <= 1){
			return;
		}
		// Example: a level of 0.9 gives 5 − 0.9 = 4.1; at score 450 the level 4.05 gives 0.95, and
		// from then on the ≤ 1 guard blocks further changes.
		this.spawnCycleObstacle = this.initialSpawnCycleObstacle  - newVelocity;
	}
}
