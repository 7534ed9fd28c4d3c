/*
 * The main game state. On entry it hooks focus and per-frame handlers into ApplicationManager,
 * initialises PlayerInfoManager and opens the main windows before starting the music. Focus
 * changes drive loading and saving, and two countdowns fire periodic capacity growth and
 * build-plan updates. OnExitStatus removes every handler added on entry.
 */
using UnityEngine;

public class MainStatus : IApplicationStatus
{
    const float c_buildTimer = 1f;

    public override void OnEnterStatus()
    {
        base.OnEnterStatus();
        InitLifeEvent();
        InitManager();
        InitWindow();

        AudioAvoidManager.PlayMusic("Dark Synnergy");
    }



    public override void OnExitStatus()
    {
        base.OnExitStatus();
        ApplicationManager.s_OnApplicationFocus -= OnGameFocus;
        ApplicationManager.s_OnApplicationUpdate -= UpdateCapacityGrow;
        ApplicationManager.s_OnApplicationUpdate -= this.UpdateBuild;
        ApplicationManager.s_OnApplicationUpdate -= PhyManager.Instance.Update;
    }


    void InitManager()
    {
        PlayerInfoManager.Instance.Init();
    }

    void InitWindow()
    {
        ApplicationStatusManager.s_currentAppStatus.OpenUI<SpaceWindow>();
        ApplicationStatusManager.s_currentAppStatus.OpenUI<MainWindow>();
        ApplicationStatusManager.s_currentAppStatus.OpenUI<GeneralWindow>();
        // EngineInfoWindow is only created here, not opened.
        UIManager.CreateUIWindow<EngineInfoWindow>();
    }

    void InitLifeEvent()
    {
        // Focus gained loads saved data and focus lost writes it; the quit also writes the player
        // data with its reports (PlayerInfoManager.Init).
        ApplicationManager.s_OnApplicationFocus += OnGameFocus;
        ApplicationManager.s_OnApplicationUpdate += UpdateCapacityGrow;
        ApplicationManager.s_OnApplicationUpdate += this.UpdateBuild;
        // Handlers are added here and removed in OnExitStatus.
        ApplicationManager.s_OnApplicationUpdate += PhyManager.Instance.Update;
    }

    void OnGameFocus(bool isStart)
    {
        if (isStart)
        {
            Debug.LogWarning("上线");
            // Player data is read before the other managers initialise. The offline capacity and
            // the building event follow them, and the report window opens last.
            PlayerInfoManager.Instance.ReadData();
            MemoriesManager.Instance.Init();
            SettingManager.Instance.Init();
            EngineManager.Instance.Init();
            TimeManager.Instance.Init();
            CityManager.Instance.Init();
            PlayerInfoManager.Instance.GetOutLineCapacity();
            BuildingInfoManager.Instance.DispatchEvent();
            ApplicationStatusManager.s_currentAppStatus.OpenUI<ReportWindow>();
        }
        else
        {
            Debug.LogWarning("下线");
            // The offline time is put into the player info before WriteData so it is saved along
            // with it.
            TimeManager.Instance.SaveOffLineTimeToPlayerInfo();
            PlayerInfoManager.Instance.WriteData();
            SettingManager.Instance.WriteData();
            MemoriesManager.Instance.WriteData();
            CityManager.Instance.WriteData();
        }
    }

    #region 产能拓展

    float capacityGrowUpTimer = TimeManager.c_capacityGrowUpTimer;
    float buildTimer = c_buildTimer;

    void UpdateCapacityGrow()
    {
        // This is a countdown, not an interval timer. The frame that takes it to zero or below
        // does nothing; the next frame resets it and grows the storage, so each cycle lasts the
        // full time plus about one frame.
        if (capacityGrowUpTimer > 0f)
        {
            capacityGrowUpTimer -= Time.deltaTime;
        }
        else
        {
            capacityGrowUpTimer = TimeManager.c_capacityGrowUpTimer;
            PlayerInfoManager.Instance.CapacityStorageGrowUp();
        }
    }

    void UpdateBuild()
    {
        if (buildTimer > 0)
        {
            buildTimer -= Time.deltaTime;
        }
        else
        {
            buildTimer = c_buildTimer;
            // Roughly once a second, by the same countdown pattern, this advances the build plan
            // by 1 with the current time minus 1.
            BuildingInfoManager.Instance.UpdateBuildPlan(1,TimeManager.Instance.GetNowTime()-1);
        }
    }

    #endregion
}
