/*
 * An engine entry with its key, level, refresh flag, an attached city and a list of city rewards.
 * When StarEngineData is not given, it is loaded through Data on the first read. The data-only
 * constructor sets level to -1 and leaves the city and rewards null. The three-argument
 * constructor loads the engine row, builds the CityInfo from cityKey and asks CityRewardManager
 * for 3 rewards.
 */
using System.Collections.Generic;

public class EngineInfo
{
    public string key;
    public int level;
    /// <summary>
    /// New entries start marked for refresh.
    /// </summary>
    public bool isRefresh = true;

    private StarEngineDataGenerate data;

    public CityInfo cityInfo;
    public List<CityReward> cityRewards;

    public EngineInfo()
    {
    }

    public EngineInfo(StarEngineDataGenerate l_data)
    {
        key = l_data.m_key;
        level = -1;
        Data = l_data;
    }

    public EngineInfo(string l_key, int l_level,string cityKey)
    {
        key = l_key;
        level = l_level;
        Data = DataGenerateManager<StarEngineDataGenerate>.GetData(key);
        CityInfo=new CityInfo(cityKey);
        cityRewards = CityRewardManager.Instance.GetRewards(3);
    }

    #region 属性

    public string Key
    {
        get { return key; }
        set { key = value; }
    }
    
    public int Level
    {
        get { return level; }
        set { level = value; }
    }

    public StarEngineDataGenerate Data
    {
        get
        {
            if (data == null)
            {
                data = DataGenerateManager<StarEngineDataGenerate>.GetData(key);
            }

            return data;
        }
        set { data = value; }
    }

    public CityInfo CityInfo
    {
        get { return cityInfo; }
        set { cityInfo = value; }
    }
    
    public bool IsRefresh
    {
        get { return isRefresh; }
        set { isRefresh = value; }
    }
    
    public List<CityReward> CityRewards
    {
        get { return cityRewards; }
        set { cityRewards = value; }
    }
    #endregion

}
