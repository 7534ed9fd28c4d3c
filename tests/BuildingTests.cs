/*
 * Drives a fresh game through GameTest's Run script lines and checks the production-line window,
 * the worker pool and completion reports, both in the text Run returns and in
 * PlayerInfoManager.Instance.PlayerInfo and ReportManager.Instance. xUnit builds a new instance
 * for each test, so the constructor's Start, waits and click on Btn_Buidling leave every test with
 * the building window open. Some tests move stored times back instead of waiting them out.
 */
using Xunit;

/// <summary>
/// Jobs 5 to 9: production lines, the queue, workers, building and reports.
/// </summary>
public class BuildingTests : GameTest
{
    public BuildingTests()
    {
        Start();
        Run("wait 10", "click MainWindow/Btn_Buidling", "wait 1");
    }

    /// <summary>
    /// Read anew on each use, so after a Run it gives the current first line.
    /// </summary>
    static BuildingInfo FirstLine => PlayerInfoManager.Instance.PlayerInfo.BuildingInfos[0];

    static string Workers => PlayerInfoManager.Instance.PlayerInfo.worker.GetString();

    [Fact]
    public void TheFirstLineIsUnlockedAndShownWithTheLockItem()
    {
        string window = Run("show BuildingWindow");
        Assert.Contains("txt_Name: \"<b>矿石熔炉</b> 生产线 x0\"", window);
        Assert.Contains("txt_Cost: \"100\"", window);
        Assert.Contains("txt_canBuiild: \"库存：5/5\"", window);
        Assert.Contains("Img_Icon sprite=icon_build_1", window);
        // Requires BuildingItem to be followed at once by Lock and Img_Lock, each two spaces
        // deeper, in the dump.
        Assert.Contains("    BuildingItem\n      Lock\n      Img_Lock", window);
    }

    [Fact]
    public void QueueingTakesStockUntilItRunsOut()
    {
        Run("click BuildingWindow/BuildingItem/Btn_Build", "click BuildingWindow/BuildingItem/Btn_Build");
        Assert.Equal(2, FirstLine.WaitNum);
        Assert.Contains("库存：3/5", Run("show BuildingWindow"));
        // With 3 left in stock, these four clicks may take only 3, so the queue must stop at 5 (2
        // + 3) and the hint window must then show.
        Run("click BuildingWindow/BuildingItem/Btn_Build", "click BuildingWindow/BuildingItem/Btn_Build",
            "click BuildingWindow/BuildingItem/Btn_Build", "click BuildingWindow/BuildingItem/Btn_Build", "wait 0.6");
        Assert.Equal(5, FirstLine.WaitNum);
        Assert.Contains("Text: \"正在调配资源\"", Run("show HintWindow"));
    }

    [Fact]
    public void StockRefillsOpenAndClosed()
    {
        Run("click BuildingWindow/BuildingItem/Btn_Build", "click BuildingWindow/BuildingItem/Btn_Build", "wait 10.1");
        // The 10.1 waited must bring one unit back, from 3/5 to 4/5.
        Assert.Contains("库存：4/5", Run("show BuildingWindow"));
        Run("click BuildingWindow/Btn_Close", "wait 1");
        // Moving the stored close time 10 back makes reopening count 10 more closed time without
        // waiting, and that must refill the last unit to 5/5.
        PlayerInfoManager.Instance.PlayerInfo.closeBuildingWindowTime -= 10;
        Run("click MainWindow/Btn_Buidling", "wait 0.1");
        Assert.Contains("库存：5/5", Run("show BuildingWindow"));
    }

    [Fact]
    public void WorkersMoveUpToTheFreeOnesAndTheSlidersShare()
    {
        string free = Workers;
        Run("set BuildingWindow/BuildingItem/Slider 1 BuildingWorkerChange");
        Assert.Equal(free, FirstLine.worker.GetString());
        Assert.Equal("0", Workers);
        // The check above again as a ratio: line workers over 50 must equal the free count over
        // 50, to three decimals.
        Assert.Equal(int.Parse(free) / 50f, FirstLine.worker / new ScienceNum(50), 3);

        PlayerInfoManager.Instance.ChangeWorkerAndCapacity(new ScienceNum(100));
        Run("set BuildingWindow/BuildingItem/Slider 0.5 BuildingWorkerChange");
        Assert.Equal("25", FirstLine.worker.GetString());
        Assert.Equal((100 + int.Parse(free) - 25).ToString(), Workers);
    }

    [Fact]
    public void FinishedBuildsRaiseCountAndSpeedUnlockTheNextLineAndReport()
    {
        Run("set BuildingWindow/BuildingItem/Slider 1 BuildingWorkerChange",
            "click BuildingWindow/BuildingItem/Btn_Build", "click BuildingWindow/BuildingItem/Btn_Build");
        Assert.DoesNotContain("NewReport", Run("show MainWindow"));
        // Both queued builds must finish within this wait, giving a count of x2, the next line
        // shown at x0, 4/s capacity and the NewReport marker.
        Run("wait 20");
        Assert.Contains("txt_Name: \"<b>矿石熔炉</b> 生产线 x2\"", Run("show BuildingWindow"));
        Assert.Contains("txt_Name: \"<b>钢铁车间</b> 生产线 x0\"", Run("show BuildingWindow"));
        Assert.Contains("capacityAddNum: \"4/s\"", Run("show GeneralWindow"));
        Assert.Contains("NewReport", Run("show MainWindow"));

        Run("click MainWindow/Btn_Report", "wait 1");
        Assert.Contains("Text: \"完成生产线：\\n矿石熔炉 X 2\"", Run("show ReportWindow"));
        Assert.DoesNotContain("NewReport", Run("show MainWindow"));
        Run("click ReportWindow/Btn_Click", "wait 1");
        // Splitting on the name and subtracting one counts its occurrences in the whole dump,
        // which must be one after Btn_Click.
        Assert.Equal(1, Run("show").Split("ReportWindow").Length - 1);
    }

    [Fact]
    public void AReportStartsWhenItsBuildIsQueuedNotWhenTheLineWentIdle()
    {
        Run("set BuildingWindow/BuildingItem/Slider 1 BuildingWorkerChange", "focus off");
        PlayerInfoManager.Instance.PlayerInfo.offLineTime -= 100;
        PlayerInfoManager.Instance.WriteData();
        Run("focus on", "click BuildingWindow/BuildingItem/Btn_Build", "wait 20");
        int now = TimeManager.Instance.GetNowTime();
        // The offline time was moved 100 back before saving, yet the report's start must lie
        // within 5 of TimeManager's current time.
        Assert.InRange(ReportManager.Instance.GetBuildReport(0).StartTime, now - 5, now);
    }

    [Fact]
    public void UnseenReportsSurviveARefocusAndARestart()
    {
        ReportManager.Instance.AddBuildingReport(new BuildReportInfo { Key = "1", Num = 3, Worker = new ScienceNum(5) });
        Run("focus off", "focus on", "wait 1");
        Assert.Contains("Text: \"完成生产线：\\n矿石熔炉 X 3\"", Run("show ReportWindow"));
        ReportManager.Instance.AddBuildingReport(new BuildReportInfo { Key = "1", Num = 2, Worker = new ScienceNum(5) });
        Restart();
        // Two pieces after the split means the logged 写入存储 text appears exactly once across the
        // restart.
        Assert.Equal(2, Log.Split("写入存储").Length);
        Run("wait 1");
        Assert.Contains("Text: \"完成生产线：\\n矿石熔炉 X 2\"", Run("show ReportWindow"));
    }
}
