/*
 * Supplies wall-clock time as Unix seconds and converts it to in-game time, where each real hour
 * since startGameTime is one year of the game calendar. Init should run after PlayerInfo is
 * loaded, since a zero startGameTime marks a first game and is then set to now.
 */
using System;
using UnityEngine;

public class TimeManager
{
    //以秒为单位 开始游戏的一秒为只1年1月
    private static TimeManager instance;
    public const float c_capacityGrowUpTimer = 1f;//地球人口触发时间
    public bool isFirstGame;

    public static TimeManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new TimeManager();
            }
            return instance;
        }
    }

    public void Init()
    {
        isFirstGame = 0 == GetStartGameTime();

        if (GetStartGameTime() == 0)
        {
            PlayerInfoManager.Instance.PlayerInfo.startGameTime = GetNowTime();
            Debug.LogWarning("游戏开始时间" + GetStartGameTime());
        }
    }

    //返回1970 1 1 0:0:0 起的秒数
    public int GetNowTime()
    {
        // Whole UTC seconds since the Unix epoch, truncated to int.
        return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
    }


    //获取游戏开始的时间
    public int GetStartGameTime()
    {
        return PlayerInfoManager.Instance.PlayerInfo.startGameTime;
    }

    public void SaveOffLineTimeToPlayerInfo()
    {
        PlayerInfoManager.Instance.PlayerInfo.offLineTime = GetNowTime();
        // closeBuildingWindowTime is raised to the offline time when earlier, never lowered here.
        if (PlayerInfoManager.Instance.PlayerInfo.closeBuildingWindowTime < PlayerInfoManager.Instance.PlayerInfo.offLineTime)
        {
            PlayerInfoManager.Instance.PlayerInfo.closeBuildingWindowTime = PlayerInfoManager.Instance.PlayerInfo.offLineTime;
        }
    }

    public string GetTimeHMS(float time)
    {
        time = Mathf.Max(time, 0);
        float _hour = Mathf.FloorToInt(time / 3600);
        float _minute = Mathf.FloorToInt(time / 60 - _hour * 60);
        // For example, 3725 seconds gives 1 hour, 2 minutes and 5 seconds, shown as "01:02:05";
        // under an hour only minutes and seconds are shown, and negatives show as 00:00.
        float _second = Mathf.FloorToInt(time - _minute * 60 - _hour * 60 * 60);
        if (_hour > 0)
        {
            return _hour.ToString("00") + ":" + _minute.ToString("00") + ":" + _second.ToString("00");
        }
        return _minute.ToString("00") + ":" + _second.ToString("00");
    }

    public float GetNowMTime()
    {
        return ToMTime(GetNowTime());
    }

    public float ToMTime(int second)
    {
        int _old = GetStartGameTime();

        // Hours since start plus one, so the first hour is year 1; 5400 seconds after start gives
        // 2.5.
        return ((second - _old) / 3600f) + 1;
    }

    /// <summary>
    /// 获取玩家所处的时间 X年X月 型
    /// </summary>
    public string GetMTimeString(int second)
    {
        float l_mTime = ToMTime(second);
        // The fraction of the year picks the month: 2.5 gives year 2 and month 0.5 × 12 + 1 = 7,
        // so each month lasts five real minutes.
        return "流浪" + ((int)l_mTime) + "年" + (((int)((l_mTime - (int)l_mTime) * 12)) + 1) + "月";
    }
}
