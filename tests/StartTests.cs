/*
 * Checks a fresh game's first screen: the windows it opens, the music and report, and the resource
 * bar after a few seconds. It also covers the button sounds, the shop hint, dialog callbacks and
 * the about panels of three windows.
 */
using Xunit;

/// <summary>
/// Jobs 1, 3, 4, 22 and 23: the start, the resource bar, hints, dialogs and about panels.
/// </summary>
public class StartTests : GameTest
{
    public StartTests()
    {
        Start();
    }

    [Fact]
    public void StartOpensTheMenusPlaysTheMusicAndReports()
    {
        // show without a path lists the open windows in order, one per line.
        Assert.Equal("SpaceWindow\nMainWindow\nGeneralWindow\nReportWindow", Run("show"));
        Assert.Contains("PlayMusic2D Dark Synnergy channel 0", Log);
        Assert.Contains("Text: \"验证身份\"", Run("show ReportWindow"));
    }

    [Fact]
    public void CapacityAndWorkersGrowBySpeed()
    {
        Run("wait 3");
        string bar = Run("show GeneralWindow");
        Assert.Contains("capacityNum: \"4\"", bar);
        Assert.Contains("workerNum: \"4\"", bar);
        Assert.Contains("capacityAddNum: \"2/s\"", bar);
    }

    [Theory]
    [InlineData("Btn_capacity", "SFX_Capacity")]
    [InlineData("Btn_worker", "SFX_Worker")]
    [InlineData("Btn_addSpeed", "SFX_CapacityAddSpeed")]
    public void ResourceButtonsPlayTheirSound(string button, string sound)
    {
        Run("click GeneralWindow/" + button);
        // The trailing space stops a longer sound name from matching.
        Assert.Contains("PlaySFX2D " + sound + " ", Log);
    }

    [Fact]
    public void ShopIsNotOpenAndTheHintClosesByItself()
    {
        // The hint is up one second after the click and gone two seconds later without any click.
        Run("click GeneralWindow/Btn_Shop1", "wait 1");
        Assert.Contains("Text: \"暂未开放商店\"", Run("show HintWindow"));
        Assert.Contains("PlaySFX2D SFX_NoShop ", Log);
        Run("wait 2");
        Assert.DoesNotContain("HintWindow", Run("show"));
    }

    [Fact]
    public void HintClosesOnItsButton()
    {
        Run("click GeneralWindow/Btn_Shop2", "wait 0.6", "click HintWindow/Btn_Close", "wait 0.6");
        Assert.DoesNotContain("HintWindow", Run("show"));
    }

    [Fact]
    public void DialogButtonsRunTheirCallbacks()
    {
        bool ok = false;
        bool closed = false;
        DialogWindow.OpenWindow("标题", "内容", () => ok = true, () => closed = true);
        // The wait lets the dialog open. OK runs only the first callback, and Close then runs the
        // second.
        Run("wait 1");
        Assert.Contains("txt_content: \"内容\"", Run("show DialogWindow"));
        Run("click DialogWindow/Btn_OK");
        Assert.True(ok);
        Assert.False(closed);
        Run("click DialogWindow/Btn_Close");
        Assert.True(closed);
    }

    [Theory]
    [InlineData("Btn_Buidling", "BuildingWindow", "Btn_Question", "BuildingAboutWindow")]
    [InlineData("Btn_Engine", "StarEngineWindow", "Btn_About", "StarEngineAboutWindow")]
    [InlineData("Btn_CityEffect", "CitysWindow", "Btn_About", "CitysAboutWindow")]
    public void AboutPanelsOpenAndClose(string menuButton, string window, string aboutButton, string about)
    {
        // Each case opens a window from the main menu and then its about panel. It then closes the
        // panel and checks the window is still open.
        Run("click MainWindow/" + menuButton, "wait 1", "click " + window + "/" + aboutButton, "wait 1");
        Assert.Contains(about, Run("show"));
        Run("click " + about + "/Btn_Close", "wait 1");
        Assert.DoesNotContain(about, Run("show"));
        Assert.Contains(window, Run("show"));
    }
}
