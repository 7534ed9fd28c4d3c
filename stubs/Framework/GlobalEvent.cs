// Replacement for the UI/application framework's event bus: handlers by event type.
using System;
using System.Collections.Generic;

public static class GlobalEvent
{
    static readonly Dictionary<Type, Delegate> s_typeEvents = new Dictionary<Type, Delegate>();

    public static void AddTypeEvent<T>(EventHandle<T> handle)
    {
        s_typeEvents.TryGetValue(typeof(T), out var current);
        s_typeEvents[typeof(T)] = Delegate.Combine(current, handle);
    }

    public static void RemoveTypeEvent<T>(EventHandle<T> handle)
    {
        if (s_typeEvents.TryGetValue(typeof(T), out var current))
        {
            s_typeEvents[typeof(T)] = Delegate.Remove(current, handle);
        }
    }

    /// <summary>
    /// The handlers are those added when the dispatch starts, so one may remove itself.
    /// </summary>
    public static void DispatchTypeEvent<T>(T e, params object[] args)
    {
        if (s_typeEvents.TryGetValue(typeof(T), out var current) && current != null)
        {
            ((EventHandle<T>)current)(e, args);
        }
    }

    /// <summary>
    /// A new run of the program starts with no handlers.
    /// </summary>
    public static void Reset()
    {
        s_typeEvents.Clear();
    }
}
