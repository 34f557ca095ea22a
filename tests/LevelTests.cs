// Issue 5's jobs, played through GameHost from a new player: the loading screen, the table, the deck,
// undo, tools and obstructions, wild cards, streaks and combos, and the level's end. Deals are fixed by
// seeding UnityEngine.Random just before the table is dealt.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LevelTests : HostDriver
{
    static int Backs(string screen)
    {
        return Regex.Matches(screen, "CardBack(#\\d+)?: sprite").Count;
    }

    // With cheats on, f9 ends the level; the summary's Next deals the stage's next table.
    void EndLevelAndDealNext(int seed)
    {
        Run("key f9", "wait 1");
        UnityEngine.Random.seed = seed;
        Run("tap Next", "wait 1");
    }

    // The obstructed card, a head facing the player, takes no tap until the tool is taken, which
    // clears it with its sound.
    void AssertToolOpens(string card, string tool, string sound)
    {
        Assert.Contains(card + " does not take taps now (disabled)", Logged("tap " + card));
        List<string> log = Logged("tap " + tool, "wait 0.5", "tap " + card);
        Assert.Contains("sound: " + sound, log);
        Assert.Equal("sound: CardRejected", log.Last());
    }

    [Fact]
    public void LoadingFillsTheBarShowsTheTaleOnlyFromTheMapAndPlayStartsTheStage()
    {
        NewPlayer().SetArtifact(Player.ARTIFACT_TYPE.GLOVES);
        Run("wait 1", "tap Play", "wait 3", "tap Stage1", "tap Stage1", "wait 1");
        string loading = Shown();
        Assert.Matches("LoadingProgress: slider 0\\.[0-9]", loading);
        Assert.Contains("FairyTale: text \"The journey starts at the edge of a quiet meadow.\"", loading);
        Assert.Contains("LoadingLabel: text \"Loading...\"", loading);
        Assert.Contains("Play: button off", loading);

        Run("wait 4");
        string loaded = Shown();
        Assert.Contains("LoadingProgress: slider 1.00", loaded);
        Assert.Contains("LoadingBackground: texture \"lvl1_background\"", loaded);
        Assert.DoesNotContain("LoadingLabel", loaded);
        Assert.Contains("Play: button on", loaded);

        Run("tap Play", "wait 2");
        string level = Shown();
        Assert.DoesNotContain("LoadingProgress", level);
        Assert.Contains("StageName: text \"1-1 Meadow Gate\"", level);
        Assert.Matches("Foundation\\(Clone\\): sprite \"\\w+\"", level);
        Assert.Equal(8 + 12 + 5 - 1, CardDeck.Instance.CardsCount);

        // Back from the shop the loading screen tells no tale.
        Run("type letmecheat", "key f9", "wait 1", "tap Shop", "wait 3", "tap Back", "wait 6");
        string again = Shown();
        Assert.Contains("Play: button on", again);
        Assert.DoesNotContain("FairyTale", again);
    }

    [Fact]
    public void TableTakesAFreeCardOneRankFromTheFoundationAndRejectsAnyOther()
    {
        EnterDealtStage1();
        string table = Shown();
        Assert.Contains("Foundation(Clone): sprite \"AS\"", table);
        Assert.Equal(new[] { "10C", "7D", "QS", "KD", "4H" }, Faces(table));
        Assert.Equal(3, Backs(table));

        Assert.Contains("sound: CardRejected", Logged("tap 10C"));
        Assert.Equal(table, Shown());

        // Each taken card spins in flight, whichever way it turns (KD one way, QS the other).
        foreach (string card in new[] { "KD", "QS" })
        {
            Transform face = GameObject.Find(card).GetComponent<CardAnimator>().anim.transform;
            Run("tap " + card, "wait 0.15");
            Assert.InRange(face.localEulerAngles.z, 90f, 270f);
            Run("wait 0.35");
        }
        string after = Shown();
        Assert.Contains("Foundation(Clone): sprite \"QS\"", after);
        Assert.Equal(new[] { "10C", "7D", "4H", "8H" }, Faces(after));
        Assert.Equal(2, Backs(after));
    }

    [Fact]
    public void DeckDrawsUntilEmptyThenTakesNoTapsAndFinishEndsTheLevel()
    {
        EnterDealtStage1();
        Taps("Deck");
        Assert.Equal(18, CardDeck.Instance.CardsCount);
        Assert.DoesNotContain("Foundation(Clone): sprite \"AS\"", Shown());

        Taps(Enumerable.Repeat("Deck", 17).ToArray());
        Assert.Contains("Finish: button off", Shown());
        Taps("Deck");
        string empty = Shown();
        Assert.Contains("Finish: button on", empty);
        Assert.DoesNotContain("DeckCard1", empty);
        Assert.Contains("Deck does not take taps now (disabled)", Logged("tap Deck"));

        Run("tap Finish", "wait 1");
        Assert.Contains("SummaryPanel", Shown());
        StageResult saved = PlayerManager.Instance.Player.GetStageResult(1);
        Assert.Equal(8, saved.cardsLeft[0]);
        Assert.Equal(2, saved.LastTableIndex);
    }

    [Fact]
    public void UndoTakesBackTakesAndDrawsAsOftenAsMaxUsesAllows()
    {
        EnterDealtStage1(player => player.SetArtifact(Player.ARTIFACT_TYPE.BOOTS));
        Assert.Contains("Undo: button off", Shown());
        Taps("KD");
        Assert.Contains("Undo: button on", Shown());
        Taps("Undo");
        string undone = Shown();
        Assert.Contains("Foundation(Clone): sprite \"AS\"", undone);
        Assert.Contains("KD", Faces(undone));
        Assert.Contains("Undo: button off", undone);

        Taps("Deck", "Undo");
        Assert.Equal(19, CardDeck.Instance.CardsCount);
        Assert.Contains("Foundation(Clone): sprite \"AS\"", Shown());
        // The boots give 1 + 2 undos: the third is the last.
        Taps("Deck", "Undo", "Deck");
        Assert.Contains("Undo: button off", Shown());
    }

    [Fact]
    public void ToolsOpenStonesBushesAndThornsWithEffectAndSound()
    {
        NewPlayer();
        EnterStage(1);
        Run("type letmecheat", "key f10", "tap Menu", "tap BackToMenu", "wait 2");
        UnityEngine.Random.seed = 7;
        EnterStage(4);
        Run("type letmecheat");
        // 4-1: the stone on 3H holds until the hammer comes.
        Taps("6D", "5S", "6H");
        Assert.Contains("3H: sprite \"Card_Stone\"", Shown());
        AssertToolOpens("3H", "Hammer", "Card_RemoveStone");
        Assert.Contains(Engine.ActiveObjects(), g => g.name == "StoneDestroyEffect(Clone)");

        // 4-2: bushes need all three swords; W9 and the sword over the bushed 10S uncover it.
        EndLevelAndDealNext(7);
        Taps("W9", "Sword#3", "Sword");
        AssertToolOpens("10S", "Sword", "Card_RemoveBush");

        // 4-3: thorns need the shield.
        EndLevelAndDealNext(7);
        Taps("6H", "5S");
        AssertToolOpens("2H", "Shield", "Card_RemoveThorns");
    }

    [Fact]
    public void WildCardJoinsTheRowPlaysAsFoundationUndoablyAndCarriesOver()
    {
        EnterDealtStage1();
        Run("type letmecheat");
        EndLevelAndDealNext(1);
        Taps("W4");
        string taken = Shown();
        Assert.Contains("Foundation(Clone): sprite \"6H\"", taken);
        Assert.Contains("WildCard4: sprite \"W4\"", taken);

        // 7H, next to the old foundation, tapped while the wild card flies is not taken onto it.
        Run("tap WildCard4", "tap 7H", "wait 0.5");
        string played = Shown();
        Assert.Contains("Foundation(Clone): sprite \"W4\"", played);
        Assert.DoesNotContain("WildCard4", played);
        Assert.Contains("CardFace#2: sprite \"7H\"", played);
        Taps("Undo");
        string undone = Shown();
        Assert.Contains("Foundation(Clone): sprite \"6H\"", undone);
        Assert.Contains("WildCard4: sprite \"W4\"", undone);

        EndLevelAndDealNext(1);
        string next = Shown();
        Assert.Contains("StageName: text \"1-3 Meadow Gate\"", next);
        Assert.Contains("WildCard4: sprite \"W4\"", next);
    }

    [Fact]
    public void FiveCardsWithoutADrawTurnTheComboOnForMoreGoldUntilUndoOrTheNextDraw()
    {
        NewPlayer();
        UnityEngine.Random.seed = 2;
        EnterStage(1);
        Run("tap CloseTutorial");
        Taps("Deck", "Deck", "Deck", "Deck", "KS", "AH", "2H", "3S");
        Assert.False(CardManager.Instance.ComboActive);
        Assert.Equal(40, CardManager.Instance.Gold);
        Taps("2D");
        Assert.True(CardManager.Instance.ComboActive);
        Assert.Equal(60, CardManager.Instance.Gold);
        // Undo takes the combo card's points back.
        Taps("Undo");
        Assert.False(CardManager.Instance.ComboActive);
        Assert.Equal(40, CardManager.Instance.Gold);
        Taps("2D");
        Assert.True(CardManager.Instance.ComboActive);
        // The ace tutorial came first; the combo's follows it.
        Run("tap CloseTutorial", "wait 1");
        Assert.Contains("Combo! Every card taken until the next deck card earns more gold.", Shown());
        Taps("Deck");
        Assert.False(CardManager.Instance.ComboActive);
    }

    [Fact]
    public void LastCardSavesAndEndsTheLevelAndMenuLeavesForTheMainMenu()
    {
        EnterDealtStage1();
        Run("tap Menu");
        Assert.Contains("LeaveQuestion: text \"Leave the level?\"", Shown());
        Run("tap Continue");
        Assert.DoesNotContain("LeaveQuestion", Shown());

        Taps(PerfectTable);
        string summary = Shown();
        Assert.Contains("SummaryPanel", summary);
        Assert.Contains("HandPerfect(Clone)", summary);
        Player player = PlayerManager.Instance.Player;
        Assert.Equal(0, player.GetStageResult(1).cardsLeft[0]);
        Assert.Equal(2, player.GetStageResult(1).LastTableIndex);
        Assert.True(player.Gold > 0);
        // The summary's panel lies in front of the level.
        Assert.Contains("Undo does not take taps now (covered by SummaryPanel)", Logged("tap Undo"));

        Run("tap Next", "wait 1");
        Assert.Contains("StageName: text \"1-2 Meadow Gate\"", Shown());
        Run("tap Menu", "tap BackToMenu");
        Assert.DoesNotContain("Foundation(Clone)", Shown());
        Run("wait 3");
        Assert.Contains("scene: MM", Shown());
    }
}
