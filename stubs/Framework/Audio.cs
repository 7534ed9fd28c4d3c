// Replacement for the UI/application framework's audio player: there is no sound device and no sound file, so every play is logged and a clip is a blank placeholder.
using System.Collections.Generic;
using UnityEngine;

namespace Core
{
    public class AudioAsset
    {
        float m_volume = 1f;

        public float AudioVolume
        {
            get => m_volume;
            set => m_volume = Mathf.Clamp(value, 0f, 1f);
        }
    }
}

public class Audio2DPlayer
{
    readonly Dictionary<int, Core.AudioAsset> m_channels = new Dictionary<int, Core.AudioAsset>();

    public Core.AudioAsset GetAudioAssetByChannel(int channel)
    {
        m_channels.TryGetValue(channel, out var asset);
        return asset;
    }

    public AudioClip GetAudioClip(string name) => ResourceManager.Load<AudioClip>(name);

    internal void Play(string name, int channel, float volumeScale)
    {
        m_channels[channel] = new Core.AudioAsset { AudioVolume = volumeScale };
    }
}

public static class AudioPlayManager
{
    public static float TotleVolume = 1f;
    public static float MusicVolume = 1f;
    public static float SFXVolume = 1f;

    public static Audio2DPlayer a2DPlayer = new Audio2DPlayer();

    public static void PlayMusic2D(string name, int channel, float volumeScale = 1, bool isLoop = true, float fadeTime = 0.5f)
    {
        // isLoop and fadeTime are not used in this stub; nothing plays, and only the channel's
        // volume is recorded.
        a2DPlayer.Play(name, channel, volumeScale);
        Debug.Log("PlayMusic2D " + name + " channel " + channel + " volume " + TotleVolume * MusicVolume * volumeScale);
    }

    public static void PlaySFX2D(string name, float volumeScale = 1)
    {
        Debug.Log("PlaySFX2D " + name + " volume " + TotleVolume * SFXVolume * volumeScale);
    }
}
