/*
 * Saves through a focus loss and starts again in the same save folder, then checks what the new
 * run loads, including capacity earned while away.
 */
using Xunit;

/// <summary>
/// Jobs 2 and 10: the save and the time away.
/// </summary>
public class SaveTests : GameTest
{
    public SaveTests()
    {
        Start();
    }

    static int Capacity => int.Parse(PlayerInfoManager.Instance.PlayerInfo.capacity.GetString());

    [Fact]
    public void FocusLossSavesAndANewStartLoadsItAll()
    {
        Run("wait 3", "click MainWindow/Btn_Engine", "click MainWindow/Btn_Memory", "click MainWindow/Btn_Setting",
            "set SettingWindow/Slider_Sound 0.3 OnSoundChange", "click SettingWindow/Btn_OK", "wait 1");
        int capacity = Capacity;
        string city = EngineManager.Instance.EngineInfos[0].CityInfo.Key;
        Run("focus off");

        Start();
        // The upper bound of 4 allows for capacity growing while the new run starts.
        Assert.InRange(Capacity, capacity, capacity + 4);
        Assert.Equal("1", PlayerInfoManager.Instance.PlayerInfo.BuildingInfos[0].Key);
        Assert.Equal(city, EngineManager.Instance.GetEngineInfoByKey("1").CityInfo.Key);
        Assert.Equal(3, EngineManager.Instance.EngineInfos[0].CityRewards.Count);
        Assert.Equal(1, CityManager.Instance.GetCityNum(EngineManager.Instance.EngineInfos[0].CityInfo.CityType));
        Assert.Single(MemoriesManager.Instance.Info.MemoryInfos);
        Assert.Equal(0.3f, SettingManager.Instance.SettingInfo.soundValue);
        Assert.Equal(0.3f, AudioPlayManager.TotleVolume);
    }

    [Fact]
    public void AnHourAwayGrowsCapacityAndStaminaWithAReport()
    {
        Run("focus off");
        // Moves the saved offline time an hour back and writes it before starting, so the new run
        // counts 3600 seconds away.
        var player = RecordManager.GetTRecord<PlayerInfo>("PlayerInfo", "PlayerInfo");
        player.offLineTime = TimeManager.Instance.GetNowTime() - 3600;
        RecordManager.SaveRecord("PlayerInfo", "PlayerInfo", player);

        Start();
        // 3600 seconds give 7200 capacity, the 2 per second shown on the bar; the report text only
        // needs to start with 720.
        Assert.InRange(Capacity, 7200, 7204);
        Assert.InRange(PhyManager.Instance.GetPhy(), 10.9f, 11f);
        Run("wait 1");
        Assert.Contains("Text: \"增加产能：\\n720", Run("show ReportWindow"));
    }
}
