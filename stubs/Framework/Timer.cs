// Replacement for the UI/application framework's timer: delayed callbacks counted in frame time.
using System.Collections.Generic;
using UnityEngine;

public static class Timer
{
    class Delay
    {
        public float left;
        public TimerCallBack callBack;
        public object[] objs;
    }

    static readonly List<Delay> s_delays = new List<Delay>();

    public static void DelayCallBack(float delay, TimerCallBack callBack, params object[] objs)
    {
        s_delays.Add(new Delay { left = delay, callBack = callBack, objs = objs });
    }

    /// <summary>
    /// Ticked by ApplicationManager once a frame.
    /// </summary>
    public static void Update()
    {
        foreach (var delay in s_delays.ToArray())
        {
            delay.left -= Time.deltaTime;
            if (delay.left <= 0)
            {
                s_delays.Remove(delay);
                delay.callBack(delay.objs);
            }
        }
    }

    public static void Reset()
    {
        s_delays.Clear();
    }
}
