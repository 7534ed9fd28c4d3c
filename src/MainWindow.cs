/*
 * Acts as the main hub screen: each button opens another window through the current application
 * status. Public helpers let those windows find their button positions and switch highlight
 * markers. A BuildInfoChangeEvent listener, added in OnOpen and removed in OnClose, refreshes the
 * logo's new marker, while Update polls the report manager every frame to show or hide the report
 * marker. Once management is unlocked, clicking the logo flies both logo images off screen and
 * opens chessWindow, using that class's isOpen flag to avoid opening it twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainWindow : UIWindowBase
{
    /// <summary>
    /// Serves both as the name of the marker object and as the settings key that records that the
    /// logo has been clicked.
    /// </summary>
    private const string c_LogoNew = "LogoNew";

    public override void OnOpen()
    {
        AddEventListener();
        AddBtnEvent();

        UpdateLogoNew();

    }

    public override void OnClose()
    {
        RemoveEventListener();
    }

    public override void OnRefresh()
    {
    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        StartCoroutine(base.EnterAnim(animComplete, callBack, objs));

        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        yield return new WaitForEndOfFrame();
    }

    private void Update()
    {
        UpdateNewReport();
    }

    #region 监听服务

    private void AddEventListener()
    {
        GlobalEvent.AddTypeEvent<BuildInfoChangeEvent>(OnBuildInfoChange);

    }

    private void RemoveEventListener()
    {
        GlobalEvent.RemoveTypeEvent<BuildInfoChangeEvent>(OnBuildInfoChange);
    }

    private void OnBuildInfoChange(BuildInfoChangeEvent e, params object[] args)
    {
        UpdateLogoNew();
    }
    #endregion

    #region 按钮
    private void AddBtnEvent()
    {
        AddOnClickListener("Btn_Buidling", OpenBuidingWindow);
        AddOnClickListener("Btn_Report", Btn_Report);
        AddOnClickListener("Btn_Engine", Btn_Engine);
        AddOnClickListener("Btn_Setting", Btn_Setting);
        AddOnClickListener("Btn_Memory", Btn_Memory);
        AddOnClickListener("Btn_CityEffect", Btn_CityEffect);
        AddOnClickListener("Btn_About", Btn_About);
        AddOnClickListener("Logo", Logo);
    }

    /// <summary>
    /// Off-screen and centred targets for the two logo images. Only x differs, so each image flies
    /// horizontally: Logo to the right and Logo_EN to the left.
    /// </summary>
    private readonly Vector3 logoPos_out = new Vector3(2000, 154);
    private readonly Vector3 logoPos_center = new Vector3(0, 154);

    private readonly Vector3 logoEnPos_out = new Vector3(-2000, 62.4f);
    private readonly Vector3 logoEnPos_center = new Vector3(0, 62.4f);

    private void Logo(InputUIOnClickEvent inputEvent)
    {
        if(ManagementManager.Instance.IsUnlock())
        {
            // Clicks are ignored while chessWindow's flag is set; the flag is set right after
            // OpenUI below, and nothing in this class clears it.
            if(!chessWindow.isOpen)
            {
                // The key is added before UpdateLogoNew so that the refresh already sees the
                // click.
                SettingManager.Instance.SFXKeyAdd(c_LogoNew);
                UpdateLogoNew();
                PlayLogoFlyAnim(true);
                ApplicationStatusManager.s_currentAppStatus.OpenUI<chessWindow>();
                chessWindow.isOpen = true;
            }
        }
        else
        {
            HintWindow.ShowHint("解锁10条生产线后开放");
        }

    }
    public void PlayLogoFlyAnim(bool isOut)
    {
        if(isOut)
        {
            // Stopping any running animation first keeps a new move from competing with one still
            // in progress, such as a fly-back started just before.
            AnimSystem.StopAnim(GetGameObject("Logo"));
            AnimSystem.Move(GetGameObject("Logo"), null, logoPos_out, 0, 0.5f, true, InterpType.Default, false, RepeatType.Once, -1, null, null);
            AnimSystem.StopAnim(GetGameObject("Logo_EN"));
            AnimSystem.Move(GetGameObject("Logo_EN"), null, logoEnPos_out, 0, 0.5f, true, InterpType.Default, false, RepeatType.Once, -1, null, null);
        }
        else
        {
            AnimSystem.StopAnim(GetGameObject("Logo"));
            AnimSystem.Move(GetGameObject("Logo"), null, logoPos_center, 0, 0.5f, true, InterpType.Default, false, RepeatType.Once, -1, null, null);
            AnimSystem.StopAnim(GetGameObject("Logo_EN"));
            AnimSystem.Move(GetGameObject("Logo_EN"), null, logoEnPos_center, 0, 0.5f, true, InterpType.Default, false, RepeatType.Once, -1, null, null);
         }
    }

    private void Btn_About(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<MainAboutWindow>();
    }

    private void Btn_CityEffect(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<CitysWindow>();
    }

    private void Btn_Memory(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<MemoriesWindow>();
    }

    private void Btn_Setting(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<SettingWindow>();
    }

    private void Btn_Engine(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<StarEngineWindow>();
    }

    private void Btn_Report(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<ReportWindow>();
    }

    private void OpenBuidingWindow(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<BuildingWindow>();
    }
    #endregion

    public void UpdateNewReport()
    {
        // Runs every frame from Update, so the marker follows ReportManager without needing an
        // event.
        var havenew = ReportManager.Instance.HaveNew();
        //修改 new 标志状态
        SetActive("NewReport", havenew);
        
    }

    public Vector3 GetUIPos_Building()
    {
        // Takes the child's offset from this window's own transform and converts it with the
        // window's camera key. The result is a position that child windows use as the start and
        // end point of their animations, as MainAboutWindow and MemoriesWindow do.
        var pos = GetGameObject("Play").transform.position - transform.position;
        return WorldPosToUIPos(pos, cameraKey);
    }

    public Vector3 GetUIPos_Memory()
    {
        var pos = GetGameObject("Memory").transform.position - transform.position;
        return WorldPosToUIPos(pos, cameraKey);
    }

    public Vector3 GetUIPos_Report()
    {
        var pos = GetGameObject("Report").transform.position - transform.position;
        return WorldPosToUIPos(pos, cameraKey);
    }

    public Vector3 GetUIPos_Engine()
    {
        var pos = GetGameObject("Engine").transform.position - transform.position;
        return WorldPosToUIPos(pos, cameraKey);
    }

    public Vector3 GetUIPos_CityEffect()
    {
        var pos = GetGameObject("CityEffect").transform.position - transform.position;
        return WorldPosToUIPos(pos, cameraKey);
    }

    public Vector3 GetUIPos_Settings()
    {
        var pos = GetGameObject("Btn_Setting").transform.position - transform.position;
        return WorldPosToUIPos(pos, cameraKey);
    }

    public Vector3 GetUIPos_About()
    {
        var pos = GetGameObject("Btn_About").transform.position - transform.position;
        return WorldPosToUIPos(pos, cameraKey);
    }

    public void ShowLight_Engine(bool show)
    {
        // These switches are public so that other windows can turn the markers off when they open,
        // as MainAboutWindow and MemoriesWindow do.
        SetActive("Light_Engine", show);
    }

    public void ShowLight_Memory(bool show)
    {
        SetActive("Light_Memory", show);

    }

    public void ShowLight_CityEffect(bool show)
    {
        SetActive("Light_CityEffect", show);

    }public void ShowLight_About(bool show)
    {
        SetActive("NewAbout", show);

    }
    public void ShowLight_Building(bool show)
    {
        SetActive("Light_Building", show);

    }

    public void UpdateLogoNew()
    {
        // The marker is visible only when management is unlocked and the key is not yet recorded.
        // While locked it is always hidden; once unlocked and never clicked, it is shown.
        SetActive(c_LogoNew, ManagementManager.Instance.IsUnlock() && !SettingManager.Instance.SFXPlayed(c_LogoNew));
    }
}
