/*
 * Owns the player's PlayerInfo save, reading it at start and writing it on quit, and is where
 * other managers change population, building numbers and reports. Population changes go through
 * ChangeWorker, ChangeCapacity and ChangeCapacityStorage, each of which dispatches
 * PlayerInfoChangeEvent. Offline time becomes population in two steps: growth first gathers in
 * capacityStorage, then StorageToCapacity moves it into worker and capacity and records a report.
 * ReportManager mirrors the report fields and copies them back on quit.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家数据管理器 （全部游览所需数据从管理器处获得  
///                 其余数据从玩家身上额获得）
/// </summary>
/// 
public class PlayerInfoManager
{
    private static PlayerInfoManager instance;
    private PlayerInfo playerInfo;

    public static PlayerInfoManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlayerInfoManager();
            }
            return instance;
        }
        set { instance = value; }
    }

    public PlayerInfo PlayerInfo
    {
        get
        {
            if (playerInfo == null)
            {
                // Creates an empty PlayerInfo on first read, so this getter never returns null.
                return playerInfo = new PlayerInfo();
            }
            return playerInfo;
        }
        set { playerInfo = value; }
    }

    /// <summary>
    /// 初始化
    /// 仅游戏开始时执行一遍，不保存数据
    /// </summary>
    public void Init()
    {
        // ReadData must run before ReportManager.Init, which pulls its report lists out of the
        // loaded PlayerInfo.
        ReadData();
        ReportManager.Instance.Init();
        // ReportManager.Init hooked its WriteData first, and multicast delegates run handlers in
        // the order added, so reports are copied into PlayerInfo before OnQuit saves it.
        ApplicationManager.s_OnApplicationQuit += OnQuit;
    }

    public void OnQuit()
    {
        WriteData();
    }

    //读取数据方法 不再这个方法初始化数据
    public void ReadData()
    {
        Debug.LogWarning("读取数据");
        // RecordManager may return null when nothing is saved, in which case a fresh PlayerInfo is
        // used.
        PlayerInfo = RecordManager.GetTRecord<PlayerInfo>(nameof(PlayerInfo), nameof(PlayerInfo));
        if (PlayerInfo == null)
        {
            PlayerInfo = new PlayerInfo();
        }
    }

    //存储数据方法
    public void WriteData()
    {
        Debug.LogWarning("写入数据" + PlayerInfo.startGameTime);

        RecordManager.SaveRecord<PlayerInfo>(nameof(PlayerInfo), nameof(PlayerInfo), PlayerInfo);
    }
   
    //改变工作人员数目 
    private ScienceNum ChangeWorker(ScienceNum scienceNum)
    {
        // These three helpers add the given amount (a negative one lowers it), dispatch the change
        // event and return their argument, not the new total.
        PlayerInfo.worker.Add(scienceNum);
        DispatchChangeEvent();
        return scienceNum;
    }

    //改变常住人口数
    private ScienceNum ChangeCapacity(ScienceNum scienceNum)
    {
        PlayerInfo.capacity.Add(scienceNum);
        DispatchChangeEvent();
        return scienceNum;
    }

    //改变存储人口
    private ScienceNum ChangeCapacityStorage(ScienceNum scienceNum)
    {
        PlayerInfo.capacityStorage.Add(scienceNum);
        DispatchChangeEvent();
        return scienceNum;
    }

    //派发变动事件
    public void DispatchChangeEvent()
    {
        GlobalEvent.DispatchTypeEvent<PlayerInfoChangeEvent>(new PlayerInfoChangeEvent());
    }

    /// <summary>
    /// 获得之间
    /// </summary>
    /// <param name="second"></param>
    public void GetSomeTimeReward(float second)
    {
        // Reward = capacityAddSpeed × seconds × city efficiency, added to both workers and
        // residents; e.g. speed 2, 600 seconds and efficiency 1.5 add 1800.
        ScienceNum _capacityAdd = new ScienceNum(PlayerInfo.capacityAddSpeed);
        _capacityAdd.Multiply(second);
        _capacityAdd.Multiply(CityManager.Instance.Info.Efficiency);
        ChangeWorkerAndCapacity(_capacityAdd);
        // Building plans advance by the same seconds, with offLineTime passed along.
        BuildingInfoManager.Instance.UpdateBuildPlan(second, Instance.PlayerInfo.offLineTime);
    }


    /// <summary>
    /// 改变工人和常驻人口
    /// </summary>
    /// <param name="scienceNum"></param>
    /// <returns>返回改变时的常住人口数</returns>
    public ScienceNum ChangeWorkerAndCapacity(ScienceNum scienceNum)
    {
        ChangeWorker(scienceNum);
        ChangeCapacity(scienceNum); //工作人员为负数时会返回负值 
        return scienceNum;
    }

    /// <summary>
    /// 点击增加数量 点一下增加基础增益数量 变化数值会派发事件
    /// </summary>
    /// <returns>返回改变时的常住人口数</returns>
    public ScienceNum ClickAddPopu()
    {
        ChangeCapacity(PlayerInfo.clickAddSpeed);
        // Returns clickAddSpeed itself, as handed back by ChangeWorker, not the new worker total.
        return ChangeWorker(PlayerInfo.clickAddSpeed);
    }

    //常住人口存储数量  自动点击 
    public ScienceNum CapacityStorageGrowUp()
    {
        // Same as a click but using capacityAddSpeed scaled by city efficiency, computed
        // separately for each of the two calls.
        ChangeCapacity(GetCapacityAddSpeed());
        return ChangeWorker(GetCapacityAddSpeed());
    }

    public ScienceNum GetCapacityAddSpeed()
    {
        return PlayerInfo.capacityAddSpeed * CityManager.Instance.Info.Efficiency;
    }

    //常住人口存储数量  自动点击 
    public ScienceNum CapacityStorageGrowUp(int second)
    {
        ScienceNum _capacityAdd = new ScienceNum(PlayerInfo.capacityAddSpeed);
        _capacityAdd.Multiply(second);
        _capacityAdd.Multiply(CityManager.Instance.Info.Efficiency);
        // Unlike the other growth paths this only fills capacityStorage; it reaches workers and
        // residents later through StorageToCapacity.
        ChangeCapacityStorage(_capacityAdd); //工作人员为负数时会返回负值 
        return _capacityAdd;
    }

    //从常住人口存储创建人口
    public ScienceNum StorageToCapacity()
    {
        // An offLineTime of zero or below means no earlier session was recorded, so nothing moves
        // and zero is returned.
        if (Instance.PlayerInfo.offLineTime <= 0) //第一次打开 目前第一次打开会显示两个面板
        {
            return new ScienceNum(0);
        }
        ChangeCapacity(PlayerInfo.capacityStorage);
        ChangeWorker(PlayerInfo.capacityStorage);
        
        //人口报告生成 //目前只生成一个人口报告
        CapacityReportInfo l_populationReportInfo = new CapacityReportInfo();
        l_populationReportInfo.StartTime = Instance.PlayerInfo.offLineTime;
        l_populationReportInfo.EndTime = TimeManager.Instance.GetNowTime();
        l_populationReportInfo.ReportTime = TimeManager.Instance.GetNowTime();
        // ChangeNum is built from capacityStorage before capacityStorage is replaced with a zero
        // value below.
        l_populationReportInfo.ChangeNum = new ScienceNum(PlayerInfo.capacityStorage);
        ReportManager.Instance.AddCapacityReportInfo(l_populationReportInfo);
      
        PlayerInfo.capacityStorage = new ScienceNum(0);

        // Returns the running worker total after the transfer.
        return PlayerInfo.worker;
    }

    public void GetOutLineCapacity()
    {
        // -1 skips offline rewards entirely; 0 marks a first start with nothing to grant.
        if (Instance.PlayerInfo.offLineTime == -1)
        {
            return;
        }
        if (Instance.PlayerInfo.offLineTime != 0) //非第一次初始化的时候
        {
            // Seconds offline divided by c_capacityGrowUpTimer (1): 3600 seconds away gives 3600
            // growth steps and 3600 × 0.00166 ≈ 5.98 stamina, capped at c_maxPhy by ChangePhy.
            int _outTime = (int)((TimeManager.Instance.GetNowTime() - Instance.PlayerInfo.offLineTime) / TimeManager.c_capacityGrowUpTimer);
            Debug.LogWarning("发奖励：" + _outTime);
            if (_outTime > 0)
            {
                Instance.CapacityStorageGrowUp(_outTime);
                BuildingInfoManager.Instance.UpdateBuildPlan(_outTime,Instance.PlayerInfo.offLineTime);
                PhyManager.Instance.ChangePhy(_outTime * PhyManager.c_phyAddSpeed);
            }

            // Runs even when no whole step passed, so population stored earlier is still moved and
            // a report is made.
            StorageToCapacity();
        }
    }

    //外界影响

    //点击增加速率赋值
    public void MulClickAddSpeed(float num)
    {
        playerInfo.clickAddSpeed.Multiply(num);
        DispatchChangeEvent();
    }

    //增加速度赋值
    public void MulAddSpeed(float num)
    {
        // Multiply scales the speed in place; the ScienceNum overload below adds to it instead.
        playerInfo.capacityAddSpeed.Multiply(num);
        DispatchChangeEvent();
    }

    //增加速度增值
    public void MulAddSpeed(ScienceNum scienceNum)
    {
        playerInfo.capacityAddSpeed.Add(scienceNum);
        DispatchChangeEvent();
    }

    //最大存量赋值
    public void MulCapacityStorage(float num)
    {
        playerInfo.maxCapacityStorage.Multiply(num);
        DispatchChangeEvent();
    }

    //改变建筑数目
    public void AddBuildingNum(string key, int num)
    {
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError("非法建筑数目改变" + key);
            return;
        }
        for (int i = 0; i < PlayerInfo.BuildingInfos.Count; i++)
        {
            if (PlayerInfo.BuildingInfos[i].Key == key)
            {
                // Every entry with a matching key is updated, and population speed rises by that
                // building's PopuAddSpeed × num, so a negative num lowers both.
                PlayerInfo.BuildingInfos[i].Num += num;
                ScienceNum _scienceNum = new ScienceNum(PlayerInfo.BuildingInfos[i].PopuAddSpeed);
                _scienceNum.Multiply(num);
                MulAddSpeed(_scienceNum);
            }
        }
        DispatchChangeEvent();
    }

    //改变建筑数目
    public void AddBuildingWaitingNum(string key, int num)
    {
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError("非法建筑数目改变" + key);
            return;
        }
        for (int i = 0; i < PlayerInfo.BuildingInfos.Count; i++)
        {
            if (PlayerInfo.BuildingInfos[i].Key == key)
            {
                PlayerInfo.BuildingInfos[i].WaitNum += num;
            }
        }
        DispatchChangeEvent();
    }

    public void ChangeBuildingWorkerNum(string key, ScienceNum scienceNum)
    {
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError("非法建筑数目改变" + key);
            return;
        }
        for (int i = 0; i < PlayerInfo.BuildingInfos.Count; i++)
        {
            if (PlayerInfo.BuildingInfos[i].Key == key)
            {
                // The global worker pool gains the old count minus the new one: a building going
                // from 10 to 4 workers returns 6, and raising its count draws workers away. The
                // building keeps the passed ScienceNum object itself.
                ScienceNum _scienceNum = new ScienceNum(PlayerInfo.BuildingInfos[i].worker);
                _scienceNum.Subtract(scienceNum);
                PlayerInfo.BuildingInfos[i].worker = scienceNum;
                ChangeWorker(_scienceNum);
            }
        }
    }

    //改变建造报告
    public void ChangeBuildReport(List<BuildReportInfo> buildReportInfos)
    {
        PlayerInfo.buildReportInfos = buildReportInfos;
        DispatchChangeEvent();
    }

    //改变人口报告
    public void ChangeCapacityReport(CapacityReportInfo capacityReportInfo)
    {
        PlayerInfo.capacityReportInfo = capacityReportInfo;
        DispatchChangeEvent();
    }

    //获取建筑数量
    public int GetBuildingNum(string key)
    {
        if (PlayerInfo.BuildingInfos == null)
        {
            // -1 means either no building list or no matching key.
            return -1;
        }
        for (int i = 0; i < PlayerInfo.BuildingInfos.Count; i++)
        {
            if (PlayerInfo.BuildingInfos[i].Key == key)
            {
                return PlayerInfo.BuildingInfos[i].Num;
            }
        }
        return -1;
    }

    //获取建筑信息
    public BuildingInfo GetBuildingInfo(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            Debug.LogError("获取建筑ID is null");
            // Empty or unknown keys return a new BuildingInfo that is not added to the list, so
            // changes to it are not kept.
            return new BuildingInfo();
        }
        for (int i = 0; i < PlayerInfo.BuildingInfos.Count; i++)
        {
            if (PlayerInfo.BuildingInfos[i].Key == key)
            {
                return PlayerInfo.BuildingInfos[i];
            }
        }
        Debug.LogError("没找到建筑" + key);
        return new BuildingInfo();
    }

    public float GetCloseBuildingTime()
    {
        // Seconds since closeBuildingWindowTime, which SaveOffLineTimeToPlayerInfo keeps no
        // earlier than the last offline time.
        return TimeManager.Instance.GetNowTime() - PlayerInfo.closeBuildingWindowTime;
    }
}
