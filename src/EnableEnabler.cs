/*
 * Shows the target object when the game starts and hides it on a loss. The handlers are added to
 * the event dispatcher in Start and removed in OnDestroy, so the dispatcher holds no handler of a
 * destroyed object.
 */
using System;
using UnityEngine;

public class EnableEnabler : MonoBehaviour, IEventListener
{
    public GameObject target;

    public void AddEventHandlers()
    {
        EventDispatcher.Instance.AddEventHandler(EventID.Start, OnStarted);
        EventDispatcher.Instance.AddEventHandler(EventID.Lose, OnLose);
    }

    public void RemoveEventHandlers()
    {
        EventDispatcher.Instance.RemoveEventHandler(EventID.Start, OnStarted);
        EventDispatcher.Instance.RemoveEventHandler(EventID.Lose, OnLose);
    }

    void Start()
    {
        AddEventHandlers();
    }

    void OnDestroy()
    {
        RemoveEventHandlers();
    }

    void OnStarted(EventArgs args)
    {
        target.SetActive(true);
    }

    void OnLose(EventArgs args)
    {
        target.SetActive(false);
    }
}
