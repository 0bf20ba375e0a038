// Stand-in for the Messenger event library: named events with 0, 1 or 2 typed arguments.
// Listeners run in the order added; an event nobody listens to does nothing; a listener of
// another signature under a used name is an error. Cleanup removes every listener, and a scene
// load cleans up too, so no listener outlives the scene whose objects added it.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

public static class Messenger
{
    private static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    static Messenger()
    {
        SceneManager.Unloaded += Cleanup;
    }

    public static void AddListener(string eventType, Callback handler) { Add(eventType, handler); }

    public static void AddListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }

    public static void AddListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }

    public static void Broadcast(string eventType)
    {
        Callback callback = Get<Callback>(eventType);
        if (callback != null) callback();
    }

    public static void Broadcast<T>(string eventType, T arg1)
    {
        Callback<T> callback = Get<Callback<T>>(eventType);
        if (callback != null) callback(arg1);
    }

    public static void Broadcast<T, U>(string eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = Get<Callback<T, U>>(eventType);
        if (callback != null) callback(arg1, arg2);
    }

    public static void Cleanup()
    {
        eventTable.Clear();
    }

    private static void Add(string eventType, Delegate handler)
    {
        Delegate existing;
        if (eventTable.TryGetValue(eventType, out existing) && existing.GetType() != handler.GetType())
        {
            throw new InvalidOperationException(string.Format("Listener for \"{0}\" has signature {1}, but the event's listeners have {2}", eventType, handler.GetType(), existing.GetType()));
        }
        eventTable[eventType] = Delegate.Combine(existing, handler);
    }

    private static T Get<T>(string eventType) where T : class
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d)) return null;
        T callback = d as T;
        if (callback == null) throw new InvalidOperationException(string.Format("Broadcast of \"{0}\" as {1}, but its listeners have {2}", eventType, typeof(T), d.GetType()));
        return callback;
    }
}
