/*
 * User settings with defaults: full sound, half music and effects volume, vibration on, Chinese
 * on, and an empty list of effect keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class SettingInfo
{
    public bool FPSLimiter;
    public float soundValue = 1;
    public float musicValue = 0.5f;
    public float SFXValue = 0.5f;
    public bool canVibration = true;
    public bool isChinese = true;

    public List<string> SFXKey=new List<string>();
}
