/*
 * The chess screen's help panel, built like the building help panel. It animates in from, and back
 * out to, the position returned by chessWindow.GetUIPos_About, scaling and moving over
 * ShowManager.c_uiAnimTime. Its close button asks the current application status to close it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChessAboutWindow : UIWindowBase
{
    public override void OnOpen()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
    }

    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }

    public override void OnRefresh()
    {

    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        // The anchor is read from chessWindow on every entry and exit, and base.EnterAnim runs
        // only after the move's completion callback.
        m_uiRoot.transform.localPosition = UIManager.GetUI<chessWindow>().GetUIPos_About();
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, (object[] obj) =>
        {
            StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();
        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<chessWindow>().GetUIPos_About(), ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, (object[] obj) =>
        {
            StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }
}
