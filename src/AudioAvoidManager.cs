/*
 * Plays 2D music and sound effects through AudioPlayManager and lowers the channel-0 music while
 * effects play. Each SFX call resets a shared countdown, and Update, on an instance in the scene,
 * counts it down and sets the music volume from it. Update does nothing until PlayMusic has set
 * music.
 */
using System;
using Core;
using UnityEngine;
using Random = UnityEngine.Random;

public class AudioAvoidManager : MonoBehaviour
{
    // 默认降低背景音乐分贝，优先播放音效
    public static AudioAsset music = null;

    public static void PlayMusic(string name, int channel = 0)
    {
        AudioPlayManager.PlayMusic2D(name,
                                     channel,
                                     1,
                                     channel == 0,
                                     0.5f);
        // Tracks channel 0 whichever channel was played, so the volume dip only applies to that
        // channel.
        music = AudioPlayManager.a2DPlayer.GetAudioAssetByChannel(0);
    }

    // 背景音乐回避
    const        float c_decTime    = 1.5f;
    static       float avoidTimer   = 0;
    const  float c_recoverTime      = 4;
    const  float c_avoidValue       = 0.7f;


    // 播放SFX
    public static void PlaySFX(string name, float volume = 1)
    {
        AudioPlayManager.PlaySFX2D(name,
                                   volume);
        ResetAvoid(name);
    }

    public static void PlaySFXOnce(string name)
    {
        if (!SettingManager.Instance.SettingInfo.SFXKey.Contains(name))
        {
            SettingManager.Instance.SettingInfo.SFXKey.Add(name);
            PlayMusic(name, 1);
        }
    }


    public static void PlaySFX(string name, float delay, float volume = 1)
    {
        if (delay > 0)
        {
            Timer.DelayCallBack(delay,
                                (o) =>
                                {
                                    PlaySFX(name, volume);
                                });
            return;
        }

        PlaySFX(name, volume);
    }

    public static void PlaySFXRandom(string name, float ratio, float delay = 0)
    {
        int range = 10000;

        // Random.Range excludes 10000, so this plays with probability ratio; ratio 0.25 passes for
        // draws 0 to 2499.
        if (Random.Range(0, range) < range * ratio)
            PlaySFX(name, delay, 1);
    }

    private static void ResetAvoid(string name)
    {
        // Overwrites rather than adds, so overlapping effects time the dip from the latest one.
        avoidTimer = AudioPlayManager.a2DPlayer.GetAudioClip(name).length + c_recoverTime;
    }


    private void Update()
    {
        if (music == null) return;

        if (avoidTimer > 0)
            avoidTimer -= Time.deltaTime;

        // Example: a 1 s clip sets the timer to 5; volume holds at 0.7 until the timer reaches
        // 3.5, then rises linearly to 1 at 2.5; below 2.5 the other branch clamps to 1.
        if (avoidTimer > c_recoverTime - c_decTime)
            music.AudioVolume = Mathf.Max(c_avoidValue, 1 - (avoidTimer - (c_recoverTime - c_decTime)) *
                (   1 -
                    c_avoidValue)); //背景音乐小于固定音量
        else
            if (avoidTimer < c_recoverTime)
                music.AudioVolume = Mathf.Min(1, c_avoidValue +
                                    (c_recoverTime - avoidTimer) *
                                    (1 -
                                     c_avoidValue));
    }
}
