/*
 * Empty event whose Dispatch sends a new instance through GlobalEvent.
 */
using UnityEngine;

public class ChangeMyRefresheEvent 
{
    public static void Dispatch()
    {
        GlobalEvent.DispatchTypeEvent(new ChangeMyRefresheEvent());
    }
}
