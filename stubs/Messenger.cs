// Replacement for the messenger script the GUI uses, written from this project's calls: listeners
// are kept by message name, and a broadcast calls every listener of that name in the order they
// were added; with none, nothing happens.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

internal static class MessengerListeners
{
    internal static void Add(Dictionary<string, Delegate> listeners, string eventType, Delegate handler)
    {
        Delegate existing;
        listeners.TryGetValue(eventType, out existing);
        listeners[eventType] = Delegate.Combine(existing, handler);
    }

    internal static void Remove(Dictionary<string, Delegate> listeners, string eventType, Delegate handler)
    {
        Delegate existing;
        if (listeners.TryGetValue(eventType, out existing))
            listeners[eventType] = Delegate.Remove(existing, handler);
    }

    internal static Delegate Get(Dictionary<string, Delegate> listeners, string eventType)
    {
        Delegate handler;
        listeners.TryGetValue(eventType, out handler);
        return handler;
    }
}

public static class Messenger
{
    private static readonly Dictionary<string, Delegate> _listeners = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback handler) { MessengerListeners.Add(_listeners, eventType, handler); }
    public static void RemoveListener(string eventType, Callback handler) { MessengerListeners.Remove(_listeners, eventType, handler); }

    public static void Broadcast(string eventType)
    {
        Callback callback = MessengerListeners.Get(_listeners, eventType) as Callback;
        if (callback != null)
            callback();
    }
}

public static class Messenger<T>
{
    private static readonly Dictionary<string, Delegate> _listeners = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T> handler) { MessengerListeners.Add(_listeners, eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T> handler) { MessengerListeners.Remove(_listeners, eventType, handler); }

    public static void Broadcast(string eventType, T arg1)
    {
        Callback<T> callback = MessengerListeners.Get(_listeners, eventType) as Callback<T>;
        if (callback != null)
            callback(arg1);
    }
}

public static class Messenger<T, U>
{
    private static readonly Dictionary<string, Delegate> _listeners = new Dictionary<string, Delegate>();

    public static void AddListener(string eventType, Callback<T, U> handler) { MessengerListeners.Add(_listeners, eventType, handler); }
    public static void RemoveListener(string eventType, Callback<T, U> handler) { MessengerListeners.Remove(_listeners, eventType, handler); }

    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        Callback<T, U> callback = MessengerListeners.Get(_listeners, eventType) as Callback<T, U>;
        if (callback != null)
            callback(arg1, arg2);
    }
}
