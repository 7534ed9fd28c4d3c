/*
 * Report popup that lists pending capacity and building reports as items, then closes itself after
 * a short scan animation. OnOpen builds the items and resets the scan slider. A click on Btn_Click
 * starts the scan, and Update fills the slider over c_scanTime before closing the window. Reports
 * are cleared from ReportManager once shown, and one-time sounds and hints are gated by keys in
 * SettingInfo.SFXKey.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReportWindow : UIWindowBase
{
    /// <summary>
    /// Items created for the current opening; each UpdateReport destroys them first.
    /// </summary>
    private List<ReportItem> reportItems = new List<ReportItem>();

    private const float c_scanTime = 0.5f;
    float scanTimer;
    bool isScan;
    Slider slider_Finger;

    public override void OnOpen()
    {
        AddButtonEvent();
        UpdateReport();
        InitFinger();

        if (SettingManager.Instance.SettingInfo.SFXKey.Contains("SFX_Awake"))
        {
            AudioAvoidManager.PlaySFX("SFX_Accept");
        }
    }

    public override void OnClose()
    {
        AudioAvoidManager.PlaySFXOnce("SFX_Awake");

        if(!SettingManager.Instance.SettingInfo.SFXKey.Contains("SFX_Handbook"))
        {
            // Only while SFX_Handbook is absent from SFXKey: two delayed callbacks, the About
            // highlight on MainWindow after 10 and the handbook sound after 6, in the units Timer
            // uses.
            Timer.DelayCallBack(10, (o) =>
            {
                //开指南按钮
                UIManager.GetUI<MainWindow>().ShowLight_About(true);
            });

            Timer.DelayCallBack(6, (o) =>
            {
                AudioAvoidManager.PlaySFXOnce("SFX_Handbook");
            });
        }
       

        ReleaseFinger();
    }

    void Update()
    {
        UpdateFinger();
    }

    public override void OnRefresh()
    {
        return;
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        // Starts at the report button's spot on MainWindow, grows from zero and moves to the
        // center; base.EnterAnim runs only once the move finishes.
        m_uiRoot.transform.localPosition = UIManager.GetUI<MainWindow>().GetUIPos_Report();
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime);
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, callBack: (obj) => { StartCoroutine(base.EnterAnim(animComplete, callBack, objs)); });
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();
        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime);
        // Mirror of EnterAnim: shrinks back toward the report button and runs base.ExitAnim when
        // the move ends.
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<MainWindow>().GetUIPos_Report(), ShowManager.c_uiAnimTime, 0, callBack: (obj) => { StartCoroutine(base.ExitAnim(animComplete, callBack, objs)); });
        yield return new WaitForEndOfFrame();
    }

    void AddButtonEvent()
    {
        AddOnClickListener("Btn_Click", Btn_Click);
    }

    void UpdateReport()
    {
        ClearReportItem();

        //展示容量报告
        CapacityReportInfo capacityReport = ReportManager.Instance.GetCapacityReport();
        if (capacityReport != null)
        {
            ReportItem reportItem = (ReportItem)CreateItem("ReportItem", "Content");
            reportItem.InitItem(capacityReport);
            reportItems.Add(reportItem);
            // Cleared right after display, so a capacity report appears in one opening only.
            ReportManager.Instance.ClearCapacityReport();
        }

        //展示所有建筑报告
        List<BuildReportInfo> allBuildingReports = ReportManager.Instance.GetAllBuildingReports();
        if (allBuildingReports != null)
        {
            for (int i = 0; i < allBuildingReports.Count; i++)
            {
                ReportItem reportItem = (ReportItem)CreateItem("ReportItem", "Content");
                reportItem.InitItem(allBuildingReports[i]);
                reportItems.Add(reportItem);
            }
        }

        // Runs even when the list was null, dropping building reports once they are shown.
        ReportManager.Instance.ClearBuildReport();

        // With nothing to report, one empty item still appears; its text and sound are set only
        // while SFX_Fingerprint is missing, and adding that key stops them on later openings.
        if (reportItems.Count == 0)
        {
            ReportItem reportItem = (ReportItem)CreateItem("ReportItem", "Content");
            reportItem.InitItem();
            reportItems.Add(reportItem);

            if (!SettingManager.Instance.SettingInfo.SFXKey.Contains("SFX_Fingerprint"))
            {
                //开始文字
                reportItem.SetText("Text", "验证身份");
                AudioAvoidManager.PlaySFX("SFX_Fingerprint");

                SettingManager.Instance.SettingInfo.SFXKey.Add("SFX_Fingerprint");
            }
        }
    }

    void ClearReportItem()
    {
        for (int i = 0; i < reportItems.Count; i++)
        {
            DestroyItem(reportItems[i]);
        }
        reportItems.Clear();
    }

    void InitFinger()
    {
        SetActive("Slider_Finger", false);
        slider_Finger = GetSlider("Slider_Finger");
        slider_Finger.value = 0;
        scanTimer = c_scanTime;
        isScan = false;
    }

    void Btn_Click(InputUIOnClickEvent inputEvent)
    {
        AudioAvoidManager.PlaySFX("SFX_Scan");
        isScan = true;

        // Reset here as well, so a second click restarts the scan from zero.
        slider_Finger.value = 0;
        scanTimer = c_scanTime;

        Vector2 pos = Vector2.zero;
        // Both markers go to the mouse point, each converted through the DefaultUI camera into the
        // local space of a different rect, Slider_Finger and Finger_Fill.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetRectTransform("Slider_Finger"), Input.mousePosition, UIManager.GetCamera("DefaultUI"), out pos);
        GetRectTransform("Finger_Bg").anchoredPosition = pos;

        Vector2 pos2 = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetRectTransform("Finger_Fill"), Input.mousePosition, UIManager.GetCamera("DefaultUI"), out pos2);
        GetRectTransform("Finger_Blue").anchoredPosition = pos2;

        SetActive("Slider_Finger", true);
    }

    void UpdateFinger()
    {
        // Null before InitFinger and after ReleaseFinger, which stops updates once the window has
        // closed.
        if (slider_Finger == null)
        {
            return;
        }

        if (!isScan)
        {
            return;
        }

        if(scanTimer > 0)
        {
            scanTimer -= Time.deltaTime;
            // Fills from 0 to 1 over c_scanTime: with 0.5 set and 0.2 elapsed, scanTimer is 0.3
            // and the value is 0.4.
            slider_Finger.value = 1 - scanTimer / c_scanTime;
        }
        else
        {
            // The window closes itself when the timer runs out; ReleaseFinger keeps this branch
            // from running again.
            ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
            ReleaseFinger();
        }
    }

    void ReleaseFinger()
    {
        slider_Finger = null;
        isScan = false;
    }
}
