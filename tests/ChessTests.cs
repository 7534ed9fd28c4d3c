/*
 * Opens the mini-game window, chessWindow, from the main window's Logo and checks its gate,
 * dealing, merging, refresh, cashing in, experience and the end of a round. Each test starts a
 * fresh game in its own instance, and OpenWithTenLines supplies the ten unlocked lines the Logo
 * requires. Tests set up cases by writing PlayerInfo fields directly, then read results from the
 * data and from Run's "show" dumps.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// Jobs 18 to 21: the mini-game's gate, board, cashing in and the end of a round.
/// </summary>
public class ChessTests : GameTest
{
    public ChessTests()
    {
        Start();
    }

    static PlayerInfo Player => PlayerInfoManager.Instance.PlayerInfo;

    /// <summary>
    /// Unlocks keys 1 to 10, sends one DispatchEvent, then clicks the Logo; the first test expects
    /// LogoNew only after such a dispatch.
    /// </summary>
    void OpenWithTenLines()
    {
        for (int i = 1; i <= 10; i++)
        {
            BuildingInfoManager.Instance.UnlockBuilding(i.ToString());
        }
        BuildingInfoManager.Instance.DispatchEvent();
        Run("click MainWindow/Logo", "wait 1");
    }

    [Fact]
    public void TheLogoOpensTheGameOnlyWithTenLines()
    {
        Run("click MainWindow/Logo", "wait 0.6");
        Assert.Contains("解锁10条生产线后开放", Run("show HintWindow"));
        Assert.DoesNotContain("chessWindow", Run("show"));
        Run("wait 3");

        for (int i = 1; i <= 10; i++)
        {
            BuildingInfoManager.Instance.UnlockBuilding(i.ToString());
        }
        BuildingInfoManager.Instance.DispatchEvent();
        Assert.Contains("LogoNew", Run("show MainWindow"));
        // Two clicks on the Logo must still leave a single chessWindow in the dump.
        Run("click MainWindow/Logo", "wait 1", "click MainWindow/Logo", "wait 1");
        Assert.Equal(1, Run("show").Split("chessWindow").Length - 1);
        Assert.DoesNotContain("LogoNew", Run("show MainWindow"));
        // While the game is open the Logo must sit at x 2000 and Logo_EN at -2000; returning puts
        // the Logo back at 0.
        Assert.Equal(2000f, host.Find("MainWindow/Logo").transform.localPosition.x);
        Assert.Equal(-2000f, host.Find("MainWindow/Logo_EN").transform.localPosition.x);

        Run("click chessWindow/Btn_Return", "wait 1");
        Assert.Equal(0f, host.Find("MainWindow/Logo").transform.localPosition.x);
    }

    [Fact]
    public void ANewRoundDealsTheBankAndThreeAlikeMerge()
    {
        OpenWithTenLines();
        Assert.Equal(ManagementManager.c_maxAllDebris - 32, Player.bankDebris.Count);
        Assert.Equal(32, Player.showDebris.Count);
        Assert.Equal(32, Run("show chessWindow").Split("    ChessItem").Length - 1);
        // The last ten lines' keys plus Refresh and 600 are the only keys any dealt piece may
        // carry, in the bank or on the board.
        var last = Player.BuildingInfos.Skip(Player.BuildingInfos.Count - 10).Select(b => b.Key).Concat(new[] { "Refresh", "600" });
        Assert.All(Player.bankDebris.Concat(Player.showDebris), d => Assert.Contains(d.key, last));

        // First throws unless some key shows at least three times, so the test relies on the deal
        // holding such a set.
        string key = Player.showDebris.GroupBy(d => d.key).First(g => g.Count() >= 3).Key;
        var picks = Player.showDebris.Select((d, i) => (d, i)).Where(p => p.d.key == key).Take(3).ToList();
        foreach (var pick in picks)
        {
            Run("click chessWindow/ChessItem#" + pick.i + "/Icon");
        }
        Assert.Equal(1, picks[0].d.level);
        Assert.True(picks.All(p => p.d.isChoose));
        Assert.Contains("Level: \"Lv1\"", Run("show chessWindow/MyChessItem"));
        // The three picks must merge into one piece, so the second bag slot's Icon must be
        // inactive.
        Assert.Equal("not active: chessWindow/MyChessItem#1/Icon", Run("click chessWindow/MyChessItem#1/Icon"));
    }

    [Fact]
    public void RefreshUsesTheAutomaticChargesThenTheDetectors()
    {
        OpenWithTenLines();
        Run("wait 11.2");
        // After 11.2 the automatic charges must stand at 4; six clicks must then leave no
        // detectors but still 32 pieces, and one more must bring the shortage hint.
        Assert.Equal(4, Player.managementRefNum);
        for (int i = 0; i < 6; i++)
        {
            Run("click chessWindow/Btn_Refresh");
        }
        Assert.Equal(0, Player.selfRefNum);
        Assert.Equal(32, Player.showDebris.Count);
        Run("wait 3", "click chessWindow/Btn_Refresh", "wait 0.6");
        Assert.Contains("探测器不足，无法刷新", Run("show HintWindow"));
    }

    /// <summary>
    /// Expected rewards: a level-1 gold building piece gives 2 lines and 8 experience, a level-2
    /// stars refresh piece 8 detectors and 128, a level-1 bronze time piece 20:00 and 2.
    /// </summary>
    public static IEnumerable<object[]> Pieces => new[]
    {
        new object[] { new DebrisInfo { key = "3", debrisType = DebrisType.Building, debrisQuality = DebrisQuality.Gold, level = 1 }, "合金工厂 +2\\n经验 +8" },
        new object[] { new DebrisInfo { key = "Refresh", debrisType = DebrisType.Refresh, debrisQuality = DebrisQuality.Stars, level = 2 }, "探测器 +8\\n经验 +128" },
        new object[] { new DebrisInfo { key = "600", debrisType = DebrisType.Time, debrisQuality = DebrisQuality.Bronze, level = 1 }, "快进时间 20:00\\n经验 +2" },
    };

    [Theory]
    [MemberData(nameof(Pieces))]
    public void CashingInAPieceRewardsByTypeAndLevel(DebrisInfo piece, string reward)
    {
        OpenWithTenLines();
        Run("click chessWindow/Btn_Return", "wait 1");
        // The bag is replaced while the game is closed, so reopening shows this single piece.
        Player.myDebrisInfo = new List<DebrisInfo> { piece };
        Run("click MainWindow/Logo", "wait 1");
        int lines = Player.BuildingInfos[2].Num;
        int detectors = (int)Player.selfRefNum;
        int capacity = int.Parse(Player.capacity.GetString());
        Run("click chessWindow/MyChessItem/Icon");

        Assert.Contains("Text: \"" + reward + "\"", Run("show chessWindow/MyChessItem/ShowRewardItem"));
        // Only the matching type's counter may move: +2 on the third line, +8 detectors or +2400
        // capacity.
        Assert.Equal(lines + (piece.debrisType == DebrisType.Building ? 2 : 0), Player.BuildingInfos[2].Num);
        Assert.Equal(detectors + (piece.debrisType == DebrisType.Refresh ? 8 : 0), (int)Player.selfRefNum);
        Assert.Equal(capacity + (piece.debrisType == DebrisType.Time ? 2400 : 0), int.Parse(Player.capacity.GetString()));
        // Cashing in leaves null pieces in the bag, whereas ending a round expects it empty.
        Assert.All(Player.myDebrisInfo, d => Assert.True(DebrisInfo.IsNullDebris(d)));
        Run("wait 2.1");
        Assert.Null(host.Find("chessWindow/MyChessItem/ShowRewardItem"));
    }

    [Fact]
    public void ExperienceLevelsUpByTheTable()
    {
        OpenWithTenLines();
        ManagementManager.Instance.ChangeExp(60);
        // The expected values imply level one costs 50: 60 in leaves 10 toward the next 150.
        Assert.Equal("1", Player.managementKey);
        Assert.Equal(10, Player.managementExp);
        string window = Run("show chessWindow");
        Assert.Contains("CharacterName: \"初级管家\"", window);
        Assert.Contains("txt_Exp: \"10/150\"", window);

        // 1600 more must reach key 4, the top level, where the count gives way to a fixed text.
        ManagementManager.Instance.ChangeExp(1600);
        Assert.Equal("4", Player.managementKey);
        Assert.Contains("txt_Exp: \"已达到最高级\"", Run("show chessWindow"));
    }

    [Fact]
    public void EndingARoundCostsStaminaAndCashesTheBagIn()
    {
        OpenWithTenLines();
        Player.phy = 5;
        Run("click chessWindow/Btn_End");
        Run("wait 0.6");
        Assert.Contains("体力不足5，无法开始下一局", Run("show HintWindow"));

        Player.phy = 10;
        Player.myDebrisInfo = new List<DebrisInfo> { new DebrisInfo { key = "1", debrisType = DebrisType.Building, level = 1 } };
        Run("wait 3", "click chessWindow/Btn_End", "wait 0.6", "click DialogWindow/Btn_OK", "wait 1");
        // Ten less the round's 5, with 0.01 of room above.
        Assert.InRange(PhyManager.Instance.GetPhy(), 5f, 5.01f);
        Assert.Equal(2, Player.managementExp);
        Assert.Equal(2, Player.BuildingInfos[0].Num);
        Assert.Empty(Player.myDebrisInfo);
        // Ending must cash the level-1 building piece into the first line and 2 experience, empty
        // the bag and deal the bank afresh to c_maxAllDebris - 32.
        Assert.Equal(ManagementManager.c_maxAllDebris - 32, Player.bankDebris.Count);
        Assert.DoesNotContain("DialogWindow", Run("show"));
    }

    [Fact]
    public void TheAboutPanelOpensAndCloses()
    {
        OpenWithTenLines();
        Run("click chessWindow/Btn_About", "wait 1");
        Assert.Contains("ChessAboutWindow", Run("show"));
        Run("click ChessAboutWindow/Btn_Close", "wait 1");
        Assert.DoesNotContain("ChessAboutWindow", Run("show"));
    }
}
