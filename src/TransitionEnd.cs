/*
 * Plays this object's Animator "End" state at startup, then switches between "Start" and "End"
 * whenever the dispatcher raises TransitionStart or TransitionEnd.
 */
using System;
using UnityEngine;


public class TransitionEnd : MonoBehaviour, IEventListener
{
    private Animator animator;

    public void AddEventHandlers(){
        EventDispatcher.Instance.AddEventHandler(EventID.TransitionStart, OnTransitionStart);
        EventDispatcher.Instance.AddEventHandler(EventID.TransitionEnd, OnTransitionEnd);
    }

    public void RemoveEventHandlers(){
        EventDispatcher.Instance.RemoveEventHandler(EventID.TransitionStart, OnTransitionStart);
        EventDispatcher.Instance.RemoveEventHandler(EventID.TransitionEnd, OnTransitionEnd);
    }

    void Start()
    {
        // The animator is fetched before subscribing, because both handlers use it.
        animator = GetComponent<Animator>();
        animator.Play("End");
        AddEventHandlers();
    }

    void OnDestroy(){
        // Unsubscribes the same handlers that Start registered.
        RemoveEventHandlers();
    }

    void OnTransitionStart(EventArgs args){
        animator.Play("Start");
    }

    void OnTransitionEnd(EventArgs args){
        animator.Play("End");
    }

}
