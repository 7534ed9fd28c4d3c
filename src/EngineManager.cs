/*
 * Manages the player's star engines, each tied to one city from CityManager's pool. EngineInfos is
 * the same list object as PlayerInfo.engineInfos, so additions here land in player data; Init must
 * run first, since EngineInfos is null until then. Unlocking an engine takes a random free city,
 * and raising an engine to level 1 unlocks the engine whose numeric key is one higher. Each change
 * ends with an EngineInfoChangeEvent carrying the engine's key.
 */
using System.Collections.Generic;

public class EngineManager
{
    static EngineManager instance;

    List<EngineInfo> engineInfos;
    public static EngineManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EngineManager();
            }
            return instance;
        }

        set
        {
            instance = value;
        }
    }

    public List<EngineInfo> EngineInfos
    {
        get
        {
            return engineInfos;
        }

        set
        {
            engineInfos = value;
        }
    }

    public void Init()
    {
        //获得数据
        if (PlayerInfoManager.Instance.PlayerInfo.engineInfos == null)
        {
            PlayerInfoManager.Instance.PlayerInfo.engineInfos = new List<EngineInfo>();
        }
        EngineInfos = PlayerInfoManager.Instance.PlayerInfo.engineInfos;
    }

    /// <summary>
    /// 解锁发动机
    /// </summary>
    /// <param name="key"></param>
    public void UnlockEngine(string key)
    {

        //判断是否存在
        var data = DataGenerateManager<StarEngineDataGenerate>.GetAllData();
        // Keys absent from the engine table are ignored silently.
        if (!data.ContainsKey(key))
        {
            //没有找到该值 不存在该发动机
            return;
        }

        //获得一个锁定的城市
        string cityKey = CityManager.Instance.GetOneLockCityKey();
        UnityEngine.Debug.LogWarning("解锁发动机" + key +"--------"+ cityKey);
        // With no free city the engine is not created and no event fires.
        if (!string.IsNullOrEmpty(cityKey))
        {
            //锁定城市
            CityManager.Instance.RemoveLockeCity(cityKey);

            EngineInfo engineInfo = new EngineInfo(key, 0, cityKey);
            EngineInfos.Add(engineInfo);
            engineInfo.IsRefresh = true;


            //通知更改
            DispatchEvent(key);
        }
    }

    /// <summary>
    /// 更换发动机
    /// </summary>
    /// <param name="engineInfo"></param>
    public void ReSelectEngine(EngineInfo engineInfo)
    {
        //解锁原来的城市
        CityManager.Instance.AddLockCity(engineInfo.CityInfo.Key);
        
        //锁定新的城市
        string cityKey = CityManager.Instance.GetOneLockCityKey();
        // Returning the old city first leaves the pool non-empty, so a key is drawn here, possibly
        // the same city. The engine then gets a fresh set of three rewards.
        CityManager.Instance.RemoveLockeCity(cityKey);

        //重新赋值
        engineInfo.CityInfo = new CityInfo(cityKey);
        engineInfo.CityRewards = CityRewardManager.Instance.GetRewards(3);
        engineInfo.IsRefresh = false;
        //通知更改
        DispatchEvent(engineInfo.key);
    }
    /// <summary>
    /// 升级发动机
    /// </summary>
    /// <param name="key"></param>
    public void LevelUpEngine(string key)
    {
        //升级
        EngineInfo engineInfo = GetEngineInfoByKey(key);
        // key must belong to an unlocked engine, because the lookup result is used without a null
        // check.
        engineInfo.Level++;
        engineInfo.IsRefresh = true;

        UnityEngine.Debug.LogWarning("升级发动机" + key + "lv" + engineInfo.Level);

        //如果等于1级则解锁下一个发动机
        if (engineInfo.Level==1)
        {
            // Keys are numeric strings: reaching level 1 on "3" unlocks "4". int.Parse throws on
            // any other key, and UnlockEngine ignores a next key that is missing from the table.
            var nextKey = int.Parse(key) + 1;
            UnlockEngine(nextKey.ToString());
        }

        //通知更改
        DispatchEvent(key);
    }

    public EngineInfo GetEngineInfoByKey(string key)
    {
        // Linear search by Key; null when the engine is not unlocked.
        for (int i = 0; i < EngineInfos.Count; i++)
        {
            if(EngineInfos[i].Key == key)
            {
                return EngineInfos[i];
            }
        }
        return null;
    }

    public void DispatchEvent(string key)
    {
        //通知更改
        GlobalEvent.DispatchTypeEvent(new EngineInfoChangeEvent() { key = key });
    }
}
