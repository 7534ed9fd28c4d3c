/*
 * Draws city rewards by weight from the CityRewardDataGenerate table and applies a chosen reward
 * to player state. Engines get their reward lists from GetRewards. DispenseRewardUI later picks
 * one shown item at random, applies its reward through DispenseReward and marks the item selected.
 * Both the table and its weight total are cached lazily on first use.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityRewardManager
{

    static CityRewardManager instance;

    List<CityRewardDataGenerate> datas;

    int weightSum;
    public static CityRewardManager Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new CityRewardManager();
            }
            return instance;
        }

        set
        {
            instance = value;
        }
    }

    public List<CityRewardDataGenerate> Datas
    {
        get
        {
            if(datas==null)
            {
                datas = DataGenerateManager<CityRewardDataGenerate>.GetAllDataList();
            }
            return datas;
        }

        set
        {
            datas = value;
        }
    }

    public int WeightSum
    {
        get
        {
            // A total of 0 is treated as not yet computed, so an all-zero table is summed again on
            // every read.
            if(weightSum==0)
            {
                for (int i = 0; i < Datas.Count; i++)
                {
                    weightSum += Datas[i].m_Weight;
                }
            }

            return weightSum;
        }

        set
        {
            weightSum = value;
        }
    }

    public List<CityReward> GetRewards(int num)
    {
        List<CityReward> rewards = new List<CityReward>();
        for (int i = 0; i < num; i++)
        {
            //生成随机数
            int weightNum = Random.Range(0, WeightSum);

            int currentWeight = 0;
            for (int j = 0; j < Datas.Count; j++)
            {
                //查看是否满足权重区间
                currentWeight += Datas[j].m_Weight;
                if (currentWeight > weightNum)
                {
                    //添加数据
                    CityReward cityReward = new CityReward();
                    cityReward.data = Datas[j];
                    rewards.Add(cityReward);
                    break;
                }
            }

            Debug.LogWarning("奖励" + weightNum);
        }
        Debug.LogWarning("奖励数量" + rewards.Count);
        return rewards;
    }

    public float DispenseRewardUI(List<RewardItem> items)
    {
        // Returns 0 when there is nothing to choose; otherwise returns 1.5 after one item, picked
        // uniformly, has its reward applied and its OnSelect called.
        if (items==null||items.Count==0)
        {
            return 0;
        }

        //生成随机下标
        int index = Random.Range(0, items.Count);
        DispenseReward(items[index].cityReward);

        items[index].OnSelect();

        return 1.5f;
    }

    void DispenseReward(CityReward reward)
    {
        switch(reward.data.m_Type)
        {
            case CityRewardType.Capacity:
                {
                    // m_Value is a fraction, so 0.2 adds a fifth of the capacity.
                    PlayerInfoManager.Instance.ChangeWorkerAndCapacity(PlayerInfoManager.Instance.PlayerInfo.capacity * reward.data.m_Value); break;
                }
            case CityRewardType.CapacityAddSpeed:
                {
                    // m_Value is a relative increase: 0.1 multiplies the add speed by 1.1.
                    PlayerInfoManager.Instance.MulAddSpeed((1f + reward.data.m_Value)); break;
                }
            case CityRewardType.MemoryKey:
                {
                    // The value is truncated to a whole number of keys.
                    MemoriesManager.Instance.ChangeKeyNum((int)reward.data.m_Value); break;
                }
            case CityRewardType.Time:
                {
                    // Applies m_Value units of elapsed time at once, in this order: storage
                    // growth, then building progress with the saved offLineTime as start time,
                    // then storage moved into capacity.
                    int updateTime = (int)reward.data.m_Value;
                    PlayerInfoManager.Instance.CapacityStorageGrowUp( updateTime);
                    BuildingInfoManager.Instance.UpdateBuildPlan(updateTime, PlayerInfoManager.Instance.PlayerInfo.offLineTime);
                    PlayerInfoManager.Instance.StorageToCapacity(); break;
                }
        }
    }
}

/// <summary>
/// Wraps one drawn table entry; GetRewards creates one per successful draw.
/// </summary>
public class CityReward
{
    public CityRewardDataGenerate data;
}
