/*
 * Player state: ScienceNum amounts and rates with their starting values, phy, the management key
 * and progress, three debris lists, buildings, engines, time stamps and reports.
 */
using System.Collections.Generic;

public class PlayerInfo
{
    public ScienceNum capacity = new ScienceNum(0);
    public ScienceNum worker = new ScienceNum(0);

    public ScienceNum capacityAddSpeed = new ScienceNum(2);

    public ScienceNum clickAddSpeed = new ScienceNum(5);
    public ScienceNum capacityStorage = new ScienceNum(0);
    /// <summary>
    /// Storage starts at 0 with a maximum of 5.
    /// </summary>
    public ScienceNum maxCapacityStorage = new ScienceNum(5);
    public float phy = 5;

    public string managementKey = "0";

    public List<DebrisInfo> showDebris = new List<DebrisInfo>();
    public List<DebrisInfo> bankDebris = new List<DebrisInfo>();

    public List<DebrisInfo> myDebrisInfo = new List<DebrisInfo>();

    public List<BuildingInfo> buildingInfos;
    public List<EngineInfo> engineInfos;
    public int managementExp;
    public float managementRefTimer;
    public float managementRefNum;
    public float selfRefNum;

    public int startGameTime;

    public int offLineTime;

    public int closeBuildingWindowTime;

    public List<BuildingInfo> BuildingInfos
    {
        get
        {
            // Only the building list is created lazily; engineInfos, buildReportInfos and
            // capacityReportInfo stay null until they are assigned.
            if (buildingInfos == null)
            {
                buildingInfos = new List<BuildingInfo>();
            }

            return buildingInfos;
        }
        set { buildingInfos = value; }
    }

    

    public List<BuildReportInfo> buildReportInfos;

    public CapacityReportInfo capacityReportInfo;
}
