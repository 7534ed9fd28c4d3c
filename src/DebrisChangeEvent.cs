/*
 * Logs a warning, then dispatches a new DebrisChangeEvent through GlobalEvent.
 */
using UnityEngine;

public class DebrisChangeEvent 
{
    public static void Dispatch()
    {
        Debug.LogWarning("DebrisChangeEvent");
        GlobalEvent.DispatchTypeEvent(new DebrisChangeEvent());
    }
}
