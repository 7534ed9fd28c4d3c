/*
 * Holds the saved city state (CitysInfo, loaded and saved through RecordManager) and the pool of
 * city entries not yet given to an engine. Init must run after EngineManager.Init, because
 * InitLockCity reads its EngineInfos list to drop the cities engines already hold. Engines take
 * cities with GetOneLockCityKey followed by RemoveLockeCity and give them back with AddLockCity.
 * Those two keep the per-region counters in Info in step: one up per city taken and one down per
 * city returned.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityManager
{
    static CityManager instance;

    CitysInfo info;

    List<CityDataGenerate> lockCityDatas;

    public static CityManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CityManager();
            }
            return instance;
        }

        set
        {
            instance = value;
        }
    }

    /// <summary>
    /// Never returns null: an empty CitysInfo is created on first read if none was loaded or
    /// assigned.
    /// </summary>
    public CitysInfo Info
    {
        get
        {
            if (info == null)
            {
                info = new CitysInfo();
            }
            return info;
        }

        set
        {
            info = value;
        }
    }

    public List<CityDataGenerate> LockCityDatas
    {
        get
        {
            return lockCityDatas;
        }

        set
        {
            lockCityDatas = value;
        }
    }

    public void Init()
    {
        Info = RecordManager.GetTRecord<CitysInfo>("CitysInfo", "CitysInfo");
        InitLockCity();
    }

    public void WriteData()
    {
        RecordManager.SaveRecord<CitysInfo>("CitysInfo", "CitysInfo", Info);
    }

    /// <summary>
    /// 初始化锁定的城市
    /// </summary>
    void InitLockCity()
    {

        //获得所有的城市信息并记录
        LockCityDatas = DataGenerateManager<CityDataGenerate>.GetAllDataList();

        //清理重复的城市
        List<EngineInfo> engines = EngineManager.Instance.EngineInfos;
        // Keys of the cities already assigned to engines.
        List<string> cities = new List<string>();
        for (int i = 0; i < engines.Count; i++)
        {
            cities.Add(engines[i].CityInfo.Key);
        }

        // i-- revisits the index after RemoveAt shifts the next entry into it, so adjacent matches
        // are all removed. The region counters are not touched here; they come from the saved
        // CitysInfo.
        for (int i = 0; i < LockCityDatas.Count; i++)
        {
            if (cities.Contains(LockCityDatas[i].m_key))
            {
                LockCityDatas.RemoveAt(i);
                i--;
            }
        }
    }

    public string GetOneLockCityKey()
    {

        //查看是否有解锁的城市
        if (LockCityDatas.Count>0)
        {
            Debug.LogWarning("all" + LockCityDatas.Count);
            // Unity's integer Random.Range excludes the upper bound, so index is a valid position.
            // The city stays in the pool; callers remove it with RemoveLockeCity.
            int index = Random.Range(0, LockCityDatas.Count);
             Debug.LogWarning(index);
            return LockCityDatas[index].m_key;
        }
        return null;
    }

    /// <summary>
    /// Display name for each region; null for any other CityType value.
    /// </summary>
    public static string GetCityTypeName(CityType cityType)
    {
        switch (cityType)
        {
            case CityType.Europe:
                return "欧洲联盟";
            case CityType.Africa:
                return "非洲合作组织";
            case CityType.America:
                return "美洲合众体";
            case CityType.Asian:
                return "亚洲同盟";
            case CityType.Oceania:
                return "澳洲联合组织";
        }
        return null;
    }

    /// <summary>
    /// Reads the per-region counter from Info; 0 for any other value.
    /// </summary>
    public int GetCityNum(CityType cityType)
    {
        switch (cityType)
        {
            case CityType.Europe:
                return Info.EuropeNum;
            case CityType.Africa:
                return Info.AfricaNum;
            case CityType.America:
                return Info.AmericaNum;
            case CityType.Asian:
                return Info.AsianNum;
            case CityType.Oceania:
                return Info.OceaniaNum;
        }
        return 0;
    }

    /// <summary>
    /// Returns a city to the pool and decrements its region's counter, the inverse of
    /// RemoveLockeCity.
    /// </summary>
    public void AddLockCity(string key)
    {
        CityDataGenerate dataGenerate = DataGenerateManager<CityDataGenerate>.GetData(key);
        LockCityDatas.Add(dataGenerate);

        switch (dataGenerate.m_CityType)
        {
            case CityType.Africa:
                Info.AfricaNum--; break;
            case CityType.America:
                Info.AmericaNum--; break;
            case CityType.Asian:
                Info.AsianNum--; break;
            case CityType.Europe:
                Info.EuropeNum--; break;
            case CityType.Oceania:
                Info.OceaniaNum--; break;
        }

    }

    /// <summary>
    /// 解锁城市
    /// </summary>
    /// <param name="key"></param>
    public void RemoveLockeCity(string key)
    {
        // Removes only the first entry with the key and increments its region's counter; an
        // unknown key changes nothing.
        for (int i = 0; i < LockCityDatas.Count; i++)
        {
            if(LockCityDatas[i].m_key==key)
            {
                switch (LockCityDatas[i].m_CityType)
                {
                    case CityType.Africa:
                        Info.AfricaNum++; break;
                    case CityType.America:
                        Info.AmericaNum++; break;
                    case CityType.Asian:
                        Info.AsianNum++; break;
                    case CityType.Europe:
                        Info.EuropeNum++; break;
                    case CityType.Oceania:
                        Info.OceaniaNum++; break;
                }
                LockCityDatas.RemoveAt(i);
                return;
            }
        }
    }
}
