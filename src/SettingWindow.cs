/*
 * Settings dialog whose sliders and toggles apply changes to SettingManager as they move. OnOpen
 * snapshots the current values with Remember, then loads them into the controls with InitSetting.
 * Btn_Close replays the snapshot through ReturnMemory, and Btn_OK leaves the applied values. The
 * isInit flag keeps the change handlers silent until the controls have been loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SettingWindow : UIWindowBase
{
    /// <summary>
    /// False until InitSetting finishes and again after OnClose; every change handler returns early
    /// while it is false.
    /// </summary>
    bool isInit;

    public override void OnOpen()
    {
        AddButtonEvent();
        // Remember runs before InitSetting so the snapshot is read before any control is written.
        Remember();
        InitSetting();
        AudioAvoidManager.PlaySFXOnce("SFX_Setting");
    }

    public override void OnClose()
    {
        isInit = false;
    }

    public override void OnRefresh()
    {
        return;
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        m_uiRoot.transform.localPosition = UIManager.GetUI<MainWindow>().GetUIPos_Settings();
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, callBack: (obj) => { StartCoroutine(base.EnterAnim(animComplete, callBack, objs)); });
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();
        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<MainWindow>().GetUIPos_Settings(), ShowManager.c_uiAnimTime, 0, callBack: (obj) => { StartCoroutine(base.ExitAnim(animComplete, callBack, objs)); });
        yield return new WaitForEndOfFrame();
    }

    void AddButtonEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
        AddOnClickListener("Btn_OK", Btn_OK);
    }

    /// <summary>
    /// Changes were already applied as the controls moved: OK keeps them, Close puts back the
    /// values of the opening.
    /// </summary>
    void Btn_OK(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }

    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ReturnMemory();
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }

    /// <summary>
    /// Btn_Normal and Btn_Sound only play the toggle on and off sounds; they change no setting.
    /// </summary>
    public void Btn_Normal()
    {
        ShowManager.PlaySFX_Toogle_On();
    }

    public void Btn_Sound()
    {
        ShowManager.PlaySFX_Toogle_Off();
    }

    public void OnSoundChange()
    {
        if (!isInit)
        {
            return;
        }

        // Applies the slider's current value at once; Btn_Close can undo it through the snapshot.
        SettingManager.Instance.ChangeSoundValue(GetSlider("Slider_Sound").value);
    }

    public void OnMusicChange()
    {
        if (!isInit)
        {
            return;
        }

        SettingManager.Instance.ChangeMusicValue(GetSlider("Slider_Music").value);
    }

    public void OnSFXChange()
    {
        if (!isInit)
        {
            return;
        }

        SettingManager.Instance.ChangeSFXValue(GetSlider("Slider_SFX").value);
    }

    public void OnVibration()
    {
        if (!isInit)
        {
            return;
        }

        // The toggle's state is applied first, then the on or off sound matching it plays.
        bool isOn = GetGameObject("Tog_Vibration").GetComponent<Toggle>().isOn;
        SettingManager.Instance.ChangeVibration(isOn);
        if (isOn)
        {
            ShowManager.PlaySFX_Toogle_On();
        } else
        {
            ShowManager.PlaySFX_Toogle_Off();
        }
    }

    public void OnFPSLim()
    {
        if (!isInit)
        {
            return;
        }

        bool isOn = GetGameObject("Tog_FPS Limiter").GetComponent<Toggle>().isOn;
        // Same pattern as OnVibration, for the FPS limiter toggle.
        SettingManager.Instance.ChangeFPSLim(isOn);
        if (isOn)
        {
            ShowManager.PlaySFX_Toogle_On();
        }
        else
        {
            ShowManager.PlaySFX_Toogle_Off();
        }
    }

    void InitSetting()
    {
        // Written while isInit is still false, so loading each stored value into its control does
        // not reach the SettingManager calls in the change handlers.
        GetGameObject("Tog_Vibration").GetComponent<Toggle>().isOn = SettingManager.Instance.SettingInfo.canVibration;
       
        GetGameObject("Tog_FPS Limiter").GetComponent<Toggle>().isOn = SettingManager.Instance.SettingInfo.FPSLimiter;

        GetSlider("Slider_Sound").value = SettingManager.Instance.SettingInfo.soundValue;

        GetSlider("Slider_Music").value = SettingManager.Instance.SettingInfo.musicValue;

        GetSlider("Slider_SFX").value = SettingManager.Instance.SettingInfo.SFXValue;

        // Set last: from here on, control changes are applied to SettingManager.
        isInit = true;
    }

    /// <summary>
    /// Values captured by Remember at opening; ReturnMemory puts them back when the dialog is
    /// closed with Btn_Close.
    /// </summary>
    float old_SoundValue;
    float old_Music;
    float old_SFX;
    bool old_Vibration;
    bool old_FPSLimiter;

    void Remember()
    {
        old_SoundValue = SettingManager.Instance.SettingInfo.soundValue;
        old_Music = SettingManager.Instance.SettingInfo.musicValue;
        old_SFX = SettingManager.Instance.SettingInfo.SFXValue;
        old_Vibration = SettingManager.Instance.SettingInfo.canVibration;
        old_FPSLimiter = SettingManager.Instance.SettingInfo.FPSLimiter;
    }

    void ReturnMemory()
    {
        // Restores through the same Change calls the handlers use, so SettingManager applies them
        // just as it applies live edits.
        SettingManager.Instance.ChangeSoundValue(old_SoundValue);
        SettingManager.Instance.ChangeMusicValue(old_Music);
        SettingManager.Instance.ChangeSFXValue(old_SFX);
        SettingManager.Instance.ChangeVibration(old_Vibration);
        SettingManager.Instance.ChangeFPSLim(old_FPSLimiter);
    }
}
