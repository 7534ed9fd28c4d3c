/*
 * Keeps the pending build reports and the single population report in memory for the UI. It loads
 * them from PlayerInfo at Init and pushes them back into PlayerInfo on quit, so PlayerInfoManager
 * saves them. Build reports are merged by building key, and a new population report replaces the
 * old one.
 */
using System.Collections.Generic;
using UnityEngine;

public class ReportManager
{
    //报告管理 跟着人口走

    private static ReportManager instance;

    public static ReportManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ReportManager();
            }
            return instance;
        }
        set { instance = value; }
    }

    private const float c_updateStep = 1f;
    private List<BuildReportInfo> buildReportInfos = new List<BuildReportInfo>(); //建造报告信息
    private CapacityReportInfo capacityReportInfo;    //人口报告信息
    private float updateTimer = c_updateStep;

    public void Init()
    {
        ReadData();
        ApplicationManager.s_OnApplicationUpdate += Update;
        ApplicationManager.s_OnApplicationQuit += WriteData;
    }

    private bool HaveNewReport()
    {
        if (buildReportInfos != null && buildReportInfos.Count > 0)
        {
            return true;
        }
        if (capacityReportInfo != null)
        {
            return true;
        }
        return false;
    }

    private void Update()
    {
        if (updateTimer > 0)
        {
            updateTimer -= Time.deltaTime;
        }
        else
        {
            updateTimer = c_updateStep;
        }
    }

    #region 建造报告相关
    
    //获取建造报告
    public List<BuildReportInfo> GetAllBuildingReports()
    {
      
        return buildReportInfos;
    }

    //获取建造报告
    public BuildReportInfo GetBuildReport(int index)
    {
        // An index at or past the end gives null instead of throwing.
        if (index < buildReportInfos.Count)
        {
            return buildReportInfos[index];
        }
        return null;
    }

    //删掉建造报告
    public void RemoveBuildReport(int index)
    {
        if (index < buildReportInfos.Count)
        {
            buildReportInfos.RemoveAt(index);
        }
    }

    //清空建造报告
    public void ClearBuildReport()
    {
        buildReportInfos.Clear();
    }

    public void AddBuildingReport(BuildReportInfo buildReportInfo)
    {
        bool _isFind = false;
        for (int i = 0; i < buildReportInfos.Count; i++)
        {
            // A report for a building already listed is merged: counts add, end time, report time
            // and workers take the newer values, and the first report's start time stays. For
            // example, counts of 3 and then 2 give 5.
            if (buildReportInfo.Key == buildReportInfos[i].Key)
            {
                buildReportInfos[i].Num += buildReportInfo.Num;
                buildReportInfos[i].EndTime = buildReportInfo.EndTime;
                buildReportInfos[i].ReportTime = buildReportInfo.ReportTime;
                buildReportInfos[i].Worker = new ScienceNum(buildReportInfo.Worker);
                _isFind = true;
                break;
            }
        }
        if (!_isFind)
        {
            // A new key stores the passed object itself, so later merges change the caller's
            // instance too.
            buildReportInfos.Add(buildReportInfo);
        }
    }
    
    #endregion

    #region 人口报告相关


    /// <summary>
    /// 获取人口
    /// </summary>
    public CapacityReportInfo GetCapacityReport()
    {
        return capacityReportInfo;
    }

    /// <summary>
    /// 清空报告 人为点击后执行该方法
    /// </summary>
    public void ClearCapacityReport()
    {
        capacityReportInfo = null;
    }


    //设置人口报告
    public void AddCapacityReportInfo(CapacityReportInfo l_populationReportInfo)
    {
        // Replaces any unread population report rather than adding to it.
        capacityReportInfo = l_populationReportInfo;
    }
    #endregion


    /// <summary>
    /// 保存数据
    /// </summary>
    private void WriteData()
    {
        Debug.LogWarning("写入存储");
        PlayerInfoManager.Instance.ChangeBuildReport(buildReportInfos);
        PlayerInfoManager.Instance.ChangeCapacityReport(capacityReportInfo);
    }

    private void ReadData()
    {
        Debug.LogWarning("读取存储");
        // The list is shared by reference with PlayerInfo, so edits here show in PlayerInfo even
        // before WriteData runs; a missing list is replaced with an empty one.
        buildReportInfos = PlayerInfoManager.Instance.PlayerInfo.buildReportInfos;
        if (buildReportInfos == null)
        {
            buildReportInfos = new List<BuildReportInfo>();
        }
        capacityReportInfo = PlayerInfoManager.Instance.PlayerInfo.capacityReportInfo;
    }

    public bool HaveNew()
    {
        // Either a population report or any build report counts as something new.
        if (GetCapacityReport() != null)
        {
            return true;
        }

        if (GetAllBuildingReports().Count > 0)
        {
            return true;
        }

        return false;
    }
}
