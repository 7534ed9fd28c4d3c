/*
 * Loops a ping-pong alpha animation from 0 to 1 while enabled; disabling stops it and clears the
 * handle for the next enable.
 */
using UnityEngine;

public class TipAlphaTool : MonoBehaviour
{
    private void OnEnable()
    {
        if (data == null)
        {
            data = AnimSystem.UguiAlpha(gameObject, 0f,1f, 1.5f,0f, InterpType.Default, true, false, RepeatType.PingPang, -1);
        }
    }

    private void OnDisable()
    {
        AnimSystem.StopAnim(gameObject);
        data = null;
    }

    AnimData data;
}
