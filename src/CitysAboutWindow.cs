/*
 * Runs a small popup with a single close button. On opening it starts at the UI position of the
 * open CitysWindow's About button and moves to the centre while scaling from zero to full size. On
 * closing it shrinks while moving back to that same point, reading the position from CitysWindow
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CitysAboutWindow : UIWindowBase
{
    public override void OnOpen()
    {
        AddButtonEvent();
    }

    public override void OnRefresh()
    {

    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        m_uiRoot.transform.localPosition = UIManager.GetUI<CitysWindow>().GetUIPos_About();
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, callBack: (obj) =>
        {
            // The base EnterAnim starts only from the move's completion callback, so it runs after
            // the grow-and-move animation.
            StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();
        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime);
        // The target is queried again at close time, so the popup shrinks toward wherever the
        // button is then.
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<CitysWindow>().GetUIPos_About(), ShowManager.c_uiAnimTime, callBack: (obj) =>
        {
            StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }


    /// <summary>
    /// 添加按键事件
    /// </summary>
    private void AddButtonEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
    }

    private void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }
}
