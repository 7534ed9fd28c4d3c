/*
 * Opens the memories, settings and about windows through host commands and checks the page counts,
 * audio volumes, frame rate and clipboard they change. One restart shows that settings are saved.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 15 to 17: memories, settings and about.
/// </summary>
public class MenuTests : GameTest
{
    public MenuTests()
    {
        Start();
    }

    /// <summary>
    /// Counts memory pages read; opening the window on a fresh game gives one.
    /// </summary>
    static int Read => MemoriesManager.Instance.Info.MemoryInfos.Count;

    [Fact]
    public void MemoriesReadTheFirstPageThenOnWithNext()
    {
        Run("click MainWindow/Btn_Memory", "wait 0.5");
        Assert.Equal(1, Read);
        Assert.Contains("Text: \"　　太阳开始膨胀的那一年，所有人都搬进了地下城。\"", Run("show MemoriesWindow"));
        Run("click MemoriesWindow/MemoryItem/Btn_next");
        Assert.Equal(2, Read);
        // The used next button is hidden afterwards, so the host answers with this message instead
        // of clicking.
        Assert.Equal("not active: MemoriesWindow/MemoryItem#0/Btn_next", Run("click MemoriesWindow/MemoryItem#0/Btn_next"));
        Assert.Contains("第一台发动机点火时", Run("show MemoriesWindow"));
    }

    [Fact]
    public void MemoriesWantKeysAndPages()
    {
        Run("click MainWindow/Btn_Memory", "wait 0.5");
        // With no keys the next click is refused and the count stays at one.
        MemoriesManager.Instance.Info.KeyNum = 0;
        Run("click MemoriesWindow/MemoryItem/Btn_next", "wait 0.6");
        Assert.Equal(1, Read);
        Assert.Contains("需要更多的记忆碎片", Run("show HintWindow"));

        MemoriesManager.Instance.Info.KeyNum = 10;
        // Clicks the next button of items #0 to #4, reading five more pages for six in all.
        for (int i = 1; i < 6; i++)
        {
            Run("click MemoriesWindow/MemoryItem#" + (i - 1) + "/Btn_next");
        }
        Assert.Equal(6, Read);
        // The wait lets the earlier hint close, so the hint read next comes from this last click.
        Run("wait 3", "click MemoriesWindow/MemoryItem#5/Btn_next", "wait 0.6");
        Assert.Contains("敬请期待", Run("show HintWindow"));
    }

    [Fact]
    public void SettingsReachTheAudioAndFrameRateAndAreSaved()
    {
        Run("click MainWindow/Btn_Setting", "wait 0.5",
            "set SettingWindow/Slider_Sound 0.3 OnSoundChange", "set SettingWindow/Slider_Music 0.4 OnMusicChange",
            "set SettingWindow/Slider_SFX 0.2 OnSFXChange", "set SettingWindow/Tog_Vibration false OnVibration",
            "set \"SettingWindow/Tog_FPS Limiter\" true OnFPSLim");
        Assert.Equal(0.3f, AudioPlayManager.TotleVolume);
        Assert.Equal(0.4f, AudioPlayManager.MusicVolume);
        Assert.Equal(0.2f, AudioPlayManager.SFXVolume);
        Assert.Equal(30, Application.targetFrameRate);
        Run("click SettingWindow/Btn_OK", "wait 0.5");

        // Restart quits and starts on the same save, so the values checked below come back from it
        // and are applied again.
        Restart();
        var setting = SettingManager.Instance.SettingInfo;
        Assert.Equal(0.3f, setting.soundValue);
        Assert.False(setting.canVibration);
        Assert.True(setting.FPSLimiter);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(0.4f, AudioPlayManager.MusicVolume);
    }

    [Fact]
    public void SettingsCloseDropsTheChanges()
    {
        Run("click MainWindow/Btn_Setting", "wait 0.5", "set SettingWindow/Slider_Sound 0.3 OnSoundChange",
            "set \"SettingWindow/Tog_FPS Limiter\" true OnFPSLim", "click SettingWindow/Btn_Close", "wait 0.5");
        // Closing instead of pressing OK leaves the volume at 1 and the frame rate at 100.
        Assert.Equal(1f, SettingManager.Instance.SettingInfo.soundValue);
        Assert.Equal(1f, AudioPlayManager.TotleVolume);
        Assert.Equal(100, Application.targetFrameRate);
    }

    [Fact]
    public void AboutCopiesTheNumberAndLightsTheBuildingAfterClosing()
    {
        Run("click MainWindow/Btn_About", "wait 0.5", "click MainAboutWindow/Btn_CopyQQ", "wait 0.6");
        Assert.Equal("123456789", ClipboardManager.s_text);
        Assert.Contains("复制成功", Run("show HintWindow"));
        // The building light is not shown five seconds after closing, but it is shown after 6.1.
        Run("click MainAboutWindow/Btn_Close", "wait 5");
        Assert.DoesNotContain("Light_Building", Run("show MainWindow"));
        Run("wait 1.1");
        Assert.Contains("Light_Building", Run("show MainWindow"));
    }
}
