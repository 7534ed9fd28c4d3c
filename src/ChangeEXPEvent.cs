/*
 * Carries no data; Dispatch sends a fresh instance through GlobalEvent.DispatchTypeEvent.
 */
using UnityEngine;

public class ChangeEXPEvent 
{
    public static void Dispatch()
    {
        GlobalEvent.DispatchTypeEvent(new ChangeEXPEvent());
    }
}
