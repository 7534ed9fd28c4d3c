// Replacement for the UI/application framework's tween system: linear tweens stepped each frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum InterpType
{
    Default
}

public enum RepeatType
{
    Once,
    PingPang
}

public class AnimData
{
    internal GameObject m_target;
    internal float m_delay;
    internal float m_time;
    internal float m_elapsed;
    internal bool m_back;
    internal RepeatType m_repeatType;
    internal int m_repeatCount;
    internal Action<float> m_apply;
    internal AnimCallBack m_callBack;
    internal object[] m_parameter;
}

public static class AnimSystem
{
    static readonly List<AnimData> s_anims = new List<AnimData>();

    /// <summary>
    /// Takes the delay before the time, unlike the other moves.
    /// </summary>
    public static AnimData Move(GameObject animObject, Vector3? from, Vector3 to, float delayTime = 0, float time = 0.5f, bool isLocal = true, InterpType interp = InterpType.Default, bool IsIgnoreTimeScale = false, RepeatType repeatType = RepeatType.Once, int repeatCount = -1, AnimCallBack callBack = null, object[] parameter = null)
    {
        var transform = animObject.transform;
        // interp and IsIgnoreTimeScale are not used in this stub: every tween here is linear and
        // advances by Time.deltaTime.
        Vector3 start = from ?? (isLocal ? transform.localPosition : transform.position);
        return Play(animObject, delayTime, time, repeatType, repeatCount, callBack, parameter, t =>
        {
            if (isLocal)
            {
                transform.localPosition = Lerp(start, to, t);
            }
            else
            {
                transform.position = Lerp(start, to, t);
            }
        });
    }

    public static AnimData UguiMove(GameObject animObject, Vector3? from, Vector3 to, float time = 0.5f, float delayTime = 0, InterpType interp = InterpType.Default, bool IsIgnoreTimeScale = false, RepeatType repeatType = RepeatType.Once, int repeatCount = -1, AnimCallBack callBack = null, object[] parameter = null)
    {
        var transform = animObject.transform;
        Vector3 start = from ?? transform.localPosition;
        return Play(animObject, delayTime, time, repeatType, repeatCount, callBack, parameter, t => transform.localPosition = Lerp(start, to, t));
    }

    public static AnimData Scale(GameObject animObject, Vector3? from, Vector3 to, float time = 0.5f, InterpType interp = InterpType.Default, bool IsIgnoreTimeScale = false, RepeatType repeatType = RepeatType.Once, int repeatCount = -1, float delayTime = 0, AnimCallBack callBack = null, object[] parameter = null)
    {
        var transform = animObject.transform;
        Vector3 start = from ?? transform.localScale;
        return Play(animObject, delayTime, time, repeatType, repeatCount, callBack, parameter, t => transform.localScale = Lerp(start, to, t));
    }

    /// <summary>
    /// Fades the alpha of the object's Image and Text colours, its children's too when isChild.
    /// </summary>
    public static AnimData UguiAlpha(GameObject animObject, float? from, float to, float time = 0.5f, float delayTime = 0, InterpType interp = InterpType.Default, bool isChild = false, bool IsIgnoreTimeScale = false, RepeatType repeatType = RepeatType.Once, int repeatCount = -1, AnimCallBack callBack = null, object[] parameter = null)
    {
        float start = from ?? animObject.Find<Image>()?.color.a ?? animObject.Find<Text>()?.color.a ?? 1f;
        return Play(animObject, delayTime, time, repeatType, repeatCount, callBack, parameter, t => SetAlpha(animObject.transform, start + (to - start) * t, isChild));
    }

    public static void StopAnim(GameObject animObject)
    {
        s_anims.RemoveAll(anim => anim.m_target == animObject);
    }

    /// <summary>
    /// Ticked by ApplicationManager once a frame. A finished tween sets its last value, then calls back.
    /// </summary>
    public static void Update()
    {
        foreach (var anim in s_anims.ToArray())
        {
            if (!s_anims.Contains(anim))
            {
                continue;
            }
            if (anim.m_delay > 0)
            {
                anim.m_delay -= Time.deltaTime;
                continue;
            }
            anim.m_elapsed += Time.deltaTime;
            float t = anim.m_time > 0 ? Math.Min(anim.m_elapsed / anim.m_time, 1f) : 1f;
            anim.m_apply(anim.m_back ? 1f - t : t);
            if (t < 1f)
            {
                continue;
            }
            if (anim.m_repeatType == RepeatType.PingPang && anim.m_repeatCount != 0)
            {
                // Back and forth until stopped, or for repeatCount legs when that is positive.
                anim.m_repeatCount = anim.m_repeatCount > 0 ? anim.m_repeatCount - 1 : -1;
                anim.m_back = !anim.m_back;
                anim.m_elapsed = 0;
                continue;
            }
            s_anims.Remove(anim);
            anim.m_callBack?.Invoke(anim.m_parameter);
        }
    }

    public static void Reset()
    {
        s_anims.Clear();
    }

    static AnimData Play(GameObject target, float delay, float time, RepeatType repeatType, int repeatCount, AnimCallBack callBack, object[] parameter, Action<float> apply)
    {
        var anim = new AnimData
        {
            m_target = target,
            m_delay = delay,
            m_time = time,
            m_repeatType = repeatType,
            m_repeatCount = repeatCount,
            m_apply = apply,
            m_callBack = callBack,
            m_parameter = parameter ?? new object[0]
        };
        s_anims.Add(anim);
        return anim;
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    static void SetAlpha(Transform transform, float alpha, bool isChild)
    {
        var image = transform.gameObject.Find<Image>();
        if (image)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b, alpha);
        }
        var text = transform.gameObject.Find<Text>();
        if (text)
        {
            text.color = new Color(text.color.r, text.color.g, text.color.b, alpha);
        }
        if (isChild)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                SetAlpha(transform.GetChild(i), alpha, true);
            }
        }
    }
}
