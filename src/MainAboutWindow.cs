/*
 * Shows an about panel that grows out of the main window's About button and shrinks back into it
 * on exit. Opening plays a one-time sound, hides the About marker on MainWindow and adds a key to
 * the settings' sound-key list. Closing, while that list lacks the building sound key, plays that
 * sound and six seconds later lights the building button. One button copies a fixed string to the
 * clipboard and confirms with a hint.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainAboutWindow : UIWindowBase
{
    public override void OnOpen()
    {
        AddButtonEvent();


        AudioAvoidManager.PlaySFXOnce("SFX_MainAbout");

        UIManager.GetUI<MainWindow>().ShowLight_About(false);

        SettingManager.Instance.SettingInfo.SFXKey.Add("SFX_Handbook");
    }

    public override void OnClose()
    {
        if(!SettingManager.Instance.SettingInfo.SFXKey.Contains("SFX_OpenBuilding"))
        {
            AudioAvoidManager.PlaySFXOnce("SFX_OpenBuilding");
            Timer.DelayCallBack(6f, (System.Object[] o) =>
            {
                UIManager.GetUI<MainWindow>().ShowLight_Building(true);
            });
        }
    }

    public override void OnRefresh()
    {
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        // Starts the root at the About button's UI position, so the scale-up and the move to the
        // centre look like the panel coming out of that button.
        m_uiRoot.transform.localPosition = UIManager.GetUI<MainWindow>().GetUIPos_About();

        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime, InterpType.Default, false, RepeatType.Once, -1, 0.0f, null, null);
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1,
            (obj) =>
            {
                // The base enter step waits for the move to finish; the scale runs alongside it
                // with the same duration.
                StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
            }, null);

        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();

        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, InterpType.Default, false, RepeatType.Once, -1, 0.0f, null, null);
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<MainWindow>().GetUIPos_About(), ShowManager.c_uiAnimTime, 0.0f, InterpType.Default, false, RepeatType.Once, -1,
            (obj) =>
            {
                StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
            }, null);

        yield return new WaitForEndOfFrame();
    }

    private void AddButtonEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
        AddOnClickListener("Btn_CopyQQ", Btn_CopyQQ);
    }

    private void Btn_CopyQQ(InputUIOnClickEvent inputEvent)
    {
        ClipboardManager.ToClipboard("123456789");
        HintWindow.ShowHint("复制成功");
        AudioAvoidManager.PlaySFX("SFX_QQ");
    }

    private void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }
}
