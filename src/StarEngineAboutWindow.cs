/*
 * About panel opened from StarEngineWindow. It grows out of that window's About button position,
 * shrinks back into it, and its only button closes it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarEngineAboutWindow : UIWindowBase
{
    public override void OnOpen()
    {
        AddButtonEvent();
    }

    public override void OnRefresh()
    {
        return;
    }
    
    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        // Position comes from StarEngineWindow.GetUIPos_About, so the panel appears to open from
        // the About button; base.EnterAnim waits for the move to end.
        m_uiRoot.transform.localPosition = UIManager.GetUI<StarEngineWindow>().GetUIPos_About();
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, callBack: (obj) => { StartCoroutine(base.EnterAnim(animComplete, callBack, objs)); });
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();
        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime);
        // Shrinks and moves back to the About button, then runs base.ExitAnim.
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<StarEngineWindow>().GetUIPos_About(), ShowManager.c_uiAnimTime, 0, callBack: (obj) => { StartCoroutine(base.ExitAnim(animComplete, callBack, objs)); });
        yield return new WaitForEndOfFrame();
    }

    void AddButtonEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
    }

    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }
}
