using System;
using System.Collections.Generic;

/// <summary>
/// Delivers the game's events, keyed by the ids of EventID, to the handlers added for them. One
/// instance serves the whole run and outlives scene loads, so listeners remove their handlers when
/// destroyed.
/// </summary>
public class EventDispatcher
{
    public static readonly EventDispatcher Instance = new EventDispatcher();

    private readonly Dictionary<string, List<Action<EventArgs>>> handlers = new Dictionary<string, List<Action<EventArgs>>>();

    public void AddEventHandler(string id, Action<EventArgs> handler)
    {
        if (!handlers.ContainsKey(id)) {
            handlers[id] = new List<Action<EventArgs>>();
        }
        handlers[id].Add(handler);
    }

    public void RemoveEventHandler(string id, Action<EventArgs> handler)
    {
        if (handlers.ContainsKey(id)) {
            handlers[id].Remove(handler);
        }
    }

    /// <summary>
    /// Calls the handlers of id as they stand when the dispatch begins, so a handler may add or
    /// remove handlers meanwhile.
    /// </summary>
    public void Dispatch(string id)
    {
        if (handlers.ContainsKey(id)) {
            foreach (Action<EventArgs> handler in handlers[id].ToArray()) {
                handler(EventArgs.Empty);
            }
        }
    }
}
