/*
 * Drives the star engine, city and building screens through host commands and checks the models
 * behind them: the first engine's unlock, level-up and city reselect, the city tiles and
 * multipliers, and one build. Every test gets a fresh game because the constructor calls Start,
 * and the static helpers parse the player's capacity and workers again on each read.
 */
using System.Collections.Generic;
using Xunit;

/// <summary>
/// Jobs 11 to 14: star engines, their level-up, reselecting a city, and city effects.
/// </summary>
public class EngineTests : GameTest
{
    public EngineTests()
    {
        Start();
    }

    static EngineInfo FirstEngine => EngineManager.Instance.EngineInfos[0];

    /// <summary>
    /// int.Parse only works while GetString gives plain digits; ScienceNumTests show six-digit
    /// values come back as "1.23E5", which this would not parse.
    /// </summary>
    static int Capacity => int.Parse(PlayerInfoManager.Instance.PlayerInfo.capacity.GetString());

    static int Workers => int.Parse(PlayerInfoManager.Instance.PlayerInfo.worker.GetString());

    /// <summary>
    /// Sets workers and capacity to the same amount, then replaces the first engine's rewards with
    /// one built from data "2". This happens after the engine window is open and before the info
    /// window opens, so the info window shows that one reward.
    /// </summary>
    void OpenFirstEngine(int workers)
    {
        PlayerInfoManager.Instance.ChangeWorkerAndCapacity(new ScienceNum(workers));
        Run("click MainWindow/Btn_Engine", "wait 0.5");
        FirstEngine.CityRewards = new List<CityReward> { new CityReward { data = DataGenerateManager<CityRewardDataGenerate>.GetData("2") } };
        Run("click StarEngineWindow/EngineItem/Btn_Click", "wait 0.5");
    }

    [Fact]
    public void TheFirstEngineIsUnlockedWithACityAndThreeRewards()
    {
        Run("click MainWindow/Btn_Engine", "wait 0.5");
        // The 19 locked cities are the 20 tiles the city window lists, less the one city given to
        // the first engine.
        Assert.Single(EngineManager.Instance.EngineInfos);
        Assert.NotNull(FirstEngine.CityInfo);
        Assert.Equal(3, FirstEngine.CityRewards.Count);
        Assert.Equal(19, CityManager.Instance.LockCityDatas.Count);
        string window = Run("show StarEngineWindow");
        // Splitting on a marker gives one more piece than it has matches, hence the minus one: 10
        // engine items, 9 of them with the locked sprite. The trailing newline keeps the unlocked
        // sprite name from also matching the locked one.
        Assert.Equal(10, window.Split("    EngineItem").Length - 1);
        Assert.Contains("Btn_Click sprite=Icon_Engine_bg\n", window);
        Assert.Equal(9, window.Split("Icon_Engine_bg_locked").Length - 1);
    }

    [Fact]
    public void LevelUpPaysGrantsARewardRaisesTheLevelAndUnlocksTheNext()
    {
        OpenFirstEngine(1000);
        Run("click EngineInfoWindow/Btn_LevelUp", "wait 0.6");
        Assert.Contains("txt_content: \"您确定消耗 <color=#CE6730ff>500</color>产能吗？\"", Run("show DialogWindow"));
        // Read while the cost dialog is open, so growth during the waits counts. If capacity reads
        // 1000 here, the assert expects 500 + 500 / 5 = 600, using integer division.
        int left = Capacity - 500;
        Run("click DialogWindow/Btn_OK");
        Assert.Equal(left + left / 5, Capacity);
        Assert.Equal(Capacity, Workers);
        Assert.True(host.Find("EngineInfoWindow/RewardItem/Select").activeSelf);
        Run("click EngineInfoWindow/Btn_LevelUp", "wait 0.6");
        Assert.Contains("我们需要更多的产能", Run("show HintWindow"));
        Run("wait 2");
        Assert.Equal(1, FirstEngine.Level);
        Assert.Equal("2", EngineManager.Instance.EngineInfos[1].Key);
        Assert.Contains("Img_StarLeft sprite=icon_stars_big_left", Run("show EngineInfoWindow"));
        // IsAnim is in the dump right after the level-up and is gone three seconds later.
        Assert.Contains("IsAnim", Run("show EngineInfoWindow"));
        Run("wait 3");
        Assert.DoesNotContain("IsAnim", Run("show EngineInfoWindow"));
    }

    [Fact]
    public void LevelUpRefusals()
    {
        OpenFirstEngine(100);
        Run("click EngineInfoWindow/Btn_LevelUp", "wait 0.6");
        Assert.Contains("我们需要更多的产能", Run("show HintWindow"));

        // Setting the level directly on the model is enough to reach the top-level refusal.
        FirstEngine.Level = 3;
        Run("click EngineInfoWindow/Btn_LevelUp", "wait 0.6");
        Assert.Contains("已经达到最高等级，无法升级", Run("show HintWindow"));

        Run("click EngineInfoWindow/Btn_Close", "wait 0.5", "click StarEngineWindow/EngineItem#1/Btn_Click", "wait 0.5",
            "click EngineInfoWindow/Btn_LevelUp", "wait 0.6");
        Assert.Contains("请先升级前一编号发动机", Run("show HintWindow"));
        // The refused click on the second engine adds no engine.
        Assert.Single(EngineManager.Instance.EngineInfos);
    }

    [Fact]
    public void ReselectPaysDrawsANewCityAndIsSpentUntilTheNextLevel()
    {
        OpenFirstEngine(1000);
        var rewards = FirstEngine.CityRewards;
        Run("click EngineInfoWindow/Btn_Refresh", "wait 0.6");
        // A reselect costs 500 with no bonus, so capacity and workers both end at exactly what was
        // left.
        int left = Capacity - 500;
        Run("click DialogWindow/Btn_OK");
        Assert.Equal(left, Capacity);
        Assert.Equal(left, Workers);
        Assert.NotSame(rewards, FirstEngine.CityRewards);
        Assert.Equal(3, FirstEngine.CityRewards.Count);
        // The locked count stays at 19 and the new city's type counts one city, so the reselect
        // swaps one city for another rather than taking a second.
        Assert.Equal(19, CityManager.Instance.LockCityDatas.Count);
        Assert.Equal(1, CityManager.Instance.GetCityNum(FirstEngine.CityInfo.CityType));
        Assert.False(FirstEngine.IsRefresh);
        Run("wait 0.6", "click EngineInfoWindow/Btn_Refresh", "wait 0.6");
        Assert.Contains("当前等级无法重选城市", Run("show HintWindow"));
    }

    [Fact]
    public void CityTilesShowOwnedCountsAndLightWhenReached()
    {
        Run("click MainWindow/Btn_Engine", "wait 0.5", "click MainWindow/Btn_CityEffect", "wait 0.5");
        // The city type's name also serves as the child path of its tile group in the city window.
        string continent = FirstEngine.CityInfo.CityType.ToString();
        Assert.Contains("txt_Class: \"1/1\"", Run("show CitysWindow/" + continent));
        Assert.True(host.Find("CitysWindow/" + continent + "/CityItem/Frame").Find<UnityEngine.UI.Image>().enabled);
        Assert.False(host.Find("CitysWindow/" + continent + "/CityItem#1/Frame").Find<UnityEngine.UI.Image>().enabled);
        Assert.Equal(20, Run("show CitysWindow").Split("CityItem").Length - 1);
    }

    [Fact]
    public void OwningCitiesRaisesTheMultipliersByTheTable()
    {
        // Taken before the removals and read after them, so the multipliers are updated on this
        // same object.
        var info = CityManager.Instance.Info;
        foreach (var city in new[] { "C01", "C02", "C05", "C09", "C13", "C17" })
        {
            CityManager.Instance.RemoveLockeCity(city);
        }
        // Six owned cities give 1.1 × 1.2 = 1.32 for the building multiplier and 1.1 for the
        // others, compared to four decimal places. Putting only C17 back returns build efficiency
        // to exactly 1.
        Assert.Equal(1.1f * 1.2f, info.BuildingIncentory, 4);
        Assert.Equal(1.1f, info.Efficiency, 4);
        Assert.Equal(1.1f, info.MaxWorkerAddition, 4);
        Assert.Equal(1.1f, info.RefreshCity, 4);
        Assert.Equal(1.1f, info.BuildEfficiency, 4);
        CityManager.Instance.AddLockCity("C17");
        Assert.Equal(1f, info.BuildEfficiency);
    }

    [Fact]
    public void BuildingRunsAtWorkersTimesSeconds()
    {
        PlayerInfoManager.Instance.ChangeWorkerAndCapacity(new ScienceNum(100));
        // Waits 1.1 seconds, opens the building window, sets the worker slider to 1 and fires its
        // change handler, then builds. One building is expected after three seconds.
        Run("wait 1.1", "click MainWindow/Btn_Buidling", "wait 0.5", "set BuildingWindow/BuildingItem/Slider 1 BuildingWorkerChange",
            "click BuildingWindow/BuildingItem/Btn_Build", "wait 3");
        Assert.Equal(1, PlayerInfoManager.Instance.PlayerInfo.BuildingInfos[0].Num);
    }
}
