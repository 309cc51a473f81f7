/*
 * Spawns the fuel prefab every spawnCyclePowerup seconds in one of three random lanes, keeping the
 * prefab's own y and z. LevelUp shortens the cycle, and Stop stretches it to 1000 seconds.
 */
using System;
using UnityEngine;

[Serializable]

public class SpawnFuel : MonoBehaviour
{
	public GameObject obstacle;
	float timeElapsed = 0;
	float timeCounter = 0;
	public float spawnCyclePowerup = 17f;
	private float initialSpawnCyclePowerup;

	public virtual void Start () {
		this.timeCounter = this.spawnCyclePowerup;
		this.initialSpawnCyclePowerup = this.spawnCyclePowerup;
	}

	public virtual void Update () {
		this.timeCounter -= Time.deltaTime;
		GameObject cloneObs = null;
		if (this.timeCounter <= 0) {
			// The timer reloads from the current cycle, so Stop and LevelUp take effect only after
			// the next spawn.
			this.timeCounter = this.spawnCyclePowerup;
			cloneObs = (GameObject)(Instantiate(this.obstacle));
			Vector3 vector1 = cloneObs.transform.position;
			var lane = randomLane ();
			cloneObs.transform.position = new Vector3(lane, vector1.y, vector1.z);
		}
	}
	
	public virtual float randomLane ()
	{
		var lane1 = 134f;
		var lane2 = 128f;
		var lane3 = 122f;
		// Integer Random.Range excludes its maximum, so 1, 2 and 3 map to x 134, 128 and 122.
		int whichLane = UnityEngine.Random.Range (1, 4);
		return whichLane == 1 ? lane1 : whichLane == 2 ? lane2 : whichLane == 3 ? lane3 : lane2;
	}
	
	public virtual void Stop () {
		this.spawnCyclePowerup = 1000;
	}
	
	public virtual void LevelUp (float newVelocity) {
		if(this.spawnCyclePowerup <= 10){
			return;
		}
		// Example: a level of 0.9 gives 17 − 0.54 = 16.46; once the cycle is 10 or less, later
		// calls are ignored.
		this.spawnCyclePowerup = this.initialSpawnCyclePowerup - (newVelocity * 0.6f);
	}
}
