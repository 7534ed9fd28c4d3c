/*
 * Shows the details of one planet engine and lets the player level it up or reselect its city by
 * spending workers. OnInit fetches the laser and progress-effect components and plays their
 * animation once; InitWindow stores the EngineInfo, redraws the window and stops the effect. While
 * the window is open it listens for EngineInfoChangeEvent and redraws only for its own engine key.
 * UpdateCanLevelUp sets enough, the ratio of the player's workers to the current cost, and the
 * button handlers and dialog callbacks read that field and needCost instead of recomputing them.
 * The enter and exit animations grow from and shrink to the StarEngineWindow position of the
 * engine named by the static engineKey.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 发动机详情窗口 EngineInfoWindow.cs
/// </summary>
public class EngineInfoWindow : UIWindowBase
{


    /// <summary>
    /// Because it is static, one value is shared by all instances. It must hold the key of the
    /// engine being shown before EnterAnim and ExitAnim run, since both look up the
    /// StarEngineWindow item position with it.
    /// </summary>
    public static string engineKey = "";
    /// <summary>
    /// Set by InitWindow; the update methods, the event handler and the button handlers all read
    /// it, so they rely on InitWindow having run.
    /// </summary>
    EngineInfo engineInfo;

    /// <summary>
    /// Remembers the cost for the current level so the confirm dialogs and the deduction use the
    /// same amount; it is left unchanged at level -1, and level 3 reuses the level 2 cost.
    /// </summary>
    string needCost = "";

    /// <summary>
    /// Workers divided by the cost at the current level, recomputed by UpdateCanLevelUp; a value of
    /// 1 or more means the player can pay. It is 0 at level -1 or when the engine has no city.
    /// </summary>
    float enough = 0;
    /// <summary>
    /// Holds the items created under the Rewards parent for the current engine; ClearRewards
    /// destroys and empties them before each rebuild.
    /// </summary>
    List<RewardItem> rewardItems = new List<RewardItem>();


    LaserController laserController;
    ProgressControlV3D progressControlV3D;

    public override void OnInit()
    {
        laserController = GetGameObject("V3DLaser_01").GetComponent<LaserController>();
        progressControlV3D = GetGameObject("Effect").GetComponent<ProgressControlV3D>();
        progressControlV3D.Init();
        // The effect starts here with the default continent color. InitWindow later calls
        // StopEngineAnim(true) to end it, and the 3-second timer set here still calls the stop
        // once more.
        StopEngineAnim(false);
    }
    public override void OnOpen()
    {
        AddClickEvent();
        // The listener is registered on every open and removed in OnClose, so the handler runs
        // only while the window is open.
        AddEngineChangeEvent();
    }

    public override void OnClose()
    {
        RemoveEngineChangeEvent();
    }

    public override void OnRefresh()
    {
    }
    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        //UI进入动画
        ShowManager.PlaySFX_Open();
        //1.匹配位置
        m_uiRoot.transform.localPosition = UIManager.GetUI<StarEngineWindow>().GetUIPos_EngineItem(engineKey);
        //2.缩放入场
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime, InterpType.Default);
        //3.移动入场
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, (obj) =>
        {
            StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }
    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        //UI退出动画
        ShowManager.PlaySFX_Close();

        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, InterpType.Default);

        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<StarEngineWindow>().GetUIPos_EngineItem(engineKey), ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, (obj) =>
        {
            StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }

    public void InitWindow(EngineInfo l_engineInfo)
    {
        this.engineInfo = l_engineInfo;
        UpdateWindow();


        StopEngineAnim(true);
    }



    #region 事件监听
    void AddEngineChangeEvent()
    {
        GlobalEvent.AddTypeEvent<EngineInfoChangeEvent>(OnEngineInfoChange);
    }

    void RemoveEngineChangeEvent()
    {
        GlobalEvent.RemoveTypeEvent<EngineInfoChangeEvent>(OnEngineInfoChange);
    }

    private void OnEngineInfoChange(EngineInfoChangeEvent e, object[] args)
    {
        // Events for other engines are ignored; only a change to this window's key triggers a
        // redraw.
        if (e.key == engineInfo.Key)
        {
            Debug.LogWarning("更新发动机信息界面");
            UpdateWindow();
        }
    }
    #endregion


    void UpdateWindow()
    {
        SetText("txt_Title", "星球发动机#" + engineInfo.Key);
        // With no city, placeholder texts are shown and the continent icon is hidden. With a city,
        // the icon's sprite name is the continent prefix joined with the city type.
        if (engineInfo.CityInfo == null)
        {
            SetText("txt_CItyName", "未定");
            SetText("txt_CityDec", "不详");
            SetText("txt_Quote", "\"...\"");
            SetActive("img_continent", false);
        }
        else
        {
            SetText("txt_CItyName", engineInfo.CityInfo.Data.m_Name);
            SetText("txt_CityDec", engineInfo.CityInfo.Data.m_Dec);
            SetText("txt_Quote", "\"" + engineInfo.CityInfo.Data.m_Quote + ".\"");
            SetActive("img_continent", true);
            UGUITool.SetImageSprite(GetImage("img_continent"), ShowManager.icon_continent + engineInfo.CityInfo.CityType);
        }

        // Stars, cost and rewards are redrawn together, so one refresh keeps all three in line
        // with the current level.
        UpdateLevelStars();

        UpdateCanLevelUp();
        UpdateRewards();
    }

    void UpdateRewards()
    {
        ClearRewards();
        // With no rewards the list stays empty after clearing, and any reward of type None gets no
        // item.
        if (engineInfo.CityRewards == null || engineInfo.CityRewards.Count == 0)
        {
            return;
        }
        for (int i = 0; i < engineInfo.cityRewards.Count; i++)
        {
            if (engineInfo.cityRewards[i].data.m_Type != CityRewardType.None)
            {
                RewardItem rewardItem = (RewardItem)CreateItem("RewardItem", "Rewards");
                rewardItem.InitItem(engineInfo.cityRewards[i]);
                rewardItems.Add(rewardItem);
            }
        }
    }
    void ClearRewards()
    {
        for (int i = 0; i < rewardItems.Count; i++)
        {
            DestroyItem(rewardItems[i]);
        }
        rewardItems.Clear();
    }


    void UpdateLevelStars()
    {
        // Each star lights once the level passes its threshold: level 0 or -1 lights none, level 2
        // lights the left and centre stars, and level 3 lights all three.
        if (engineInfo.Level > 0)
        {
            UGUITool.SetImageSprite(GetImage("Img_StarLeft"), "icon_stars_big", "icon_stars_big_left");
        }
        else
        {
            UGUITool.SetImageSprite(GetImage("Img_StarLeft"), "icon_stars_big", "icon_stars_big_1");
        }

        if (engineInfo.Level > 1)
        {
            UGUITool.SetImageSprite(GetImage("Img_StarCenter"), "icon_stars_big", "icon_stars_big_center");
        }
        else
        {
            UGUITool.SetImageSprite(GetImage("Img_StarCenter"), "icon_stars_big", "icon_stars_big_0");
        }

        if (engineInfo.Level > 2)
        {
            UGUITool.SetImageSprite(GetImage("Img_StarRight"), "icon_stars_big", "icon_stars_big_right");
        }
        else
        {
            UGUITool.SetImageSprite(GetImage("Img_StarRight"), "icon_stars_big", "icon_stars_big_2");
        }
    }
    void UpdateCanLevelUp()
    {
        ScienceNum costWorker = new ScienceNum(0);
        string cost = "";

        enough = 0;

        // Level -1 shows "???" and gives enough 0. Levels 0 to 2 use their own cost, and level 3
        // shows "Max" but still computes enough from the level 2 cost. For example, 150 workers
        // against a cost of 100 gives enough 1.5, which lights the level-up button. Any other
        // level leaves cost empty and enough at 0.
        switch (engineInfo.level)
        {
            case -1:
                cost = "???";
                enough = 0;
                break;
            case 0:
                cost = engineInfo.Data.m_Cost_0;
                needCost = engineInfo.Data.m_Cost_0;
                enough = PlayerInfoManager.Instance.PlayerInfo.worker / new ScienceNum(engineInfo.Data.m_Cost_0);
                break;
            case 1:
                cost = engineInfo.Data.m_Cost_1;
                needCost = engineInfo.Data.m_Cost_1;
                enough = PlayerInfoManager.Instance.PlayerInfo.worker / new ScienceNum(engineInfo.Data.m_Cost_1);
                break;
            case 2:
                cost = engineInfo.Data.m_Cost_2;
                needCost = engineInfo.Data.m_Cost_2;
                enough = PlayerInfoManager.Instance.PlayerInfo.worker / new ScienceNum(engineInfo.Data.m_Cost_2);
                break;
            case 3:
                cost = "Max";
                needCost = engineInfo.Data.m_Cost_2;
                enough = PlayerInfoManager.Instance.PlayerInfo.worker / new ScienceNum(engineInfo.Data.m_Cost_2);
                break;
        }

        // Without a city the engine can be neither upgraded nor reselected, so enough is forced to
        // 0 whatever the worker count.
        if (engineInfo.CityInfo == null)
        {
            enough = 0;
        }

        UpdateLvUpFill(enough);

        SetText("txt_LvUpCost", cost);
        // Level-up is highlighted and shown without the gray material only when enough is at least
        // 1 and the level is below 3. Refresh needs enough of at least 1 and IsRefresh.
        SetActive("Light_LvUp", enough >= 1 && engineInfo.level < 3);

        GetImage("Img_LevelUpBG").material = (enough >= 1 && engineInfo.level < 3) ? null : ShowManager.Mat_GrayUI;
        GetImage("Img_LevelUp").material = (enough >= 1 && engineInfo.level < 3) ? null : ShowManager.Mat_GrayUI;
        GetImage("Img_RefreshBG").material = (enough >= 1 && engineInfo.IsRefresh) ? null : ShowManager.Mat_GrayUI;
        GetImage("Img_Refresh").material = (enough >= 1 && engineInfo.IsRefresh) ? null : ShowManager.Mat_GrayUI;

        // The refresh sound plays on every recalculation in which refresh is available, including
        // redraws caused by change events.
        if (enough >= 1 && engineInfo.IsRefresh)
        {
            AudioAvoidManager.PlaySFXOnce("SFX_CityRefresh");
        }
    }

    /// <summary>
    /// 参数应为（0-1）
    /// </summary>
    void UpdateLvUpFill(float value)
    {
        // The value is clamped to 0..1 and mapped linearly between the two widths. Enough 0.5
        // gives -562.21 + 545.31 × 0.5 = -289.555, and enough 1.5 is clamped to 1, which gives
        // -16.90.
        value = System.Math.Min(value, 1);
        value = System.Math.Max(0, value);
        float fill_Min = -562.21f;
        float fill_Max = -16.90f;
        float target = fill_Min + (fill_Max - fill_Min) * value;
        GetRectTransform("LvUp_Filled").sizeDelta = new Vector2(target, 0);
    }

    void StopEngineAnim(bool canInput, CityType cityType = CityType.Africa)
    {
        // With canInput false, the effect takes the continent color, IsAnim is shown and the laser
        // starts. After 3 seconds the method calls itself with true, which hides IsAnim and ends
        // the laser.
        if (!canInput)
        {
            ChangeEFXColor(cityType);
            SetActive("IsAnim", true);
            laserController.Begin();

            Timer.DelayCallBack(3f, o =>
            {
                StopEngineAnim(true);

            });
        }
        else
        {
            SetActive("IsAnim", false);
            laserController.End();
        }
    }

    void ChangeEFXColor(CityType cityType)
    {
        Color color = Color.white;
        // Types without a case keep white. Both finalColor and the current color of the progress
        // effect are set.
        switch (cityType)
        {
            case CityType.Africa:
                color = new Color(0.145f, 0.145f, 0.145f);
                break;
            case CityType.America:
                color = new Color(0.34f, 0, 0);
                break;
            case CityType.Asian:
                color = new Color(0.588f, 0.400f, 0);
                break;
            case CityType.Europe:
                color = new Color(0, 0.46f, 1);
                break;
            case CityType.Oceania:
                color = new Color(0.239f, 0.584f, 0);
                break;
        }
        progressControlV3D.finalColor = color;
        progressControlV3D.ChangeColor(color);
    }

    void AddClickEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
        AddOnClickListener("Btn_LevelUp", Btn_LevelUp);
        AddOnClickListener("Btn_Refresh", Btn_Refresh);
    }
    void Btn_Refresh(InputUIOnClickEvent inputEvent)
    {
        // The checks run in order: a missing city, then a level that does not allow reselection,
        // then too few workers. The first check that fails shows its hint and stops the click.
        if (engineInfo.CityInfo == null)
        {
            AudioAvoidManager.PlaySFX("SFX_ContLvup");
            HintWindow.ShowHint("请先升级前一编号发动机");
            return;
        }

        if (!engineInfo.IsRefresh)
        {
            HintWindow.ShowHint("当前等级无法重选城市");
            AudioAvoidManager.PlaySFX("SFX_ContRefresh");
            return;
        }


        if (enough < 1)
        {
            HintWindow.ShowHint("我们需要更多的产能");
            AudioAvoidManager.PlaySFX("SFX_MoreWorker");
            return;
        }

        string title = "重新选择城市";
        string content = "您确定消耗" + ShowManager.ui_txtOrange + needCost + ShowManager.ui_txtEnd + "产能吗？";
        DialogWindow.OpenWindow(title, content, () =>
        {
            // Enough is read again when OK is pressed, because a redraw while the dialog is open
            // may have changed it.
            if (enough < 1)
            {
                HintWindow.ShowHint("我们需要更多的产能");
                AudioAvoidManager.PlaySFX("SFX_MoreWorker");
                return;
            }

            // The dialog's cost is paid here, as for a level-up.
            PlayerInfoManager.Instance.ChangeWorkerAndCapacity(-new ScienceNum(needCost));
            // The window is redrawn after the reselection so that the new city, rewards and cost
            // appear.
            EngineManager.Instance.ReSelectEngine(engineInfo);

            UpdateWindow();
            ApplicationStatusManager.s_currentAppStatus.CloseUI<DialogWindow>();
        }, () =>
        {
            ApplicationStatusManager.s_currentAppStatus.CloseUI<DialogWindow>();
        }, enough >= 1);
    }
    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }
    void Btn_LevelUp(InputUIOnClickEvent inputEvent)
    {
        Debug.LogWarning("升级发动机#"+ engineInfo.Key + "花费"+ engineInfo.Data.m_Cost_0);
        if (engineInfo.CityInfo == null)
        {
            AudioAvoidManager.PlaySFX("SFX_ContLvup");
            HintWindow.ShowHint("请先升级前一编号发动机");
            return;
        }

        // Level 3 or above stops here, before the worker check, because at level 3 enough is still
        // computed from the level 2 cost.
        if (engineInfo.Level > 2)
        {
            HintWindow.ShowHint("已经达到最高等级，无法升级");
            return;
        }

        if (enough < 1)
        {
            HintWindow.ShowHint("我们需要更多的产能");
            AudioAvoidManager.PlaySFX("SFX_MoreWorker");
            return;
        }

        string title = "升级发动机#" + engineInfo.Key;
        string content = "您确定消耗" + ShowManager.ui_txtOrange + needCost + ShowManager.ui_txtEnd + "产能吗？";
        DialogWindow.OpenWindow(title, content, () =>
        {
            if (enough < 1)
            {
                Debug.LogWarning("我们需要更多的产能");
                HintWindow.ShowHint("我们需要更多的产能");
                AudioAvoidManager.PlaySFX("SFX_MoreWorker");
                return;
            }
            //扣除工人值
            PlayerInfoManager.Instance.ChangeWorkerAndCapacity(-new ScienceNum(needCost));
            // A second confirm or click in the meantime therefore hits the not-enough branch and
            // cannot deduct again.
            enough = 0;
            AudioAvoidManager.PlaySFX("SFX_Boom1");
            // The returned delay, in seconds, sets how long the timer below waits before the
            // level-up.
            float delay = CityRewardManager.Instance.DispenseRewardUI(rewardItems);
            Debug.LogWarning(delay);

            ApplicationStatusManager.s_currentAppStatus.CloseUI<DialogWindow>();

            // Between the deduction and the level up, the displayed level still reflects the old
            // state; enough stays 0 until the level up refreshes the window.
            Timer.DelayCallBack(delay, o =>
            {
                AudioAvoidManager.PlaySFX("SFX_Boom2");
                AudioAvoidManager.PlaySFX("SFX_Boom3");

                // The level-up happens only after the delay. Then the effect replays in the color
                // of the engine's continent and stops itself after 3 seconds.
                EngineManager.Instance.LevelUpEngine(engineInfo.Key);
                StopEngineAnim(false, engineInfo.CityInfo.cityType);
            });
        }, () =>
        {
            ApplicationStatusManager.s_currentAppStatus.CloseUI<DialogWindow>();
        }, enough >= 1);

    }
}
