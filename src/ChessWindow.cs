/*
 * Runs the screen of a debris-merging minigame. It shows the current management level, experience,
 * stamina and refresh counters, builds one ChessItem for each entry in the player's showDebris
 * list, and keeps a seven-slot backpack of MyChessItem objects. Global events redraw single parts
 * of the screen when they are dispatched, and Update advances the automatic refresh countdown and
 * redraws stamina every frame. Backpack entries merge when enough copies with the same key and
 * level meet. Each backpack change is written back to PlayerInfo.myDebrisInfo, so InitMyChess can
 * rebuild the slots by index. Ending a round costs stamina, settles the backpack and starts a new
 * game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class chessWindow : UIWindowBase
{
    /// <summary>
    /// Board items built from showDebris; on each DebrisChangeEvent they are all destroyed and
    /// rebuilt, never updated in place.
    /// </summary>
    private List<ChessItem> chessItems = new List<ChessItem>();
    private const string c_aboutLightKey = "ChessAbout";
    /// <summary>
    /// Number of backpack slots: InitMyChess creates exactly this many, and AddMyChess scans
    /// exactly this many when it looks for a free slot.
    /// </summary>
    private const int c_mychessCount = 7;

    /// <summary>
    /// Backpack slots in display order; after SaveMyChess, slot i matches entry i of
    /// PlayerInfo.myDebrisInfo.
    /// </summary>
    private List<MyChessItem> myChessItems = new List<MyChessItem>();


    public static bool isOpen;

    /// <summary>
    /// Listeners are registered before InitData because InitData may dispatch DebrisChangeEvent,
    /// and OnDebrisChange is what builds the board items; InitMyChess runs last so the backpack is
    /// built from the saved list.
    /// </summary>
    public override void OnOpen()
    {
        AddEventListener();
        AddButtonEvent();
        InitData();
        UpdateBaseShow();
        InitMyChess();
    }

    public override void OnClose()
    {
        // Board items are destroyed and listeners removed, so the event handlers no longer redraw
        // this window's elements after it closes.
        ClearItems();
        RemoveEventListener();
        UIManager.GetUI<MainWindow>().PlayLogoFlyAnim(false);
        isOpen = false;
    }



    /// <summary>
    /// The automatic refresh countdown in UpdateTimer advances only on frames where this Update
    /// runs.
    /// </summary>
    private void Update()
    {
        UpdateTimer();
        UpdatePhy();
    }

    public override void OnRefresh()
    {

    }

    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        m_uiRoot.transform.localPosition = Vector3.zero;
        AnimSystem.Scale(m_uiRoot, Vector3.zero, Vector3.one, ShowManager.c_uiAnimTime, InterpType.Default, false, RepeatType.Once, -1, 0.3f);
        // The base EnterAnim, which receives animComplete and callBack, is started only from the
        // move's completion callback, so it runs after the opening animation; this coroutine
        // itself just waits one frame and ends.
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, 0.3f, callBack: (obj) =>
  {
      StartCoroutine(base.EnterAnim(animComplete, callBack, objs));
  });
        yield return new WaitForEndOfFrame();
    }

    public override IEnumerator ExitAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Close();
        AnimSystem.Scale(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime);
        // As on entry, base ExitAnim starts only once the shrink and move have finished.
        AnimSystem.UguiMove(m_uiRoot, null, Vector3.zero, ShowManager.c_uiAnimTime, callBack: (obj) =>
        {
            StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        });
        yield return new WaitForEndOfFrame();
    }

    #region init

    private void AddEventListener()
    {
        // Each handler redraws only its own part: debris changes rebuild the board, the others
        // refresh level, experience or the manual refresh count.
        GlobalEvent.AddTypeEvent<DebrisChangeEvent>(OnDebrisChange);
        GlobalEvent.AddTypeEvent<ChangeLevelEvent>(OnChangeLevel);
        GlobalEvent.AddTypeEvent<ChangeEXPEvent>(OnChangeEXP);
        GlobalEvent.AddTypeEvent<ChangeMyRefresheEvent>(OnChangeMyRefresh);

    }

    private void RemoveEventListener()
    {
        GlobalEvent.RemoveTypeEvent<DebrisChangeEvent>(OnDebrisChange);
        GlobalEvent.RemoveTypeEvent<ChangeLevelEvent>(OnChangeLevel);
        GlobalEvent.RemoveTypeEvent<ChangeEXPEvent>(OnChangeEXP);
        GlobalEvent.RemoveTypeEvent<ChangeMyRefresheEvent>(OnChangeMyRefresh);
    }

    private void OnChangeMyRefresh(ChangeMyRefresheEvent e, object[] args)
    {
        UpdateSelfRefreshNum();
    }

    private void OnDebrisChange(DebrisChangeEvent e, object[] args)
    {
        UpdateChess();
    }

    private void OnChangeLevel(ChangeLevelEvent e, object[] args)
    {
        UpdateLevel();
    }
    private void OnChangeEXP(ChangeEXPEvent e, object[] args)
    {
        UpdateEXP();
    }

    private void AddButtonEvent()
    {
        AddOnClickListener("Btn_Return", Btn_Return);
        AddOnClickListener("Btn_About", Btn_About);
        AddOnClickListener("Btn_Refresh", Btn_Refresh);
        AddOnClickListener("Btn_End", Btn_End);
    }

    /// <summary>
    /// Stamina is checked before the dialog opens, and the cost is taken only in the confirm
    /// callback, so cancelling costs nothing.
    /// </summary>
    private void Btn_End(InputUIOnClickEvent inputEvent)
    {
        if (PhyManager.Instance.PhyEnough())
        {
            DialogWindow.OpenWindow("结算", "您确定结算并开始下一轮吗？", () =>
             {
                 // Stamina is deducted first, the current backpack is settled before InitNewGame
                 // starts the new round, then the header and the backpack slots are rebuilt from
                 // the player data, and the dialog closes last.
                 PhyManager.Instance.ChangePhy(-PhyManager.c_phyCost, false);
                 Settlement();
                 ManagementManager.Instance.InitNewGame();
                 UpdateBaseShow();
                 InitMyChess();
                 ApplicationStatusManager.s_currentAppStatus.CloseUI<DialogWindow>();
             }, () =>
              {
                  ApplicationStatusManager.s_currentAppStatus.CloseUI<DialogWindow>();
              });
        }
        else
        {
            HintWindow.ShowHint("体力不足5，无法开始下一局");
        }
    }

    private void Btn_About(InputUIOnClickEvent inputEvent)
    {
        SettingManager.Instance.SFXKeyAdd(c_aboutLightKey);
        UpdateAboutLight();
        ApplicationStatusManager.s_currentAppStatus.OpenUI<ChessAboutWindow>();
    }


    private void Btn_Return(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }

    private void Btn_Refresh(InputUIOnClickEvent inputEvent)
    {
        // Automatic refreshes are spent before manual ones. Example: managementRefNum 1 and
        // selfRefNum 3 gives 0 and 3. Only the manual path redraws its counter here; the automatic
        // count is redrawn by UpdateTimer on the next frame.
        if (PlayerInfoManager.Instance.PlayerInfo.managementRefNum > 0)
        {
            PlayerInfoManager.Instance.PlayerInfo.managementRefNum -= 1;
            ManagementManager.Instance.CreatShowDebris();
        }
        else if (PlayerInfoManager.Instance.PlayerInfo.selfRefNum > 0)
        {
            PlayerInfoManager.Instance.PlayerInfo.selfRefNum -= 1;
            SetText("txt_RefreshNum", PlayerInfoManager.Instance.PlayerInfo.selfRefNum.ToString());
            ManagementManager.Instance.CreatShowDebris();
        }
        else
        {
            HintWindow.ShowHint("探测器不足，无法刷新");
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // Management info is loaded from the player's managementKey first, because UpdateLevel and
        // UpdateEXP read managementInfo.data right after InitData in OnOpen.
        ManagementManager.Instance.RefreshManagementInfo(PlayerInfoManager.Instance.PlayerInfo.managementKey);
        // A missing or empty bankDebris counts as no game in progress and starts a new one;
        // otherwise the event rebuilds the board from the saved showDebris.
        if (PlayerInfoManager.Instance.PlayerInfo.bankDebris == null || PlayerInfoManager.Instance.PlayerInfo.bankDebris.Count == 0)
        {
            Debug.LogWarning("初始化小游戏");
            ManagementManager.Instance.InitNewGame();
        }
        else
        {
            DebrisChangeEvent.Dispatch();
        }
    }

    private void Settlement()
    {
        ManagementManager.Instance.SettleMyDebris();
    }
    #endregion


    #region  refresh UI
    void UpdateBaseShow()
    {
        UpdateLevel();
        UpdateEXP();
        UpdateSelfRefreshNum();
        UpdateTimer();
        UpdateAboutLight();
        UpdatePhy();
    }

    void UpdatePhy()
    {
        // Stamina is cast to int, so a value such as 4.7 shows as 4.
        SetText("txt_Phy", "体力：" + (int)PhyManager.Instance.GetPhy() + "/" + PhyManager.c_maxPhy);
    }
    /// <summary>
    /// The marker stays visible until Btn_About records c_aboutLightKey through SFXKeyAdd.
    /// </summary>
    void UpdateAboutLight()
    {
        SetActive("AboutLight", !SettingManager.Instance.SFXPlayed(c_aboutLightKey));
    }


    void UpdateLevel()
    {
        SetText("CharacterName", ManagementManager.Instance.managementInfo.data.m_Name);

        // The five rates are shown exactly as stored with a percent sign appended, with no
        // scaling.
        SetText("num_Stars", ManagementManager.Instance.managementInfo.data.m_Stars + "%");
        SetText("num_Diamond", ManagementManager.Instance.managementInfo.data.m_Diamond + "%");
        SetText("num_Gold", ManagementManager.Instance.managementInfo.data.m_Gold + "%");
        SetText("num_Silver", ManagementManager.Instance.managementInfo.data.m_Silver + "%");
        SetText("num_Bronze", ManagementManager.Instance.managementInfo.data.m_Bronze + "%");
    }

    void UpdateEXP()
    {
        int exp = PlayerInfoManager.Instance.PlayerInfo.managementExp;
        int cost = ManagementManager.Instance.managementInfo.data.m_Cost;

        if (cost > 0)
        {
            SetText("txt_Exp", exp + "/" + cost);
            // The float cast avoids integer division: exp 30 and cost 120 give the text "30/120"
            // and a slider value of 0.25. A cost of zero or less shows the top-level text and
            // leaves the slider as it was.
            SetSlider("Slider_Exp", exp / (float)cost);
        }
        else
        {
            SetText("txt_Exp", "已达到最高级");
        }

    }

    void UpdateTimer()
    {
        // While both the timer and the count are positive, the timer counts down. Once the timer
        // reaches zero with refreshes left, one refresh is consumed and the board is regenerated.
        // When the count is exactly 0, the exhausted message is shown once.
        if (PlayerInfoManager.Instance.PlayerInfo.managementRefTimer > 0 && PlayerInfoManager.Instance.PlayerInfo.managementRefNum > 0)
        {
            PlayerInfoManager.Instance.PlayerInfo.managementRefTimer -= Time.deltaTime;
            SetText("txt_refreshTimer", TimeManager.Instance.GetTimeHMS(PlayerInfoManager.Instance.PlayerInfo.managementRefTimer) + " 后刷新");
        }
        else if (PlayerInfoManager.Instance.PlayerInfo.managementRefNum > 0)
        {
            PlayerInfoManager.Instance.PlayerInfo.managementRefNum--;
            ManagementManager.Instance.CreatShowDebris();
            SetText("txt_refreshTimer", TimeManager.Instance.GetTimeHMS(PlayerInfoManager.Instance.PlayerInfo.managementRefTimer) + " 后刷新");
        }
        else if (PlayerInfoManager.Instance.PlayerInfo.managementRefNum == 0)
        {
            SetText("txt_refreshTimer", "自动刷新已经耗尽");
            HintWindow.ShowHint("自动刷新已经耗尽");
            // Dropping the count to -1 makes later frames match none of the branches, so the hint
            // is not repeated every frame; Btn_Refresh treats -1 the same as 0.
            PlayerInfoManager.Instance.PlayerInfo.managementRefNum--;
        }

        // Clamped so that the -1 marker is displayed as 0.
        int refreshNum = (int)Mathf.Max(0, PlayerInfoManager.Instance.PlayerInfo.managementRefNum);
        SetText("txt_refresh", "自动刷新数：" + refreshNum + "/" + ManagementManager.c_maxRefreshNum);

    }

    void UpdateSelfRefreshNum()
    {
        SetText("txt_RefreshNum", PlayerInfoManager.Instance.PlayerInfo.selfRefNum.ToString());
    }
    #endregion

    #region chess

    /// <summary>
    /// 清空芯片
    /// </summary>
    private void ClearItems()
    {
        // Each board item goes through DestroyItem, then the list is emptied so the next rebuild
        // starts from nothing.
        for (int i = 0; i < chessItems.Count; i++)
        {
            DestroyItem(chessItems[i]);
        }
        chessItems.Clear();
    }

    /// <summary>
    /// One ChessItem is created under "Items" for each showDebris entry, in list order, and each
    /// item is given this window.
    /// </summary>
    private void UpdateChess()
    {
        ClearItems();
        for (int i = 0; i < PlayerInfoManager.Instance.PlayerInfo.showDebris.Count; i++)
        {
            ChessItem chessItem = CreateItem("ChessItem", "Items") as ChessItem;
            chessItem.InitItem(PlayerInfoManager.Instance.PlayerInfo.showDebris[i], this);
            chessItems.Add(chessItem);
        }

    }

    #endregion

    #region MyChess

    /// <summary>
    /// 初始化背包
    /// </summary>
    private void InitMyChess()
    {
        // Slots beyond the saved list get null and show as empty. For example, 4 saved entries
        // fill slots 0–3 and leave 4–6 empty, while saved entries past the seventh are not shown.
        ClearMyChess();
        for (int i = 0; i < c_mychessCount; i++)
        {
            MyChessItem myChessItem = CreateItem("MyChessItem", "MyChess") as MyChessItem;
            myChessItems.Add(myChessItem);
            if (i < PlayerInfoManager.Instance.PlayerInfo.myDebrisInfo.Count)
            {
                myChessItem.InitItem(PlayerInfoManager.Instance.PlayerInfo.myDebrisInfo[i]);
            }
            else
            {
                myChessItem.InitItem(null);
            }
        }
    }

    /// <summary>
    /// 清空背包
    /// </summary>
    private void ClearMyChess()
    {
        // Called at the start of InitMyChess, so rebuilding for a new round does not stack extra
        // slots.
        for (int i = 0; i < myChessItems.Count; i++)
        {
            DestroyItem(myChessItems[i]);
        }
        myChessItems.Clear();
    }

    /// <summary>
    /// 增加自己芯片
    /// </summary>
    /// <param name="debrisInfo"></param>
    public bool AddMyChess(DebrisInfo debrisInfo)
    {
        // If two or more filled slots already hold the same key and level as the incoming debris
        // and that level is below 2, the lowest-index match is raised one level in place and every
        // other match is cleared. The incoming debris itself is not stored. Example: slots 0 and 3
        // hold key K at level 0, and adding K at level 0 makes slot 0 level 1 and empties slot 3.
        int matchCount = 0;
        List<MyChessItem> matchItems = new List<MyChessItem>();
        for (int i = 0; i < myChessItems.Count; i++)
        {
            if (!DebrisInfo.IsNullDebris(myChessItems[i].debrisInfo) && myChessItems[i].debrisInfo.key == debrisInfo.key && myChessItems[i].debrisInfo.level == debrisInfo.level)
            {
                matchCount++;
                matchItems.Add(myChessItems[i]);
            }
        }
        if (matchCount >= 2 && matchItems[0].debrisInfo.level < 2)
        {
            matchItems[0].debrisInfo.level++;
            matchItems[0].UpdateShow();
            matchItems[0].PlayLvUpEFX();
            for (int i = 1; i < matchItems.Count; i++)
            {
                matchItems[i].InitItem(null);
            }
            SaveMyChess();
            LvUpMyChess(matchItems[0].debrisInfo);
            return true;
        }

        // Without a merge, the debris goes into the first empty slot; false is returned only when
        // all seven slots are filled.
        for (int i = 0; i < c_mychessCount; i++)
        {
            if (DebrisInfo.IsNullDebris(myChessItems[i].debrisInfo))
            {
                myChessItems[i].debrisInfo = debrisInfo;
                myChessItems[i].UpdateShow();
                
                SaveMyChess();
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 升级背包芯片
    /// </summary>
    /// <param name="debrisInfo"></param>
    private void LvUpMyChess(DebrisInfo debrisInfo)
    {
        // The sound depends on the level just reached: levels 1 and 2 have their own sounds, and
        // other levels play none. The chain check needs three matches, because the upgraded slot
        // itself counts and there is no incoming item. Recursion stops at level 2, since only
        // levels below 2 merge.
        switch (debrisInfo.level)
        {
            case 1:
                AudioAvoidManager.PlaySFX("SFX_Up1");
                break;
            case 2:
                AudioAvoidManager.PlaySFX("SFX_Up3");
                break;
        }
        int matchCount = 0;
        List<MyChessItem> matchItems = new List<MyChessItem>();
        for (int i = 0; i < myChessItems.Count; i++)
        {
            if (!DebrisInfo.IsNullDebris(myChessItems[i].debrisInfo) && myChessItems[i].debrisInfo.key == debrisInfo.key && myChessItems[i].debrisInfo.level == debrisInfo.level)
            {
                matchCount++;
                matchItems.Add(myChessItems[i]);
            }
        }
        if (matchCount >= 3 && matchItems[0].debrisInfo.level < 2)
        {
            matchItems[0].debrisInfo.level++;
            matchItems[0].UpdateShow();
            matchItems[0].PlayLvUpEFX();
            for (int i = 1; i < matchItems.Count; i++)
            {
                matchItems[i].InitItem(null);
            }
            SaveMyChess();
            LvUpMyChess(matchItems[0].debrisInfo);
        }
    }

    /// <summary>
    /// Writes one entry per slot, using a new DebrisInfo for null slots, so the saved list keeps
    /// slot positions and its length equals the slot count that InitMyChess restores by index.
    /// </summary>
    private void SaveMyChess()
    {
        PlayerInfoManager.Instance.PlayerInfo.myDebrisInfo.Clear();
        for (int i = 0; i < myChessItems.Count; i++)
        {
            if (myChessItems[i].debrisInfo != null)
            {
                PlayerInfoManager.Instance.PlayerInfo.myDebrisInfo.Add(myChessItems[i].debrisInfo);
            }
            else
            {
                PlayerInfoManager.Instance.PlayerInfo.myDebrisInfo.Add(new DebrisInfo());
            }

        }
    }
    #endregion

    #region other

    /// <summary>
    /// Btn_About's offset from this window's transform is converted to UI coordinates with this
    /// window's cameraKey.
    /// </summary>
    public Vector3 GetUIPos_About()
    {
        Vector3 Pos = GetGameObject("Btn_About").transform.position - this.transform.position;
        return WorldPosToUIPos(Pos, cameraKey);
    }
    #endregion



}
