/*
 * Shows a message dialog: the static OpenWindow opens it through the current application status
 * and then fills in its title, content, OK and close callbacks and the two highlight flags. The
 * buttons only run the stored callbacks and do not close the dialog themselves, so each caller's
 * callbacks must close it, as EngineInfoWindow's do. The dialog fades in and out over half a
 * second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 消息提示窗口
/// </summary>
public class DialogWindow : UIWindowBase
{
    //数据
    string title;
    /// <summary>
    /// The data fields keep the values from the last InitWindow call; UpdateUI reads the texts and
    /// flags, and the button handlers read the callbacks.
    /// </summary>
    string content;
    CallBack Callback_Ok;
    CallBack CallBack_Close;
    bool showOkLight;
    bool showCloseLight;

    public override void OnOpen()
    {
        AddOnButtonClick();
    }
    public override void OnRefresh()
    {
    }
    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        //UI进入动画
        AudioAvoidManager.PlaySFX("SFX_Info2");
        // Alpha goes from 0 to 1 over 0.5 s, and the base enter animation starts only when the
        // fade ends.
        AnimSystem.UguiAlpha(this.gameObject, 0, 1, 0.5f, 0, InterpType.Default, true, false, RepeatType.Once, -1, (obj) =>
        {
            StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
        });

        yield return new WaitForEndOfFrame();
    }
    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        //UI退出动画
        ShowManager.PlaySFX_Close();
        AnimSystem.UguiAlpha(this.gameObject, null, 0, 0.5f, 0, InterpType.Default, true, false, RepeatType.Once, -1, (obj) =>
        {
            StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        });

        yield return new WaitForEndOfFrame();
    }

    #region 抽离方法


    /// <summary>
    /// 开启窗口，文本类型
    /// </summary>
    public static DialogWindow OpenWindow(
        string l_title,
        string l_content,
        CallBack l_callBack_OK = null,
        CallBack l_callBack_Close = null,
        bool l_showOkLight = false,
        bool l_showCloseLight = false)
    {
        DialogWindow l_UI = ApplicationStatusManager.s_currentAppStatus.OpenUI<DialogWindow>();
        // InitWindow runs after OpenUI has returned the instance, so the texts and lights are set
        // on the window that was just opened.
        l_UI.InitWindow(l_title, l_content, l_callBack_OK, l_callBack_Close, l_showOkLight, l_showCloseLight);
        return l_UI;
    }


    void AddOnButtonClick()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
        AddOnClickListener("Btn_OK", Btn_OK);
    }

    void Btn_OK(InputUIOnClickEvent inputEvent)
    {
        // A null callback makes the click do nothing and leaves the dialog open.
        if (Callback_Ok != null)
        {
            Callback_Ok();
        }
    }

    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        if (CallBack_Close != null)
        {
            CallBack_Close();
        }
    }

    //初始化窗口
    void InitWindow(string l_title, string l_content, CallBack l_callBack_OK = null, CallBack l_callBack_Close = null, bool l_showOkLight = false, bool l_showCloseLight = false)
    {
        this.title = l_title;
        this.content = l_content;
        this.Callback_Ok = l_callBack_OK;
        this.CallBack_Close = l_callBack_Close;
        this.showOkLight = l_showOkLight;
        this.showCloseLight = l_showCloseLight;
        UpdateUI();
    }

    //更新窗口
    void UpdateUI()
    {
        SetText("txt_title", title);
        SetText("txt_content", content);
        Debug.LogWarning(showOkLight.ToString() + "--------" + showCloseLight.ToString());
        // Light_OK and Light_Close are shown only when their flags are true; both flags default to
        // false in OpenWindow.
        SetActive("Light_OK", showOkLight);
        SetActive("Light_Close", showCloseLight);
    }

    #endregion

}
