/*
 * Tracks a stamina value kept in PlayerInfo.phy, regenerating it per frame up to c_maxPhy and
 * letting callers spend or grant it.
 */
using UnityEngine;

public class PhyManager
{
    public const float c_maxPhy = 30;
    //恢复速度 /s
    public const float c_phyAddSpeed = 0.00166f;
    public const float c_phyCost = 5f;

    private static PhyManager instance;
    
    public static PhyManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PhyManager();
            }
            return instance;
        }
        set { instance = value; }
    }

    public void Update()
    {
        if (PlayerInfoManager.Instance.PlayerInfo.phy < c_maxPhy)
        {
            // Regenerates only while below the cap; at 0.00166 per second, refilling from 0 to 30
            // takes about 18,000 seconds.
            PlayerInfoManager.Instance.PlayerInfo.phy += c_phyAddSpeed * Time.deltaTime;
        }
    }

    public bool PhyEnough()
    {
        // Strictly greater, so exactly 5 is not enough.
        return PlayerInfoManager.Instance.PlayerInfo.phy > c_phyCost;
    }

    public float GetPhy()
    {
        return PlayerInfoManager.Instance.PlayerInfo.phy;
    }

    public void ChangePhy(float value, bool canGreater  = false)
    {
        PlayerInfoManager.Instance.PlayerInfo.phy += value;
        // canGreater lets a grant pass the cap; the value is not floored, so spending without
        // checking PhyEnough can take it below zero.
        if (!canGreater)
        {
            if (PlayerInfoManager.Instance.PlayerInfo.phy > c_maxPhy)
            {
                PlayerInfoManager.Instance.PlayerInfo.phy = c_maxPhy;
            }
        }
    }
}
