/*
 * Plays a one-shot sound when a trigger collider tagged CarObstacle or FuelCan enters: the crash
 * clip for an obstacle and the refill clip for a fuel can.
 */
using UnityEngine;

[System.Serializable]
public class AudioOnCollide : MonoBehaviour {
	public AudioClip crash;
	public AudioClip refill;
	private AudioSource source;
	private float lowPitchRange = 0.75f;
	private float highPitchRange = 1.5f;
	private float velToVol = 0.2f;
	private float velocityClipSplit = 10f;

	public virtual void Awake () {
		// Needs an AudioSource on the same object; Awake caches it before any trigger event can
		// arrive.
		source = GetComponent<AudioSource>();
	}

	public virtual void OnTriggerEnter (Collider other){
		if (other.gameObject.CompareTag ("CarObstacle")) {
			// Pitch is set on the shared source before each shot, drawn from 0.75 to 1.5, and
			// PlayOneShot's volume scale is drawn from 0.5 to 1.0.
			source.pitch = Random.Range (lowPitchRange, highPitchRange);
			var rand = Random.Range (.5f, 1.0f);
			source.PlayOneShot (crash, rand);
		}
		if( other.gameObject.CompareTag("FuelCan")){
			source.pitch = Random.Range (lowPitchRange, highPitchRange);
			var rand = Random.Range (.5f, 1.0f);
			source.PlayOneShot (refill, rand);
		}
	}
}
