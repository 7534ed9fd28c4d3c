/*
 * Runs building construction. A building is unlocked by adding a BuildingInfo to the player's
 * list, queued through AddBuildingWaitingList, and finished by UpdateBuildPlan as worker time
 * builds up against its Cost. Each finished building goes through CreatBuilding, which counts it,
 * unlocks the next entry of the BuildDataGenerate table on the first build of a key and fires
 * BuildInfoChangeEvent; a BuildReportInfo is then filed with ReportManager. Unlock state, counts
 * and queues all live in PlayerInfoManager's player data, and this class keeps only the static
 * building table loaded on first access to Instance. Work that falls short of Cost is carried in
 * WorkedTime to the next update.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingInfoManager
{
    /// <summary>
    /// Upper bound on a building's Num: UpdateOneBuildList stops finishing queued buildings once
    /// Num reaches it, and the rest stay queued.
    /// </summary>
    const int c_MaxBuildingNum = 1000;

    static BuildingInfoManager buildingInfoManager;
    /// <summary>
    /// Base for MaxCanBuildNum, scaled by the city's BuildingIncentory.
    /// </summary>
    const float c_maxCanBuildNum =5;

    /// <summary>
    /// Building table in data order, filled once by Init; GetNextBuilding relies on this order to
    /// pick which building unlocks after another.
    /// </summary>
    static List<BuildDataGenerate> buildDataGenerates;

    /// <summary>
    /// Created on first access, which also loads the building table.
    /// </summary>
    public static BuildingInfoManager Instance
    {
        get
        {
            if (buildingInfoManager == null)
            {
                buildingInfoManager = new BuildingInfoManager();
                buildingInfoManager.Init();
            }
            return buildingInfoManager;
        }
    }

    /// <summary>
    /// Truncated toward zero: a BuildingIncentory of 1.5 gives (int)7.5 = 7.
    /// </summary>
    public int MaxCanBuildNum
    {
        get
        {
            return (int)(c_maxCanBuildNum * CityManager.Instance.Info.BuildingIncentory);
        }
    }

    void Init()
    {
        buildDataGenerates = DataGenerateManager<BuildDataGenerate>.GetAllDataList();
    }

    /// <summary>
    /// 增加建筑列表
    /// </summary>
    /// <param name="key"></param>
    /// <param name="num"></param>
    /// <param name="call"></param>
    public void AddBuildingWaitingList(string key,int num,CallBack<BuildResult> call)
    {
        // Only queues; nothing is built here. The result stays Lock and becomes Success only when
        // the key is already in the player's BuildingInfos, and the callback, when given, receives
        // the result either way.
        BuildResult buildResult = BuildResult.Lock;

        //查看是否已经解锁
        if(GetIsUnlock(key))
        {
            //添加建筑
            PlayerInfoManager.Instance.AddBuildingWaitingNum(key, num);

            //修改建造结果
            buildResult = BuildResult.Success;
        }
        else
        {
            Debug.LogError("未解锁建筑" + key);
        }

        //返回结果
        if(call!=null)
        {
            call(buildResult);
        }
    }

    /// <summary>
    /// 更新建筑计划表
    /// </summary>
    public void UpdateBuildPlan(float time,int lastTime)
    {
        // Every building in the player's list advances by the same elapsed time, and lastTime
        // becomes the start time of any build that begins in this update.
        List<BuildingInfo> buildingInfos = PlayerInfoManager.Instance.PlayerInfo.BuildingInfos;

        // With no buildings at all, the first entry of the building table is unlocked and the
        // update returns without any building progress.
        if (buildingInfos.Count == 0)
        {
            //需要解锁第一个建筑
            Debug.Log("需要解锁第一个建筑");
            string key =DataGenerateManager<BuildDataGenerate>.GetAllDataList()[0].m_key;
            UnlockBuilding(key);
            return;
        }
        // time is truncated to whole units here, so 2.9 counts as 2.
        for (int i = 0; i < buildingInfos.Count; i++)
        {
            //每一个建筑建造
            UpdateOneBuildList((int)time, buildingInfos[i],lastTime);
        }
    }

    /// <summary>
    /// 更新一个建筑的建造
    /// </summary>
    public void UpdateOneBuildList(int time,BuildingInfo buildingInfo,int lastTime)
    {
        // A building without workers neither progresses nor gets a StartTime.
        if (buildingInfo.worker.IsZero())
        {
            return;
        }
        //工作时间
        ScienceNum workTime = new ScienceNum(buildingInfo.worker);
        // Available work = workers × time × BuildEfficiency, e.g. 2 × 10 × 1.5 = 30. It is clamped
        // to at least 1 so any staffed building makes progress, then added to the work carried
        // over from earlier updates.
        workTime.Multiply(time * (CityManager.Instance.Info.BuildEfficiency));
        if (workTime < new ScienceNum(1))
        {
            workTime = new ScienceNum(1);
        }
        workTime.Add(buildingInfo.workedTime);

        // StartTime 0 marks that no build is in progress; it starts only once one is queued.
        if (buildingInfo.StartTime == 0 && buildingInfo.WaitNum > 0)
        {
            buildingInfo.StartTime = lastTime;
        }

        // Each pass finishes at most one queued building. With 30 units of work, Cost 12 and at
        // least three queued, two finish (30, then 18, then 6) and the 6 is stored as WorkedTime.
        // The loop also ends when the work reaches exactly zero, the queue empties or Num reaches
        // c_MaxBuildingNum; in those cases this update's leftover is not added to WorkedTime.
        while (workTime.num != null && workTime.num.Count > 0 &&  buildingInfo.WaitNum > 0 && buildingInfo.Num < c_MaxBuildingNum)
        {
            //如果继续来
            if (workTime.Compire(buildingInfo.Cost) != CompireResult.Less)
            {
                //完成建造
                ///构建时间-时间
                workTime.Subtract(buildingInfo.Cost);
                ///队列减少
                buildingInfo.WaitNum--;
                ///开始建造
                CreatBuilding(buildingInfo.Key, 1,null);

                // By this point CreatBuilding has counted the building, may have unlocked the next
                // one and has fired BuildInfoChangeEvent; the report records the timing.
                BuildReportInfo buildReportInfo = new BuildReportInfo();
                buildReportInfo.Key = buildingInfo.Key;
                buildReportInfo.Num = 1;
                buildReportInfo.StartTime = buildingInfo.StartTime;
                // Computed before WorkedTime and CostTime are reset below, so the duration
                // includes the work and elapsed time carried over from earlier updates.
                int buildTime = GetBuildingTime(buildingInfo, CityManager.Instance.Info.BuildEfficiency,buildingInfo.worker);
                buildReportInfo.EndTime = buildingInfo.StartTime + buildTime;
                buildReportInfo.ReportTime = TimeManager.Instance.GetNowTime();
                buildReportInfo.Worker = new ScienceNum(buildingInfo.worker);
                ReportManager.Instance.AddBuildingReport(buildReportInfo);

                // Progress restarts from zero for the next queued building.
                buildingInfo.WorkedTime = new ScienceNum( 0);
                buildingInfo.CostTime = 0;

                // The next queued build is taken to start at this one's EndTime; with nothing
                // queued the building goes back to idle.
                if(buildingInfo.waitNum>0)
                {
                    buildingInfo.StartTime = buildReportInfo.EndTime;
                }
                else
                {
                    buildingInfo.StartTime = 0;
                }
            }
            else
            {
                //建筑已经建造的时间

                ///扣除剩余时间
                buildingInfo.WorkedTime = new ScienceNum(workTime);
                // Clearing the digit list makes workTime fail the loop condition. CostTime adds up
                // the time spent on the unfinished building, and GetBuildingTime later adds it to
                // the computed duration.
                workTime.num = null;
                buildingInfo.CostTime += time;
                break;
            }
        }
    }

    /// <summary>
    /// 创建建筑
    /// </summary>
    /// <param name="key"></param>
    /// <param name="num"></param>
    /// <param name="call"></param>
    public void CreatBuilding(string key,int num,CallBack<BuildResult> call)
    {
        // The result stays Lock unless the population check passes and the key is unlocked.
        // isHaveNext is true only on the first build of a key, counted before num is added, and
        // then unlocks the next building in table order, or none after the last.
        // BuildInfoChangeEvent is dispatched whatever the result, before the callback runs.
        ScienceNum scienceNum = GetBuildingPrice(key, num);

        //建造结果
        BuildResult buildResult = BuildResult.Lock;

        //是否存在下一个建筑的建造
        bool isHaveNext = false;

        //查看人口是否能
        if (!EnoughPopulation(scienceNum))
        {
            buildResult = BuildResult.NotEnough;
        }
        //查看是否已经解锁
        else if(GetIsUnlock(key))
        {
            //修改建造结果
            buildResult = BuildResult.Success;

            //是否为首次建造
            var builtNum = PlayerInfoManager.Instance.GetBuildingNum(key);
            isHaveNext = (builtNum == 0);
            //建造建筑
            PlayerInfoManager.Instance.AddBuildingNum(key, num);
        }
        else
        {
            buildResult = BuildResult.Lock;
        }

        //解锁下一个建筑
        if (isHaveNext)
        {
            //查看下一个建筑的Key
            string nextBuildingKey = GetNextBuilding(key);
            if (!string.IsNullOrEmpty(nextBuildingKey))
            {
                //解锁下一个建筑
                UnlockBuilding(nextBuildingKey);
            }
        }

        //刷新界面
        DispatchEvent();

        //如果回调函数不为空则进行下一步操作
        if (call!=null)
        {
            call(buildResult);
        }
    }

    /// <summary>
    /// 解锁建筑
    /// </summary>
    /// <param name="key"></param>
    public void UnlockBuilding(string key)
    {

        // Unlocking is idempotent: a key that is already present is only logged.
        if (GetIsUnlock(key))
        {
            Debug.LogError(key+"已经解锁了");
            return;
        }

            //添加BuildingInfo
            BuildingInfo buildingInfo = new BuildingInfo(key, 0);
            // A new building starts with half of MaxCanBuildNum, truncated: 7 gives (int)3.5 = 3.
            buildingInfo.CanBuildNum = (int)(Instance.MaxCanBuildNum*0.5f);
            PlayerInfoManager.Instance.PlayerInfo.BuildingInfos.Add(buildingInfo);
        
        Debug.Log(key + "解锁成功");
    }

    public void DispatchEvent()
    {
        // Listeners of BuildInfoChangeEvent are notified; the event carries no data.
        GlobalEvent.DispatchTypeEvent(new BuildInfoChangeEvent());
    }


    /// <summary>
    /// 查看人口是否足够
    /// </summary>
    /// <param name="scienceNum"></param>
    /// <returns></returns>
    public  bool EnoughPopulation(ScienceNum scienceNum)
    {
        return true;
    }

    /// <summary>
    /// 获得建筑价格的字符串
    /// </summary>
    /// <param name="key"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public string GetBuildingPriceString(string key, int num)
    {
        // Formatted through ScienceNum.GetString, so prices of five or more digits appear as a
        // mantissa and exponent.
        return GetBuildingPrice(key, num).GetString();
    }
    /// <summary>
    /// 获得建筑的价格
    /// </summary>
    /// <param name="key"></param>
    /// <param name="num"></param>
    /// <returns></returns>
    public ScienceNum GetBuildingPrice(string key, int num)
    {
        return new ScienceNum(0);
    }
    public ScienceNum GetMaxWorkerNum(string key)
    {
        //确保数量
        BuildDataGenerate dataGenerate = DataGenerateManager<BuildDataGenerate>.GetData(key);
        // Base m_MaxWorker scaled by the city's MaxWorkerAddition, e.g. 10 × 1.5 = 15;
        // ScienceNum.Multiply truncates any fraction.
        ScienceNum scienceNum = new ScienceNum(dataGenerate.m_MaxWorker);
        scienceNum.Multiply(CityManager.Instance.Info.MaxWorkerAddition);
        return scienceNum;
    }

    /// <summary>
    /// 获得是否解锁
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool GetIsUnlock(string key)
    {
        // A building counts as unlocked exactly when its key appears in the player's
        // BuildingInfos; found by linear search.
        List<BuildingInfo> buildingInfo = PlayerInfoManager.Instance.PlayerInfo.BuildingInfos;
        for (int i = 0; i < buildingInfo.Count; i++)
        {
            if(buildingInfo[i].Key == key)
            {
                return true;
            }
        }
        return false;
    }

    public string GetNextBuilding(string key)
    {
        // Returns the key of the entry that follows key in the table, or null when key is the last
        // entry or absent.
        for (int i = 0; i < buildDataGenerates.Count; i++)
        {
            if(buildDataGenerates[i].m_key == key && i!= buildDataGenerates.Count-1)
            {
                return buildDataGenerates[i + 1].m_key;
            }
        }
        return null;
    }

    /// <summary>
    /// 获得当前等级下的建造时间
    /// </summary>
    /// <param name="buildingInfo"></param>
    public int GetBuildingTime(BuildingInfo buildingInfo,float efficiency,ScienceNum worker)
    {

            // Remaining work is Cost − WorkedTime, divided by the workers (ScienceNum.Division,
            // about three significant digits) and by the efficiency; adding 0.99 before truncating
            // rounds fractional results up. Example: Cost 12, WorkedTime 6, 2 workers, efficiency
            // 1.5 gives 6/2/1.5 = 2.0, then 2.99 truncates to 2, and CostTime is added; 2.1 would
            // become 3.
            ScienceNum tempCost = new ScienceNum(buildingInfo.Cost);
            tempCost.Subtract(buildingInfo.WorkedTime);
            int time = (int)((tempCost.Division(worker)/ efficiency) + 0.99f);

        return time+buildingInfo.CostTime;
    }

}
