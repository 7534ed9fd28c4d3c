/*
 * A help panel that opens out of the building window's question button and shrinks back into it.
 * Its only control is a close button. On entry and exit, sound, scale and movement run together
 * over ShowManager.c_uiAnimTime. The base class's animation coroutine starts only when the move
 * finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BuildingAboutWindow : UIWindowBase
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
        // The start point is read from BuildingWindow on every entry and exit, so the panel
        // follows that window's help button wherever it currently sits.
        m_uiRoot.transform.localPosition = UIManager.GetUI<BuildingWindow>().GetUIPos_About();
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
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<BuildingWindow>().GetUIPos_About(), ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, (object[] obj) =>
        {
            StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }

    #region 按钮事件

    void AddButtonEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
    }

    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }

    #endregion
}
