/*
 * Runs a progression layer that opens once the player owns enough buildings. It levels up by
 * experience, builds a pool of reward fragments from the newest buildings, deals a random subset
 * of them for display, and turns collected fragments into buildings, detectors, time skips and
 * experience. Its state lives in PlayerInfoManager.Instance.PlayerInfo: bankDebris is the pool,
 * showDebris the dealt set, myDebrisInfo the collected ones, and managementKey with managementExp
 * hold the level. managementInfo holds the current level's data loaded from that key. Settling
 * grants experience through ChangeExp, which may call LevelUp and reload managementInfo.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 大管家（建造物管理）
/// </summary>
public class ManagementManager
{
    //Singleton
    private static ManagementManager s_Instance;
    public static ManagementManager Instance
    {
        get
        {
            if (ManagementManager.s_Instance == null)
            {
                ManagementManager.s_Instance = new ManagementManager();
                // First access loads level data for the saved managementKey, so PlayerInfoManager
                // should already hold the player's save; otherwise its getter supplies a fresh
                // PlayerInfo.
                ManagementManager.s_Instance.RefreshManagementInfo(PlayerInfoManager.Instance.PlayerInfo.managementKey);
            }
            return ManagementManager.s_Instance;
        }
        set { ManagementManager.s_Instance = value; }
    }

    /// <summary>
    /// IsUnlock compares against this, and CreatNewDebris reads ten entries back from the end of
    /// BuildingInfos, so the pool needs at least this many buildings.
    /// </summary>
    private const int c_unlockBuildingNum = 10;
    //刷新碎片定时器
    public const float c_refreshTimer = 11f;
    //最大刷新数量
    public const int c_maxRefreshNum = 5;
    //最大碎片显示数量
    public const int c_maxDebris = 32;
    //最大碎片池数量
    public const int c_maxAllDebris = 660;
    //时间奖励基数
    public const int c_rewardBaseTime = 600;
    //经验奖励基数
    private const int c_rewardBaseExp = 1;

    //当前管理信息
    public ManagementInfo managementInfo;

    public void RefreshManagementInfo(string key)
    {
        managementInfo = new ManagementInfo(key);
    }

    //是不是解锁大管家
    public bool IsUnlock()
    {
        // Counts entries in BuildingInfos, not their Num values, so ten different building entries
        // unlock it whatever their amounts.
        if (PlayerInfoManager.Instance.PlayerInfo.BuildingInfos.Count >= c_unlockBuildingNum)
        {
            return true;
        }
        return false;
    }

    //获取品质颜色
    public static Color GetQualityColor(DebrisQuality debrisQuality)
    {
        // Qualities outside the five cases stay white.
        Color _retColor = Color.white;
        switch (debrisQuality)
        {
            case DebrisQuality.Bronze:
                _retColor = new Color(0.5660378f, 0.5660378f, 0.5660378f);
                break;
            case DebrisQuality.Silver:
                _retColor = new Color(44f / 255f, 138f / 255f, 127f / 255f);
                break;
            case DebrisQuality.Gold:
                _retColor = new Color(0.0039f, 0.741f, 0.9647f);
                break;
            case DebrisQuality.Diamond:
                _retColor = new Color(0.764151f, 0f, 0.4953806f);
                break;
            case DebrisQuality.Stars:
                _retColor = new Color(1f, 0.3526878f, 0f);
                break;
            default:
                break;
        }
        return _retColor;
    }

    //增加经验值
    public void ChangeExp(int value)
    {
        PlayerInfoManager.Instance.PlayerInfo.managementExp += value;
        // A level whose cost is zero, the top one, wipes exp to 0.
        if (managementInfo.data.m_Cost == 0)
        {
            PlayerInfoManager.Instance.PlayerInfo.managementExp = 0;
        }
        // Strict greater-than, so exp equal to the cost does not level up. LevelUp reloads
        // managementInfo, so each pass compares against the new level's cost. Example: exp 25,
        // cost 10 gives one level with 15 left; if the next cost is 20, the loop stops there. It
        // also stops on reaching a level whose cost is zero, the top one.
        while (managementInfo.data.m_Cost > 0 && PlayerInfoManager.Instance.PlayerInfo.managementExp > managementInfo.data.m_Cost)
        {
            //多余的exp留着
            PlayerInfoManager.Instance.PlayerInfo.managementExp -= managementInfo.data.m_Cost;
            // Each level gained plays the level-up sound and fires ChangeLevelEvent, while
            // ChangeEXPEvent below fires once after the loop.
            LevelUp();
        }
        //变化事件
        ChangeEXPEvent.Dispatch();
    }

    //等级提升
    private void LevelUp()
    {
        // managementKey is stored as a string but must parse as an integer; the level advances by
        // parsing, adding one and writing back, e.g. "3" becomes "4", and managementInfo is then
        // reloaded from the new key.
        PlayerInfoManager.Instance.PlayerInfo.managementKey = (int.Parse(PlayerInfoManager.Instance.PlayerInfo.managementKey) + 1).ToString();
        RefreshManagementInfo(PlayerInfoManager.Instance.PlayerInfo.managementKey);
        AudioAvoidManager.PlaySFX("SFX_LvUp", 1);
        Debug.LogWarning("============" + PlayerInfoManager.Instance.PlayerInfo.managementKey);

        //等级变化事件
        ChangeLevelEvent.Dispatch();
    }

    //生成新碎片池
    private void CreatNewDebris()
    {
        //获取所有建筑
        List<BuildingInfo> _debrisBuildingInfos = PlayerInfoManager.Instance.PlayerInfo.BuildingInfos;
        // Index of the newest building. The newest goes to Diamond, the next two to Gold, the next
        // three to Silver and the next four to Bronze, so this needs at least ten entries in
        // BuildingInfos.
        int _buildCount = _debrisBuildingInfos.Count - 1;
        List<BuildingInfo> _diamondBuildings = new List<BuildingInfo>();
        _diamondBuildings.Add(_debrisBuildingInfos[_buildCount]);

        List<BuildingInfo> _goldBuildings = new List<BuildingInfo>();
        _goldBuildings.Add(_debrisBuildingInfos[_buildCount - 1]);
        _goldBuildings.Add(_debrisBuildingInfos[_buildCount - 2]);

        List<BuildingInfo> _silverBuildings = new List<BuildingInfo>();
        _silverBuildings.Add(_debrisBuildingInfos[_buildCount - 3]);
        _silverBuildings.Add(_debrisBuildingInfos[_buildCount - 4]);
        _silverBuildings.Add(_debrisBuildingInfos[_buildCount - 5]);
     
        List<BuildingInfo> _bronzeBuildings = new List<BuildingInfo>();
        _bronzeBuildings.Add(_debrisBuildingInfos[_buildCount - 6]);
        _bronzeBuildings.Add(_debrisBuildingInfos[_buildCount - 7]);
        _bronzeBuildings.Add(_debrisBuildingInfos[_buildCount - 8]);
        _bronzeBuildings.Add(_debrisBuildingInfos[_buildCount - 9]);
        
        // The pool is rebuilt from scratch with exactly c_maxAllDebris (660) fragments, while
        // fragments already shown or collected stay in their own lists.
        PlayerInfoManager.Instance.PlayerInfo.bankDebris.Clear();
        for (int i = 0; i < c_maxAllDebris; i++)
        {
            // Random.Range with ints excludes the max, so _randomNum is 0..99. Thresholds step
            // down by each quality's share. Example: m_Stars 5 and m_Diamond 10 give Stars for
            // 95..99 and Diamond for 85..94.
            int _randomNum = Random.Range(0, 100);
            int _probable = 100 - managementInfo.data.m_Stars;
            DebrisInfo _debrisInfo = new DebrisInfo();
            if ( _randomNum >= _probable)
            {
                _debrisInfo.debrisQuality = DebrisQuality.Stars;
                // Stars fragments carry no building. A second roll of 51..99 (49 values) gives a
                // detector refresh keyed "Refresh", and 0..50 gives a time skip keyed by
                // c_rewardBaseTime.
                if (Random.Range(0,100) > 50)
                {
                    _debrisInfo.debrisType = DebrisType.Refresh;
                    _debrisInfo.key = "Refresh";
                }
                else
                {
                    _debrisInfo.debrisType = DebrisType.Time;
                    _debrisInfo.key = c_rewardBaseTime.ToString();
                }
                PlayerInfoManager.Instance.PlayerInfo.bankDebris.Add(_debrisInfo);
            }
            else
            {
                _debrisInfo.debrisType = DebrisType.Building;
                _probable -= managementInfo.data.m_Diamond;
                if (_randomNum >= _probable)
                {
                    _debrisInfo.debrisQuality = DebrisQuality.Diamond;
                    // Diamond always uses the single newest building.
                    _debrisInfo.key = _diamondBuildings[0].Key;
                    PlayerInfoManager.Instance.PlayerInfo.bankDebris.Add(_debrisInfo);
                }
                else
                {
                    _probable -= managementInfo.data.m_Gold;
                    if (_randomNum >= _probable)
                    {
                        _debrisInfo.debrisQuality = DebrisQuality.Gold;
                        // GetRandomOne picks uniformly among the tier's buildings.
                        _debrisInfo.key = GetRandomOne(_goldBuildings);
                        PlayerInfoManager.Instance.PlayerInfo.bankDebris.Add(_debrisInfo);
                    }
                    else
                    {
                        _probable -= managementInfo.data.m_Silver;
                        if (_randomNum >= _probable)
                        {
                            _debrisInfo.debrisQuality = DebrisQuality.Silver;
                            _debrisInfo.key = GetRandomOne(_silverBuildings);
                            PlayerInfoManager.Instance.PlayerInfo.bankDebris.Add(_debrisInfo);
                        }
                        else
                        {
                            // Any roll below every threshold falls through to Bronze, including
                            // when the shares sum to less than 100; e.g. Stars 5, Diamond 10, Gold
                            // 15 and Silver 20 leave 0..49 as Bronze.
                            _debrisInfo.debrisQuality = DebrisQuality.Bronze;
                            _debrisInfo.key = GetRandomOne(_bronzeBuildings);
                            PlayerInfoManager.Instance.PlayerInfo.bankDebris.Add(_debrisInfo);
                        }
                    }
                }
            }
        }
    }

    //初始化新游戏
    public void InitNewGame()
    {
        // Cleared first so CreatShowDebris has nothing to hand back, leaving the freshly built
        // pool as the only source; the pool must exist before dealing, and settling runs last.
        PlayerInfoManager.Instance.PlayerInfo.showDebris.Clear();
        //bank
        CreatNewDebris();
        
        //show
        CreatShowDebris();

        //每解锁刷新机制 都会自动刷新一次 然后结算探测器
        SettleMyDebris();

        //玩家自带资源
        PlayerInfoManager.Instance.PlayerInfo.selfRefNum = 2;
        //管理带有资源
        PlayerInfoManager.Instance.PlayerInfo.managementRefNum = c_maxRefreshNum;
    }

    //结算碎片收集结果
    public void SettleMyDebris()
    {
        // Copies myDebrisInfo first because SettleOneDebris removes each settled fragment from it;
        // looping over the live list would skip entries as indices shift.
        List<DebrisInfo> _debrisInfos = new List<DebrisInfo>();
        for (int i = 0; i < PlayerInfoManager.Instance.PlayerInfo.myDebrisInfo.Count; i++)
        {
            _debrisInfos.Add( PlayerInfoManager.Instance.PlayerInfo.myDebrisInfo[i]);
        }

        for (int i = 0; i < _debrisInfos.Count; i++)
        {
            SettleOneDebris(_debrisInfos[i]);
        }
    }

    //结算碎片
    public string SettleOneDebris(DebrisInfo debrisInfo)
    {
        // Null-like fragments return null and change nothing; any other fragment returns a text
        // summary of what it granted.
        if (DebrisInfo.IsNullDebris(debrisInfo))
        {
            return null;
        }
        string _retString = "";
        int _num = 0;
        //等级为0时放回碎片池
        if (debrisInfo.level == 0)
        {
            // A level-zero fragment goes back to the pool but still runs the switch and removal
            // below with _num left at 0, so the experience it grants is 0.
            PlayerInfoManager.Instance.PlayerInfo.bankDebris.Add(debrisInfo);
        }
        else
        {
            //数量为等级的平方乘2
            _num = (int)System.Math.Pow(debrisInfo.level, 2) * 2;
        }
        //根据类型添加
        switch (debrisInfo.debrisType)
        {
            case DebrisType.Building:
                BuildingInfoManager.Instance.CreatBuilding(debrisInfo.key, _num, null);
                // The display name comes from BuildDataGenerate data for the fragment key, so a
                // Building fragment's key must be a valid building key.
                _retString += DataGenerateManager<BuildDataGenerate>.GetData(debrisInfo.key).m_Name + " +" + _num;
                break;
            case DebrisType.Refresh:
                PlayerInfoManager.Instance.PlayerInfo.selfRefNum += _num;
                ChangeMyRefresheEvent.Dispatch();
                _retString += "探测器 +" + _num;
                break;
            case DebrisType.Time:
                // A time skip is c_rewardBaseTime seconds per unit: a level 3 fragment gives _num
                // 3² × 2 = 18 and 10800 seconds, shown as 03:00:00.
                PlayerInfoManager.Instance.GetSomeTimeReward(c_rewardBaseTime * _num);
                _retString += "快进时间 " + TimeManager.Instance.GetTimeHMS(c_rewardBaseTime * _num);
                break;
            default:
                break;
        }
   
        // Experience is the amount times the quality multiplier: a level 3 Gold fragment gives 18
        // × 4 = 72 experience, which may cause level-ups before the fragment is removed.
        int _exp = GetRewardEXP(debrisInfo.debrisQuality);
        _exp = _num * _exp;
        ChangeExp(_exp);
        _retString += "\n经验 +" + _exp;
        // Removed last, after rewards, so a level-zero fragment ends up in bankDebris and no
        // longer in myDebrisInfo.
        PlayerInfoManager.Instance.PlayerInfo.myDebrisInfo.Remove(debrisInfo);

        return _retString;
    }

    //创建要显示的碎片
    public void CreatShowDebris()
    {
        //清空 并返回bank
        for (int i = 0; i < PlayerInfoManager.Instance.PlayerInfo.showDebris.Count; i++)
        {
            // Shown fragments the player did not pick go back to the pool; picked ones (isChoose
            // true) are dropped from showDebris without returning to the pool.
            if (!DebrisInfo.IsNullDebris(PlayerInfoManager.Instance.PlayerInfo.showDebris[i]))
            {
                if (!PlayerInfoManager.Instance.PlayerInfo.showDebris[i].isChoose)
                {
                    PlayerInfoManager.Instance.PlayerInfo.bankDebris.Add(PlayerInfoManager.Instance.PlayerInfo.showDebris[i]);
                }
            }
        }
        PlayerInfoManager.Instance.PlayerInfo.showDebris.Clear();

        //生成新显示碎片
        PlayerInfoManager.Instance.PlayerInfo.managementRefTimer = c_refreshTimer;
        // Each deal restarts managementRefTimer at c_refreshTimer before drawing up to c_maxDebris
        // fragments.
        for (int i = 0; i < c_maxDebris; i++)
        {
            if (PlayerInfoManager.Instance.PlayerInfo.bankDebris.Count == 0)//没有碎片可以
            {
                break;
            }
            // Draws without replacement: each pick leaves the bank, so up to 32 distinct pool
            // entries are shown, or fewer if the bank runs out.
            int _index = Random.Range(0, PlayerInfoManager.Instance.PlayerInfo.bankDebris.Count);
            DebrisInfo _debrisInfo = PlayerInfoManager.Instance.PlayerInfo.bankDebris[_index];
            // Reset so a fragment picked in an earlier deal and later returned to the pool shows
            // as unpicked.
            _debrisInfo.isChoose = false;
            PlayerInfoManager.Instance.PlayerInfo.showDebris.Add(_debrisInfo);
            PlayerInfoManager.Instance.PlayerInfo.bankDebris.RemoveAt(_index);
        }
        //派发碎片变化事件 
        DebrisChangeEvent.Dispatch();
    }

    private string GetRandomOne(List<BuildingInfo> buildingInfos)
    {
        // Integer Random.Range excludes the max, so any index can be drawn; the tier lists built
        // in CreatNewDebris each hold at least one building.
        int index = Random.Range(0, buildingInfos.Count);
        return buildingInfos[index].Key;
    }

    //获取经验奖励
    private int GetRewardEXP(DebrisQuality debrisQuality)
    {

        // Bronze keeps the base of 1; Silver, Gold, Diamond and Stars give 2, 4, 9 and 16 times
        // the base.
        int _value = c_rewardBaseExp;
        switch (debrisQuality)
        {
            case DebrisQuality.Bronze:
                break;
            case DebrisQuality.Silver:
                _value = c_rewardBaseExp * 2;
                break;
            case DebrisQuality.Gold:
                _value = c_rewardBaseExp * 4;
                break;
            case DebrisQuality.Diamond:
                _value = c_rewardBaseExp * 9;
                break;
            case DebrisQuality.Stars:
                _value = c_rewardBaseExp * 16;
                break;
            default:
                break;
        }
        return _value;
    }
}
