/*
 * Data-less event; Dispatch broadcasts a new instance through GlobalEvent.DispatchTypeEvent.
 */
using UnityEngine;

public class ChangeLevelEvent 
{

    public static void Dispatch()
    {
        GlobalEvent.DispatchTypeEvent(new ChangeLevelEvent());
    }
}
