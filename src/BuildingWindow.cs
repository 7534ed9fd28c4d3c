/*
 * The building list window. On open it registers for BuildInfoChangeEvent, wires its close and
 * help buttons, and creates one BuildingItem per entry in the player's BuildingInfos plus a
 * trailing locked row. Each BuildInfoChangeEvent destroys and rebuilds every row. Closing,
 * rebuilding and quitting each stamp closeBuildingWindowTime with the current time, and
 * GetUIPos_About gives the help window the point it grows out of.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildingWindow : UIWindowBase
{
    List<BuildingItem> buildingItems = new List<BuildingItem>();
    BuildingItem lockBuild;

    #region 初始化

    public override void OnOpen()
    {
        AddEventListener();
        AddBtnEvent();
        UpdateAllBuildItem();
        AudioAvoidManager.PlaySFXOnce("SFX_Build");
        UIManager.GetUI<MainWindow>().ShowLight_Building(false);
    }

    public override void OnClose()
    {
        RemoveEventListener();
        ClearAllBuildingItem();
        RecordCloseTime();
        // The engine sound, and 5 s later the MainWindow engine light, run only while the
        // settings' SFXKey list lacks "SFX_FireEngine".
        if (!SettingManager.Instance.SettingInfo.SFXKey.Contains("SFX_FireEngine"))
        {
            AudioAvoidManager.PlaySFXOnce("SFX_FireEngine");
            Timer.DelayCallBack(5f, (o) =>
            {
                UIManager.GetUI<MainWindow>().ShowLight_Engine(true);
            });
            
        }
    }



    public override void OnRefresh()
    {
    }
    public override IEnumerator EnterAnim(UIAnimCallBack animComplete, UICallBack callBack, params object[] objs)
    {
        ShowManager.PlaySFX_Open();
        // Opens from the building button's position on MainWindow, scaling 0→1 while moving to the
        // centre. base.EnterAnim starts only once the move's callback fires.
        m_uiRoot.transform.localPosition = UIManager.GetUI<MainWindow>().GetUIPos_Building();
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
        // Exit mirrors entry, shrinking to zero while moving back to that same button position.
        AnimSystem.UguiMove(m_uiRoot, null, UIManager.GetUI<MainWindow>().GetUIPos_Building(), ShowManager.c_uiAnimTime, 0, InterpType.Default, false, RepeatType.Once, -1, (object[] obj) =>
        {
            StartCoroutine(base.ExitAnim(animComplete, callBack, objs));
        });

        yield return new WaitForEndOfFrame();
    }
    #region 停止建造

    private void OnApplicationQuit()
    {
        RecordCloseTime();
    }

    #endregion

    #endregion

    #region 按钮事件

    void AddBtnEvent()
    {
        AddOnClickListener("Btn_Close", Btn_Close);
        AddOnClickListener("Btn_Question", Btn_Question);
    }

    void Btn_Question(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<BuildingAboutWindow>();
    }

    void Btn_Close(InputUIOnClickEvent inputEvent)
    {
        ApplicationStatusManager.s_currentAppStatus.CloseUI(this);
    }

    #endregion

    #region 刷新建造信息

    void AddEventListener()
    {
        GlobalEvent.AddTypeEvent<BuildInfoChangeEvent>(OnBuildInfoChange);
    }

    void RemoveEventListener()
    {
        GlobalEvent .RemoveTypeEvent<BuildInfoChangeEvent>(OnBuildInfoChange);
    }

    void OnBuildInfoChange(BuildInfoChangeEvent e, params object[] args)
    {
        // ClearAllBuildingItem also records the close time, so the rows rebuilt here read
        // GetCloseBuildingTime right after that stamp.
        ClearAllBuildingItem();
        UpdateAllBuildItem();
    }

    void UpdateAllBuildItem()
    {
        List<BuildingInfo> infos = PlayerInfoManager.Instance.PlayerInfo.BuildingInfos;

        for (int i = 0; i < infos.Count; i++)
        {
            BuildingItem item = CreateItem("BuildingItem", "Quests") as BuildingItem;
            item.IniItem(infos[i], this);
            buildingItems.Add(item);
        }
        UpdateLockItem();
    }

    void UpdateLockItem()
    {
        if (lockBuild == null)
        {
            lockBuild = CreateItem("BuildingItem", "Quests") as BuildingItem;
            lockBuild.IniItem(null, null,true);
            
        }
        // The locked row is created only when absent and is placed after the real rows, using a
        // sibling index one past their count.
        lockBuild.transform.SetSiblingIndex(buildingItems.Count + 1);
    }

    void ClearAllBuildingItem()
    {
        for (int i = 0; i < buildingItems.Count; i++)
        {
            DestroyItem(buildingItems[i]);
        }
        buildingItems.Clear();
        if (lockBuild != null)
        {
            DestroyItem(lockBuild);
            lockBuild = null;
        }
        RecordCloseTime();
    }
    #endregion

    void RecordCloseTime()
    {
        PlayerInfoManager.Instance.PlayerInfo.closeBuildingWindowTime = TimeManager.Instance.GetNowTime();
    }

    public Vector3 GetUIPos_About()
    {
        // Offset of the help button from this window in world space, converted with this window's
        // cameraKey into the local position that BuildingAboutWindow animates from and back to.
        Vector3 offset = GetGameObject("Btn_Question").transform.position - this.transform.position;
        return WorldPosToUIPos(offset, cameraKey);
    }
}
