/*
 * Steers the cube and camera sideways from the horizontal mouse or touch position. It dispatches
 * Start on the first press and stops for good on Lose.
 */
using System;
using UnityEngine;

public class TouchControl : MonoBehaviour, IEventListener
{
    public float position;
    public Transform cube;
    public Transform cam;
    public bool Center;
    private bool started;
    private bool lose;
    private bool pressing;
    /// <summary>
    /// offset adds the screen position at each press and subtracts it at each release, so a new
    /// drag continues from where the last one ended instead of jumping.
    /// </summary>
    private float offset;

    void Start() {
        AddEventHandlers();
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    void Update()
    {
        if (lose) {
            return;
        }
        if (Input.GetMouseButton(0))
        {
            if (!pressing) {
                // Example with offset 0: a press at 0.7 screen width adds 0.2, so position starts
                // at 0 there; dragging on to 0.9 gives 0.2 times 2.65, about 0.53.
                offset += (Input.mousePosition.x / Screen.width) - 0.5f;
                pressing = true;
            }
            position = (Input.mousePosition.x / Screen.width) - 0.5f - offset;
            position *= 2.65f;

            if (!started)
            {
                EventDispatcher.Instance.Dispatch(EventID.Start);
                started = true;
            }
        } else {
            if (pressing) {
                offset -= (Input.mousePosition.x / Screen.width) - 0.5f;
                pressing = false;
            }
        }

        if (Center) {
            position = 0.0f;
        }

        Vector3 cubePosition = this.cube.transform.localPosition;
        float cubeGoal = this.position * 1.1f;
        // Lerping a fixed fraction of the gap each frame eases the cube toward 1.1 times position
        // and the camera, more slowly, toward 0.7 times it.
        cubePosition.x = Mathf.Lerp(cubePosition.x, cubeGoal, 0.2f);
        this.cube.transform.localPosition = cubePosition;

        Vector3 camPosition = this.cam.transform.localPosition;
        float camGoal = this.position * 0.7f;
        camPosition.x = Mathf.Lerp(camPosition.x, camGoal, 0.1f);
        this.cam.transform.localPosition = camPosition;
	}

    public void AddEventHandlers()
    {
        EventDispatcher.Instance.AddEventHandler(EventID.Lose, OnLose);
    }

    public void RemoveEventHandlers()
    {
        EventDispatcher.Instance.RemoveEventHandler(EventID.Lose, OnLose);
    }

    void OnLose(EventArgs args)
    {
        lose = true;
        this.enabled = false;
    }
}
