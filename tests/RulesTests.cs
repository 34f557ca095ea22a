// The table's rules and score: joining cards, free positions, undo, take rule, totals, stage progress.
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds small scenes with World.Build and SceneKit and drives single components directly, without
/// GameHost; the constructor resets World before each test.
/// </summary>
public class RulesTests
{
    public RulesTests()
    {
        World.Reset();
    }

    [Theory]
    [InlineData(5, 6, true)]
    [InlineData(13, 1, true)]
    [InlineData(5, 5, false)]
    [InlineData(5, 7, false)]
    public void RanksOneApartJoinAndAceJoinsKing(int rank, int foundation, bool joins)
    {
        // The & of two definitions tells whether they join: ranks 5 and 6 do, king 13 and ace 1
        // wrap round, while equal ranks or a gap of two do not.
        Assert.Equal(joins, World.Def(rank, CardDefinition.CARD_COLOR.CLUBS) & World.Def(foundation));
    }

    [Fact]
    public void PositionIsHeadWhenAllCoveringCardsAreTakenAndTailWhenAllBelowAre()
    {
        CardPosition a = null, b = null, c = null;
        World.Build(() =>
        {
            a = SceneKit.Add<CardPosition>("A");
            b = SceneKit.Add<CardPosition>("B");
            c = SceneKit.Add<CardPosition>("C");
            c.predecessors = new[] { a, b };
        });
        // C is covered by A and B; connections are read from predecessors only after
        // RefreshConnections runs on every position.
        foreach (CardPosition p in new[] { a, b, c })
            p.RefreshConnections();

        Assert.True(a.IsHead && b.IsHead && c.IsTail);
        Assert.False(c.IsHead || a.IsTail);
        // Valid = false stands for a taken card: C becomes a head only when both A and B are gone,
        // and A becomes a tail once C is gone.
        a.Valid = false;
        Assert.False(c.IsHead);
        b.Valid = false;
        Assert.True(c.IsHead);
        c.Valid = false;
        Assert.True(a.IsTail);
    }

    [Fact]
    public void ObstructedPositionIsVulnerableOnlyWithItsTool()
    {
        CardPosition p = null;
        World.Build(() => { SceneKit.Add<Inventory>("Inventory"); p = SceneKit.Add<CardPosition>("P"); });
        Inventory inventory = Inventory.Instance;
        p.isStoned = p.isBushed = p.isThorned = true;
        inventory.HaveHammer = inventory.HaveShield = true;
        // With all three obstructions a position needs the hammer, the shield and swordsNeeded
        // swords; one sword short, or either other tool missing, keeps it guarded.
        inventory.Swords = inventory.swordsNeeded - 1;
        Assert.False(p.Vulnerable);
        inventory.Swords++;
        Assert.True(p.Vulnerable);
        inventory.HaveShield = false;
        Assert.False(p.Vulnerable);
        inventory.HaveShield = true;
        inventory.HaveHammer = false;
        Assert.False(p.Vulnerable);
    }

    /// <summary>
    /// Logs +name on Execute and -name on Undo so the test can read the order of calls.
    /// </summary>
    class Command : ICommand
    {
        public List<string> log;
        public string name;
        public void Execute() { log.Add("+" + name); }
        public void Undo() { log.Add("-" + name); }
    }

    [Fact]
    public void UndoTakesBackNewestFirstOnePerActionAndAtMostMaxUses()
    {
        World.Build(() =>
        {
            SceneKit.Add<UndoManager>("UndoManager");
            SceneKit.Add<BottomPanelDirector>("BottomPanelDirector");
            SceneKit.Add<CardManager>("CardManager");
            SceneKit.Add<Wizard>("Wizard");
        });
        UndoManager undo = UndoManager.Instance;
        float delay = BottomPanelDirector.Instance.actionDelay;
        List<string> log = new List<string>();
        undo.MaxUses = 2;
        foreach (string name in new[] { "a", "b", "c" })
            undo.Execute(new Command { log = log, name = name });

        undo.Undo();
        // The second undo at the same moment adds nothing, and each later undo first waits out
        // actionDelay.
        undo.Undo();
        Assert.Equal(new[] { "+a", "+b", "+c", "-c" }, log);
        Engine.RunFor(delay);
        // A card executed lately blocks undo until cardExecutedDuration has run out as well.
        CardManager.Instance.CardExecutedLately = true;
        undo.Undo();
        Assert.Equal(4, log.Count);
        Engine.RunFor(CardManager.Instance.cardExecutedDuration + delay);
        undo.Undo();
        Assert.Equal("-b", log[4]);
        Engine.RunFor(delay);
        // MaxUses 2 is spent on c and b, so a third undo does nothing though a remains.
        undo.Undo();
        Assert.Equal(5, log.Count);

        // Reset turns undo off until a new command is executed.
        undo.Reset();
        Assert.False(undo.UndoAvailable);
        undo.Execute(new Command { log = log, name = "d" });
        Assert.True(undo.UndoAvailable);
    }

    [Fact]
    public void InventoryUndoRestoresWhatEachTakenCardGave()
    {
        World.Build(() => SceneKit.Add<Inventory>("Inventory"));
        Inventory inventory = Inventory.Instance;
        // Each change made before a CardTaken belongs to that take: undoing the third take leaves
        // the hammer, the second removes it, the first takes back the sword.
        World.Post("LevelStarted");
        inventory.Swords++;
        World.Post("CardTaken");
        inventory.HaveHammer = true;
        World.Post("CardTaken");
        World.Post("CardTaken");

        World.Post("UndoCardTaken");
        Assert.True(inventory.HaveHammer);
        World.Post("UndoCardTaken");
        Assert.False(inventory.HaveHammer);
        Assert.Equal(1, inventory.Swords);
        World.Post("UndoCardTaken");
        Assert.Equal(0, inventory.Swords);
    }

    static bool CanTake(CardPosition position, int rank)
    {
        // A throwaway card with one sprite as both face and cover, at the given position, with
        // only its rank set, is handed to CanCardBeTaken.
        Card card = SceneKit.Add<Card>("Card");
        card.faceSprite = card.coverSprite = card.gameObject.AddComponent<UISprite>();
        card.CardPosition = position;
        card.Definition = World.Def(rank);
        return CardManager.Instance.CanCardBeTaken(card);
    }

    [Fact]
    public void CardIsTakenNextToTheFoundationOrWhenWildOrSpecial()
    {
        CardPosition p = null;
        World.Build(() =>
        {
            SceneKit.Add<CardManager>("CardManager");
            SceneKit.Add<SpawnPool>("Cards").poolName = "Cards";
            SceneKit.Add<FoundationCardPosition>("FoundationCardPosition");
            FoundationCard foundation = SceneKit.Prefab<FoundationCard>("FoundationCard");
            foundation.faceSprite = foundation.coverSprite = foundation.gameObject.AddComponent<UISprite>();
            foundation.gameObject.AddComponent<FoundationCardAnimator>();
            Croupier croupier = SceneKit.Add<Croupier>("Croupier");
            croupier.foundationCardPrefab = foundation.transform;
            // Rank 5 is the only definition, so the card drawn to the foundation below is a 5.
            croupier.cardDefinitions = croupier.wildCardDefinitions = new[] { World.Def(5) };
            CardDeck deck = SceneKit.Add<CardDeck>("CardDeck");
            deck.cardsCount = 2;
            deck.deckCards = new UISprite[0];
            p = SceneKit.Add<CardPosition>("P");
        });
        Croupier.Instance.NewDeck();
        CardDeck.Instance.ExecuteDrawCard();

        // 6 is one from the foundation's 5, while 5 and 9 are not; a wild position, or one holding
        // the hammer, takes the 9 too.
        Assert.True(CanTake(p, 6));
        Assert.False(CanTake(p, 5) || CanTake(p, 9));
        p.isWild = true;
        Assert.True(CanTake(p, 9));
        p.isWild = false;
        p.isHammer = true;
        Assert.True(CanTake(p, 9));
    }

    // The score keepers of a table with two cards left, after LevelStarted.
    static CardManager Table()
    {
        World.Build(() =>
        {
            SceneKit.Add<CardManager>("CardManager");
            SceneKit.Add<MasterLevelManager>("MasterLevelManager");
            SceneKit.Add<WildCardInventory>("WildCardInventory");
            SceneKit.Add<SpellManager>("SpellManager");
            SceneKit.Add<CardPosition>("Left1");
            SceneKit.Add<CardPosition>("Left2");
        });
        World.Post("LevelStarted");
        return CardManager.Instance;
    }

    [Fact]
    public void LevelTotalIsGoldPlusBonusTimesMultiplierAndTheShieldAddsItsShare()
    {
        // Trace: three takes give 3 x cardGold plus the cheated 7; the multiplier is 1 + 0.5 plus
        // three streak cards; one tail and one spell earn the exp.
        Player player = World.Immortals();
        CardManager score = Table();
        for (int i = 0; i < 3; i++)
            World.Post("CardTaken");
        World.Post("TailCardTaken");
        World.Post("SpellCast");
        score.CheatAddGold(7);
        score.CheatAddMultiplier(0.5f);

        Assert.Equal(3 * score.cardGold + 7, score.Gold);
        Assert.Equal(1.5f + 3 * score.multiplierPerStreakCard, score.Multiplier, 4);
        // Two positions remain valid, so the bonus counts HAND_FAIL_CARDS_LEFT less 2 cards.
        Assert.Equal((Hand.HAND_FAIL_CARDS_LEFT - 2) * score.bonusPerCard, score.Bonus);
        float total = (score.Gold + score.Bonus) * score.Multiplier;
        Assert.Equal(Mathf.RoundToInt(total), score.LevelTotal);
        Assert.Equal(score.expPerColumn + score.expPerSpell, score.LevelExp);
        // Owning the bonus gold artifact multiplies the unrounded total by equipBonusMult before
        // rounding.
        player.SetArtifact(EquipManager.Instance.bonusGoldArtifact);
        Assert.Equal(Mathf.RoundToInt(total * score.equipBonusMult), score.LevelTotal);

        // With no cards left the bonus counts all HAND_FAIL_CARDS_LEFT cards; a new LevelStarted
        // clears gold and multiplier.
        foreach (CardPosition position in MasterLevelManager.Instance.CardPositions)
            position.Valid = false;
        Assert.Equal(Hand.HAND_FAIL_CARDS_LEFT * score.bonusPerCard, score.Bonus);
        World.Post("LevelStarted");
        Assert.Equal(0, score.Gold);
        Assert.Equal(1f, score.Multiplier);
    }

    [Fact]
    public void SaverRecordsTheTableAndOpensTheNextStageOnlyFromTheNewest()
    {
        Player player = World.Immortals();
        PlayerManager.Instance.CreateNewPlayer("Ann");
        int total = Table().LevelTotal;
        FinishedLevelSaver saver = new FinishedLevelSaver();
        StageResult stage = player.GetStageResult(1);
        // The save writes cardsLeft at LastTableIndex - 1 (table 3 goes to index 2), advances the
        // index, and adds the table's total to both stage and player gold.
        stage.LastTableIndex = 3;
        saver.Save();
        Assert.Equal(2, stage.cardsLeft[2]);
        Assert.Equal(4, stage.LastTableIndex);
        Assert.False(stage.Finished);
        Assert.Equal(total, stage.StageGold);
        Assert.Equal(total, player.Gold);

        // At table index 10 the save finishes the stage and opens stage 2; replaying stage 1 and
        // finishing it again leaves LastStageIndex at 2.
        stage.LastTableIndex = 10;
        saver.Save();
        Assert.True(stage.Finished && stage.CurrentlyDone);
        Assert.Equal(2, player.LastStageIndex);
        stage.Replay();
        stage.LastTableIndex = 10;
        saver.Save();
        Assert.Equal(2, player.LastStageIndex);

        // Finishing stage 20 leaves LastStageIndex at 20, and after SetCurrentPlayer for Ann the
        // CurrentStageIndex is still 20.
        player.CurrentStageIndex = player.LastStageIndex = 20;
        player.GetStageResult(20).LastTableIndex = 10;
        saver.Save();
        Assert.Equal(20, player.LastStageIndex);
        PlayerManager.Instance.SetCurrentPlayer("Ann");
        Assert.Equal(20, player.CurrentStageIndex);
    }
}
