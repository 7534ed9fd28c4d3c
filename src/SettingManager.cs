/*
 * Loads the settings record and applies its volumes and frame-rate limit to the audio player and
 * Application. Changes are stored back into SettingInfo, which WriteData saves through
 * RecordManager.
 */
using UnityEngine;

public class SettingManager
{
    private static SettingManager instance;

    public static SettingManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SettingManager();
            }
            return instance;
        }
        set { instance = value; }
    }

    private SettingInfo settingInfo;

    public SettingInfo SettingInfo
    {
        get
        {
            if (settingInfo == null)
            {
                // A first read loads and applies the saved settings through Init.
                Init();
            }
            return settingInfo;
        }
        set
        {
            // Null becomes a fresh SettingInfo, so once Init assigns it, the Change calls inside
            // Init find it set and do not re-enter Init.
            if (value == null)
            {
                settingInfo = new SettingInfo();
            }
            else
            {
                settingInfo = value;
            }
        }
    }

    public void Init()
    {
        SettingInfo = RecordManager.GetTRecord<SettingInfo>(nameof(SettingInfo), nameof(SettingInfo));

        // Re-applies each stored value so audio and frame rate match the save at start.
        ChangeSoundValue(SettingInfo.soundValue);
        ChangeMusicValue(SettingInfo.musicValue);
        ChangeSFXValue(SettingInfo.SFXValue);
        ChangeFPSLim(SettingInfo.FPSLimiter);
    }

    public void WriteData()
    {
        RecordManager.SaveRecord<SettingInfo>(nameof(SettingInfo), nameof(SettingInfo), SettingInfo);
    }

    public void ChangeSoundValue(float value)
    {
        SettingInfo.soundValue = value;
        AudioPlayManager.TotleVolume = value;
    }
    public void ChangeMusicValue(float value)
    {
        SettingInfo.musicValue = value;
        AudioPlayManager.MusicVolume = value;

    }

    public void ChangeSFXValue(float value)
    {
        SettingInfo.SFXValue = value;
        AudioPlayManager.SFXVolume = value;
    }

    public void ChangeFPSLim(bool value)
    {
        if (value)
        {
            // With the limiter on, the frame rate targets 30; with it off, 100.
            Application.targetFrameRate = 30;
        }
        else
        {
            Application.targetFrameRate = 100;
        }
        SettingInfo.FPSLimiter = value;
    }

    public void ChangeVibration(bool value)
    {
        SettingInfo.canVibration = value;
    }
    
    public bool SFXPlayed(string name)
    {
        return SettingInfo.SFXKey.Contains(name);
    }

    public void SFXKeyAdd(string name)
    {
        // Each name is stored once; SFXPlayed checks this same list.
        if (!SettingInfo.SFXKey.Contains(name))
        {
            SettingInfo.SFXKey.Add(name);
        }
    }
}
