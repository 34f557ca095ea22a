// Issue 7's jobs, played through GameHost: the level's summary and hands, next table and stage up to
// the outro, replays and the shop, gold and exp kept by the player.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SummaryTests : HostDriver
{
    /// <summary>
    /// Reads a table's result from the sprite on the first child of the HandN spot; null means the
    /// spot is still empty.
    /// </summary>
    static string HandResult(int hand)
    {
        Transform spot = GameObject.Find("Hand" + hand).transform;
        return spot.childCount == 0 ? null : spot.GetChild(0).GetComponent<UISprite>().spriteName;
    }

    [Fact]
    public void SummaryLinesAppearInTurnAndCountUp()
    {
        EnterDealtStage1();
        Taps(PerfectTable);
        // The summary lines, in the order they must first appear.
        string[] lines = { "LevelScore", "Bonus", "Multiplier", "LevelTotal", "ColumnsExp", "SpellsExp", "LevelExp" };
        List<string> appeared = new List<string>();
        HashSet<string> scores = new HashSet<string>();
        string screen = null;
        // 170 samples taken a tenth of a second apart cover about 17 s. Each sample adds any line
        // seen for the first time, and it records the LevelScore text, or "-" while that text is
        // not shown, so the values passed while counting up are kept.
        for (int i = 0; i < 170; i++)
        {
            screen = Shown();
            appeared.AddRange(lines.Where(l => Text(screen, l) != null && !appeared.Contains(l)));
            scores.Add(Text(screen, "LevelScore") ?? "-");
            Run("wait 0.1");
        }
        Assert.Equal(lines, appeared);
        // Some sample must catch the score between 0 and its final 80, which shows that the score
        // counts up rather than appearing all at once.
        Assert.Contains(scores, s => s != "-" && int.Parse(s) > 0 && int.Parse(s) < 80);
        Assert.Equal("80", Text(screen, "LevelScore"));
        Assert.Equal("250", Text(screen, "Bonus"));
        Assert.Equal("(cards left: 0)", Text(screen, "BonusNote"));
        Assert.Equal("x1.2", Text(screen, "Multiplier"));
        Assert.Equal("(longest streak: 2)", Text(screen, "MultiplierNote"));
        // (80 + 250) × 1.2 = 396; with no artifact this is also the gold the player keeps.
        Assert.Equal("396", Text(screen, "LevelTotal"));
        Assert.Null(Text(screen, "LevelTotalNote"));
        // 4 columns cleared give 40 exp, 10 each; no spell was cast, so LevelExp is 40 as well.
        Assert.Equal("40", Text(screen, "ColumnsExp"));
        Assert.Equal("(columns cleared: 4)", Text(screen, "ColumnsNote"));
        Assert.Equal("0", Text(screen, "SpellsExp"));
        Assert.Equal("40", Text(screen, "LevelExp"));
        Assert.Null(Text(screen, "LevelExpNote"));
        Assert.Equal("396", Text(screen, "YourGold"));
        Assert.Equal("Biggest combo ever: 2", Text(screen, "BiggestCombo"));
        Assert.Contains("Next: button on", screen);
        Assert.DoesNotContain("ReplayLevel", screen);
    }

    [Fact]
    public void TapHurriesSummaryAndHandsShowEachTablesResult()
    {
        EnterDealtStage1();
        Taps(PerfectTable);
        // Tapping the panel half a second in hurries it: three seconds later the last line already
        // shows its final value, well before the 17 s that the previous test waits.
        Run("wait 0.5", "tap SummaryPanel", "wait 3");
        Assert.Equal("40", Text(Shown(), "LevelExp"));
        Run("type letmecheat", "tap Next", "wait 1");
        Taps("W2", "WildCard2", "AC");
        FinishTable();
        Run("tap Next", "wait 1");
        FinishTable();
        // Hands 1 to 3 hold the perfect first table, the second with four cards left and the
        // failed third; no fourth table was played, so its spot stays empty.
        Assert.Equal(new[] { "Hand_Perfect", "Hand_CardsLeft4", "Hand_Failed", null },
            Enumerable.Range(1, 4).Select(HandResult));
    }

    [Fact]
    public void NextDealsNextTableThenNextStageAndAfterStage20TheOutro()
    {
        Player player = NewPlayer();
        EnterStage(1);
        Run("type letmecheat");
        FinishTable();
        // Next after the first table deals the second table of the same stage.
        Run("tap Next", "wait 1");
        Assert.Equal("1-2 Meadow Gate", Text(Shown(), "StageName"));

        // Tables 2 to 9 played: the table now dealt counts as the tenth.
        player.GetCurrentStageResult().LastTableIndex = 10;
        // Finishing the table that counts as the tenth moves the player on to stage 2: its loading
        // background shows and LastStageIndex becomes 2.
        FinishTable();
        Run("tap Next", "wait 3");
        Assert.Contains("LoadingBackground: texture \"lvl2_background\"", Shown());
        Assert.Equal(2, player.LastStageIndex);
        PlayerManager.Instance.SetCurrentPlayer("Ann");
        Assert.Equal(2, player.CurrentStageIndex);
        Run("tap Play", "wait 2");
        Assert.Equal("2-1 Old Mill", Text(Shown(), "StageName"));
        Run("type letmecheat", "key f10");

        // Back to the main menu and on to the map, where Stage20 is tapped twice; the table index
        // is then set as before, so the next finished table is the stage's last.
        Run("tap Menu", "tap BackToMenu", "wait 3", "tap Play", "wait 3", "tap Stage20", "tap Stage20", "wait 5");
        player.GetCurrentStageResult().LastTableIndex = 10;
        Run("tap Play", "wait 2", "type letmecheat");
        FinishTable();
        Run("tap Next", "wait 2");
        // Finishing stage 20's last table leads to the outro; Skip goes on to the Gratz scene and
        // Continue to the main menu.
        Assert.Contains("scene: Outro", Shown());
        Run("tap Skip", "wait 1");
        Assert.Contains("scene: Gratz", Shown());
        Run("tap Continue", "wait 1");
        Assert.Contains("scene: MM", Shown());
    }

    [Fact]
    public void FiveFailedHandsOfferReplayNotNextOrShopAndReplayLevelAndShopGoOn()
    {
        NewPlayer();
        EnterStage(1);
        Run("type letmecheat");
        // A new player's first finished table offers ReplayLevel, which deals the same table, 1-1,
        // again.
        FinishTable();
        Run("tap ReplayLevel", "wait 1");
        Assert.Equal("1-1 Meadow Gate", Text(Shown(), "StageName"));
        FinishTable();
        // The Shop button also moves the stage on: back from the shop, Play deals table 1-2.
        Run("tap Shop", "wait 3");
        Assert.Contains("scene: Shop", Shown());
        Run("tap Back", "wait 3", "tap Play", "wait 2");
        Assert.Equal("1-2 Meadow Gate", Text(Shown(), "StageName"));
        Run("type letmecheat");
        // Tables 1-2 to 1-4 are finished here, with Next after each; together with the replayed
        // 1-1 and table 1-5 finished below, five tables have ended.
        for (int table = 2; table < 5; table++)
        {
            FinishTable();
            Run("tap Next", "wait 1");
        }
        FinishTable();
        string summary = Shown();
        // After the fifth table only Replay is offered: Next, Shop and ReplayLevel are all gone.
        Assert.Contains("Replay: button on", summary);
        Assert.DoesNotContain("Next:", summary);
        Assert.DoesNotContain("Shop:", summary);
        Assert.DoesNotContain("ReplayLevel:", summary);
        Run("tap Replay", "wait 3", "tap Play", "wait 2");
        Assert.Equal("1-1 Meadow Gate", Text(Shown(), "StageName"));
        // Replay starts the stage over at 1-1, and every entry in the stage's cardsLeft is back at
        // -1.
        Assert.All(PlayerManager.Instance.Player.GetCurrentStageResult().cardsLeft, left => Assert.Equal(-1, left));
    }

    [Fact]
    public void GoldAndExpAreAddedAndSavedWithExpCappedAtTheDragonLevel()
    {
        // Owning the shield and belt, with a hatched dragon 20 exp short of its cap.
        EnterDealtStage1(player =>
        {
            player.SetArtifact(Player.ARTIFACT_TYPE.SHIELD);
            player.SetArtifact(Player.ARTIFACT_TYPE.BELT);
            player.DragonLvl = 1;
            player.Exp = 980;
        });
        Taps(PerfectTable);
        Run("wait 0.5", "tap SummaryPanel", "wait 4");
        string screen = Shown();
        // 396 plus the shield's 10% is 435.6, shown as 436; the belt's 10% takes the 40 exp to 44.
        Assert.Equal("436", Text(screen, "LevelTotal"));
        Assert.Equal("(+10% Shield)", Text(screen, "LevelTotalNote"));
        Assert.Equal("44", Text(screen, "LevelExp"));
        Assert.Equal("(+10% Belt)", Text(screen, "LevelExpNote"));
        Assert.Equal("436", Text(screen, "YourGold"));
        // 980 + 44 = 1024, which is held at the cap of 1000.
        Assert.Equal("1000", Text(screen, "YourExp"));

        // After a restart on the same prefs file, the gold and exp read back are the values the
        // summary showed.
        Start();
        Run("wait 6");
        Assert.Equal(436, PlayerManager.Instance.Player.Gold);
        Assert.Equal(1000, PlayerManager.Instance.Player.Exp);
    }
}
