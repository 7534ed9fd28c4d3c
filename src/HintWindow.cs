/*
 * Shows a short text hint that fades in and closes itself after two seconds or when its close
 * button is pressed. ShowHint opens the window through the current application status and then
 * calls InitWindow to set the text and schedule the auto-close. The isOpen flag is set when the
 * enter animation starts and cleared when the exit starts. It keeps either close path from closing
 * the window again once it is already leaving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintWindow : UIWindowBase
{
    private bool isOpen;

    public override void OnOpen()
    {
        AddButtonEvent();
    }

    public override void OnRefresh()
    {
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        isOpen = true;
        AudioAvoidManager.PlaySFX("SFX_Info1");
        //动画播放完成后 EnterAnim 方法进行继续处理
        AnimSystem.UguiAlpha(gameObject, 0, 1, 0.5f, 0, InterpType.Default, true, false, RepeatType.Once, -1,
            (obj) =>
            {
                // The base enter step starts only after the fade to full alpha has completed.
                StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
            }, null);

        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        isOpen = false;
        //动画播放完成后 ExitAnim 方法进行继续处理
        AnimSystem.UguiAlpha(gameObject, null, 0, 0.5f, 0, InterpType.Default, true, false, RepeatType.Once, -1,
            (obj) =>
            {
                StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
            }, null);

        yield return new WaitForEndOfFrame();
    }

    private void AddButtonEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
    }

    #region 事件

    private void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        if (isOpen)
        {
            //关闭窗口
            ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
        }
    }

    #endregion

    public void InitWindow(string value)
    {
        SetText("Text", value);

        //提示自动消失
        Timer.DelayCallBack(2.0f, (System.Object[] o) =>
        {
            // The delayed call can fire after the window has already started closing, so it checks
            // isOpen first.
            if (isOpen)
            {
                //关闭窗口
                ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
            }

        });
    }

    /// <summary>
    /// 显示提示信息
    /// </summary>
    public static HintWindow ShowHint(string value)
    {
        HintWindow hintWindow = ApplicationStatusManager.s_currentAppStatus.OpenUI<HintWindow>();
        hintWindow.InitWindow(value);

        return hintWindow;
    }
}
