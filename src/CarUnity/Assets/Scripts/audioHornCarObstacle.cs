/*
 * Plays the horn clip once per obstacle, on the first frame its Rigidbody z exceeds 250, with a
 * random volume scale from 1.2 to 1.7; hasTouched prevents repeats.
 */
using System;
using UnityEngine;

[Serializable]
public class audioHornCarObstacle : MonoBehaviour
{
    public AudioClip horn;
    private AudioSource source;
    private bool hasTouched;

    public virtual void Awake()
    {
        source = gameObject.GetComponent<AudioSource>();
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        var zPos = gameObject.GetComponent<Rigidbody>().position.z;
        print("zPos: " + zPos);
        if (zPos > 250 && !hasTouched)
        {
            hasTouched = true;
            print("Entro");
            var rand = UnityEngine.Random.Range(1.2f, 1.7f);
            source.PlayOneShot(horn, rand);
        }
    }
}
