/*
 * Moves this object along local z at speed units per second, toward negative z by default, but
 * only while the script is enabled. It starts disabled, is enabled by the Start event and stopped
 * by Lose. After Win it keeps moving for moveAfterWin seconds before it stops.
 */
using System;
using UnityEngine;

public class MovingPlatform : MonoBehaviour, IEventListener
{
    public float speed = -1.0f;
    public float moveAfterWin = 1.5f;
    private bool win;
    private float winTime;

    public void AddEventHandlers()
    {
        EventDispatcher.Instance.AddEventHandler(EventID.Start, OnStarted);
        EventDispatcher.Instance.AddEventHandler(EventID.Lose, OnLose);
        EventDispatcher.Instance.AddEventHandler(EventID.Win, OnWin);
    }

    public void RemoveEventHandlers()
    {
        EventDispatcher.Instance.RemoveEventHandler(EventID.Start, OnStarted);
        EventDispatcher.Instance.RemoveEventHandler(EventID.Lose, OnLose);
        EventDispatcher.Instance.RemoveEventHandler(EventID.Win, OnWin);
    }

    void Start()
    {
        AddEventHandlers();
        // Disabling right after registering keeps Update from moving anything until Start is
        // dispatched; the event handlers still run while the script is disabled.
        this.enabled = false;
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    public void Update()
    {
        Vector3 position = transform.localPosition;
        position.z += speed * Time.deltaTime;
        transform.localPosition = position;

        if (win) {
            if (Time.time - winTime > moveAfterWin) {
                this.enabled = false;
            }
        }
    }

    void OnStarted(System.EventArgs args)
    {
        this.enabled = true;
    }

    void OnLose(System.EventArgs args)
    {
        this.enabled = false;
    }

    void OnWin(System.EventArgs args)
    {
        win = true;
        winTime = Time.time;
    }
}
