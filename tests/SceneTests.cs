/*
 * Covers sounds, scene components and public manager calls outside the menus. Most checks count
 * play lines in the captured log or read component values after simulated waits.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 24 to 26: music ducking and one-time voices, the components the engine drives, and the
/// public calls.
/// </summary>
public class SceneTests : GameTest
{
    public SceneTests()
    {
        Start();
    }

    /// <summary>
    /// Counts log lines for one sound; the space after the name keeps it from matching a longer
    /// name that starts with it.
    /// </summary>
    int Plays(string sound) => Log.Split('\n').Count(line => line.StartsWith("PlaySFX2D " + sound + " ") || line.StartsWith("PlayMusic2D " + sound + " "));

    [Fact]
    public void ASoundTurnsTheMusicDownAndItComesBack()
    {
        // After five seconds the music is at full volume. A sound drops it to 0.7, and four
        // seconds later it is back at 1.
        Run("wait 5");
        Assert.Equal(1f, AudioAvoidManager.music.AudioVolume);
        Run("click GeneralWindow/Btn_capacity", "wait 0.1");
        Assert.Equal(1, Plays("SFX_Capacity"));
        Assert.Equal(0.7f, AudioAvoidManager.music.AudioVolume);
        Run("wait 4");
        Assert.Equal(1f, AudioAvoidManager.music.AudioVolume);
    }

    [Fact]
    public void AVoicePlaysOnceEver()
    {
        AudioAvoidManager.PlaySFXOnce("SFX_Test");
        AudioAvoidManager.PlaySFXOnce("SFX_Test");
        Assert.Equal(1, Plays("SFX_Test"));
        // Restart does not reset the log, so a count still at 1 means the voice was not played
        // again in the new run.
        Restart();
        AudioAvoidManager.PlaySFXOnce("SFX_Test");
        Assert.Equal(1, Plays("SFX_Test"));
    }

    [Fact]
    public void TheChanceSoundPlaysWithItsOddsAfterItsDelay()
    {
        // Over 100 tries, odds of 0 never play and odds of 0.5 must land between 25 and 75 plays.
        for (int i = 0; i < 100; i++)
        {
            AudioAvoidManager.PlaySFXRandom("SFX_Never", 0f);
            AudioAvoidManager.PlaySFXRandom("SFX_Half", 0.5f);
        }
        Assert.Equal(0, Plays("SFX_Never"));
        Assert.InRange(Plays("SFX_Half"), 25, 75);
        // With a 2 second delay nothing is logged yet; after 2.1 seconds the play line shows
        // volume 0.5.
        AudioAvoidManager.PlaySFXRandom("SFX_Later", 1f, 2);
        Assert.Equal(0, Plays("SFX_Later"));
        Run("wait 2.1");
        Assert.Contains("PlaySFX2D SFX_Later volume 0.5\n", Log);
    }

    [Fact]
    public void AButtonWithTheSoundComponentPlaysItOnClick()
    {
        var sound = new GameObject("Btn").AddComponent<AudioButtonClickComponent>();
        sound.audioName = "SFX_Button";
        // Adding the component alone is enough for a Button to be there to click.
        sound.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1, Plays("SFX_Button"));
    }

    [Fact]
    public void TheTipPulsesWhileEnabled()
    {
        var tip = new GameObject("Tip");
        var image = tip.AddComponent<Image>();
        tip.AddComponent<TipAlphaTool>();
        // Alpha is between 0.4 and 0.6 at 0.75 and 2.25 seconds, and between 0.1 and 0.25 at 2.75.
        // Once the object is inactive, alpha stays where it stopped.
        Run("wait 0.75");
        Assert.InRange(image.color.a, 0.4f, 0.6f);
        Run("wait 1.5");
        Assert.InRange(image.color.a, 0.4f, 0.6f);
        Run("wait 0.5");
        Assert.InRange(image.color.a, 0.1f, 0.25f);
        tip.SetActive(false);
        float stopped = image.color.a;
        Run("wait 0.5");
        Assert.Equal(stopped, image.color.a);
    }

    [Fact]
    public void TheLaserRunsAndStops()
    {
        var laser = new GameObject("V3DLaser").AddComponent<LaserController>();
        laser.Begin();
        Assert.True(laser.smartWaveParticlesControllerV3D.isPlaying);
        Run("wait 0.5");
        // Progress is about half after 0.5 seconds, and End puts it back to 0 within 0.1.
        Assert.InRange(laser.progressControlV3D.progress, 0.45f, 0.55f);
        laser.End();
        Run("wait 0.1");
        Assert.Equal(0f, laser.progressControlV3D.progress);
    }

    [Fact]
    public void TheWheelSpinsWithTheKeysAndFeedsTheMotionAmount()
    {
        var wheel = new GameObject("Wheel").AddComponent<ExampleWheelController>();
        wheel.acceleration = 20;
        var body = wheel.GetComponent<Rigidbody>();
        int id = Shader.PropertyToID("_MotionAmount");
        Input.SetKey(KeyCode.UpArrow, true);
        Run("wait 0.5");
        Input.SetKey(KeyCode.UpArrow, false);
        // Half a second at acceleration 20 gives 20 × 0.5 = 10, as a negative x spin, and a motion
        // amount near 0.1.
        Assert.InRange(body.angularVelocity.x, -10.5f, -9.5f);
        Assert.InRange(wheel.motionVectorRenderer.material.GetFloat(id), 0.095f, 0.105f);
        Input.SetKey(KeyCode.UpArrow, true);
        Run("wait 10");
        Input.SetKey(KeyCode.UpArrow, false);
        // Ten more seconds would pass 100 by far, yet the spin stops at -100 and the motion amount
        // at 0.25. Reversing for ten seconds takes the amount to -0.25.
        Assert.Equal(-100f, body.angularVelocity.x, 3);
        Assert.Equal(0.25f, wheel.motionVectorRenderer.material.GetFloat(id));
        Input.SetKey(KeyCode.DownArrow, true);
        Run("wait 10");
        Input.SetKey(KeyCode.DownArrow, false);
        Assert.Equal(-0.25f, wheel.motionVectorRenderer.material.GetFloat(id));
    }

    [Fact]
    public void TimeStrings()
    {
        // 3725 seconds are 1 h 2 min 5 s; 125 seconds drop the hours field; negative input gives
        // 00:00.
        Assert.Equal("01:02:05", TimeManager.Instance.GetTimeHMS(3725));
        Assert.Equal("02:05", TimeManager.Instance.GetTimeHMS(125));
        Assert.Equal("00:00", TimeManager.Instance.GetTimeHMS(-5));
        int start = TimeManager.Instance.GetStartGameTime();
        Assert.Equal("流浪2年7月", TimeManager.Instance.GetMTimeString(start + 5400));
        Assert.Equal("流浪1年1月", TimeManager.Instance.GetMTimeString(start));
    }

    [Fact]
    public void PlayerCalls()
    {
        var player = PlayerInfoManager.Instance.PlayerInfo;
        PlayerInfoManager.Instance.ClickAddPopu();
        // On a fresh game one click adds 5 to capacity and workers. After the multiplier 3, the
        // next click adds 15 workers, for 20.
        Assert.Equal("5", player.capacity.GetString());
        Assert.Equal("5", player.worker.GetString());
        PlayerInfoManager.Instance.MulClickAddSpeed(3);
        PlayerInfoManager.Instance.ClickAddPopu();
        Assert.Equal("20", player.worker.GetString());
        PlayerInfoManager.Instance.MulCapacityStorage(2);
        Assert.Equal("10", player.maxCapacityStorage.GetString());
    }

    [Fact]
    public void BuildReportsByIndex()
    {
        ReportManager.Instance.AddBuildingReport(new BuildReportInfo { Key = "1", Num = 1, Worker = new ScienceNum(1) });
        ReportManager.Instance.AddBuildingReport(new BuildReportInfo { Key = "2", Num = 1, Worker = new ScienceNum(1) });
        ReportManager.Instance.AddBuildingReport(new BuildReportInfo { Key = "1", Num = 2, Worker = new ScienceNum(1) });
        // Reports with the same key merge, so index 0 holds 1 + 2 = 3. Index 2 is past the end and
        // gives null. Removing at 5 changes nothing, while removing at 0 moves key 2 to the front.
        Assert.Equal(3, ReportManager.Instance.GetBuildReport(0).Num);
        Assert.Null(ReportManager.Instance.GetBuildReport(2));
        ReportManager.Instance.RemoveBuildReport(5);
        ReportManager.Instance.RemoveBuildReport(0);
        Assert.Equal("2", ReportManager.Instance.GetBuildReport(0).Key);
        Assert.Single(ReportManager.Instance.GetAllBuildingReports());
    }
}
