/*
 * Steers the player car by moving a target x on clicks or taps and sliding the Rigidbody toward it
 * each frame. Input is ignored until EnableCarControls is called, which GameControl broadcasts
 * when the start sequence runs. The target is clamped to the Boundary range, so the car stays
 * between xMin and xMax.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CarController : MonoBehaviour
{
    public float speed = 15.0f;
    public float drift = 13.0f;
    private float initialSpeed;
    private float initialDrift;

    public Boundary boundary;
    float xPosition;
    private float startAt = 7.0f;

    private Vector3 touchPosition;
    private bool controlsAreEnabled;

    public virtual void Start()
    {
        initialSpeed = speed;
        initialDrift = drift;
        // The target starts at the car's current x, so nothing moves until the first input.
        xPosition = gameObject.GetComponent<Rigidbody>().position.x;
        print("xPosition: " + xPosition);
        Debug.Log("Width: " + Screen.width);
        Debug.Log("Height: " + Screen.height);
    }

    public virtual void Update()
    {
        if (!controlsAreEnabled)
            return;
        if (Application.platform != RuntimePlatform.Android)
        {
            if (Input.GetMouseButton(0))
            {
                touchPosition = Input.mousePosition;
                // The right half of the screen lowers x and the left half raises it; while the
                // mouse button is held, the 6.5 step repeats every frame.
                if (touchPosition.x >= Screen.width / 2)
                    xPosition -= 6.5f;
                else
                    xPosition += 6.5f;
            }
        }
        else
        {
            if ((Input.touchCount > 0))
            {
                // On Android only a new touch counts, so each tap moves the target exactly one
                // step.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    touchPosition = Input.GetTouch(0).position;
                    if (touchPosition.x >= Screen.width / 2)
                        xPosition -= 6.5f;
                    else
                        xPosition += 6.5f;
                }
            }
        }

        // Example with default bounds: from 128 a right-half tap gives 121.5, which is inside 121;
        // a second tap gives 115, clamped to 121.
        xPosition = Mathf.Clamp(xPosition, boundary.xMin, boundary.xMax);
        Vector3 v = gameObject.GetComponent<Rigidbody>().position;
        // MoveTowards advances at most drift units per second (13 by default), so a 6.5 step takes
        // about half a second and never overshoots.
        v.x = Mathf.MoveTowards(v.x, xPosition, drift * Time.deltaTime);
        gameObject.GetComponent<Rigidbody>().position = v;
    }

    public virtual void EnableCarControls()
    {
        controlsAreEnabled = true;
    }
}
