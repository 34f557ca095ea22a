// Issue 8's jobs: tutorials launched by the scenes' scripted triggers (once per player, one at a
// time), the scripted triggers and actions that no scene uses, and the cheats behind the key phrase.
using PathologicalGames;
using UnityEngine;
using Xunit;

public class TutorialCheatTests : HostDriver
{
    [Fact]
    public void TutorialShowsOncePerPlayerAndQueuedOnesFollowOneAtATimeAfterClose()
    {
        NewPlayer();
        EnterStage(1);
        // A new player's first stage opens with the LEARN tutorial.
        Assert.Contains("Tutorial_LEARN(Clone): text", Shown());

        // Ending the first table with cards left asks for two tutorials at once: failed, and the shop.
        Run("tap CloseTutorial", "wait 1", "type letmecheat", "key f9", "wait 1");
        // While both tutorials are asked for, only FAIL is shown; SHOP_BUTTON waits until FAIL is
        // closed, and after the second close no tutorial is left.
        string ended = Shown();
        Assert.Contains("Tutorial_FAIL", ended);
        Assert.DoesNotContain("Tutorial_SHOP_BUTTON", ended);
        Run("tap CloseTutorial", "wait 1");
        string queued = Shown();
        Assert.Contains("Tutorial_SHOP_BUTTON", queued);
        Assert.DoesNotContain("Tutorial_FAIL", queued);
        Run("tap CloseTutorial", "wait 1");
        Assert.DoesNotContain("Tutorial_", Shown());

        // LEARN was saved with the table's end; after a restart the stage resumes at its second
        // table, which has a wild card.
        Start();
        Run("wait 6");
        EnterStage(1);
        string again = Shown();
        Assert.DoesNotContain("Tutorial_LEARN", again);
        Assert.Contains("Tutorial_WILD_CARD", again);
    }

    [Fact]
    public void AceAsFoundationTheSecondTimeShowsTheCircleTutorial()
    {
        NewPlayer();
        // Seed 3 fixes the deal and the deck order, so the aces turn up at the same draws on every
        // run.
        Random.seed = 3;
        EnterStage(1);
        Run("tap CloseTutorial", "wait 1");
        // The first foundation card may already be an ace, which rank 1 counts.
        int aces = CardDeck.Instance.ActualFoundationCard.Definition.Rank == 1 ? 1 : 0;
        while (aces < 2)
        {
            Assert.DoesNotContain("Tutorial_CIRCLE", Shown());
            // The deck must not run out before the second ace; this also stops the loop once
            // nothing is left to draw.
            Assert.True(CardDeck.Instance.CardsCount > 0);
            Run("tap Deck", "wait 0.5");
            // Each draw puts a new foundation card in place; a sprite name starting with "A"
            // counts it as an ace.
            if (Shown().Contains("Foundation(Clone): sprite \"A"))
                aces++;
        }
        // The CIRCLE tutorial must appear right after the second ace, having been checked absent
        // before every draw.
        Assert.Contains("Tutorial_CIRCLE", Shown());
    }

    // A trigger on its own object with a SAS_Debug action that logs message when launched.
    static T Trigger<T>(string message) where T : Abstract_SAS_Trigger
    {
        // The trigger goes on the debug action's own GameObject, with its action field set to that
        // SAS_Debug. Callers run this inside World.Build, so any fields they set afterwards are in
        // place before Awake and OnEnable run.
        SAS_Debug debug = SceneKit.Add<SAS_Debug>(message);
        debug.message = message;
        T trigger = debug.gameObject.AddComponent<T>();
        trigger.action = debug;
        return trigger;
    }

    [Fact]
    public void CardTakenDuringComboFiresOnlyForCardsTakenWhileTheComboIsOn()
    {
        World.Build(() =>
        {
            // The CardManager's comboCardStreak sets how many takes in a row turn the combo on.
            SceneKit.Add<CardManager>("CardManager");
            Trigger<SAS_Trigger_CardTakenDuringCombo>("taken in combo");
        });
        // The loop posts comboCardStreak − 1 takes, one short of the streak, and none of them
        // launches the trigger. The next take starts the combo and counts itself: with a streak of
        // 3, takes 1 and 2 log nothing while takes 3 and 4 log once each.
        for (int i = 1; i < CardManager.Instance.comboCardStreak; i++)
            World.Post("CardTaken");
        Assert.DoesNotContain("taken in combo", World.Log);
        World.Post("CardTaken");
        World.Post("CardTaken");
        Assert.Equal(2, World.Log.FindAll(l => l == "taken in combo").Count);
        // A deck draw ends the combo, so the take after it adds no log line.
        World.Post("DeckCardDrawn");
        World.Post("CardTaken");
        Assert.Equal(2, World.Log.FindAll(l => l == "taken in combo").Count);
    }

    [Fact]
    public void HatchingTheDragonInTheShopShowsItsSkillsTutorial()
    {
        // LastStageIndex is set to 2 on the new player before the shop is entered; no tutorial may
        // show until the egg is tapped.
        NewPlayer().LastStageIndex = 2;
        EnterShop();
        Assert.DoesNotContain("Tutorial_", Shown());
        Run("tap Egg", "wait 1");
        Assert.Contains("Tutorial_DRAGON_SKILLS(Clone): text", Shown());
    }

    [Fact]
    public void LevelStartsEndsFiresOnTheChosenEvent()
    {
        World.Build(() =>
        {
            // The flags are set inside Build, so they are in place before the trigger's Awake and
            // OnEnable; only the level-end event is chosen.
            SAS_Trigger_LevelStartsEnds trigger = Trigger<SAS_Trigger_LevelStartsEnds>("level event");
            trigger.onLevelStart = false;
            trigger.onLevelEnd = true;
        });
        World.Post("LevelStarted");
        Assert.DoesNotContain("level event", World.Log);
        World.Post("LevelEnded");
        Assert.Contains("level event", World.Log);
    }

    [Fact]
    public void SimpleActionsLogLowerQualityDespawnAndDestroy()
    {
        SAS_Debug warn = null, error = null;
        SAS_DecreaseQuality quality = null;
        SAS_DespawnObject despawn = null;
        SAS_DestroyObject destroy = null;
        Transform prefab = null;
        World.Build(() =>
        {
            // The pool is looked up by the name Misc in PoolManager.Pools, which happens only
            // after the build has run its Awake, so the spawn comes after Build.
            SceneKit.Add<SpawnPool>("Misc").poolName = "Misc";
            prefab = SceneKit.Prefab("Spark").transform;
            // Neither debug action is given a message, so both log the default "debug message"
            // after their level's prefix.
            warn = SceneKit.Add<SAS_Debug>("Warn");
            warn.level = SAS_Debug.DEBUG_LEVEL.WARNING;
            error = SceneKit.Add<SAS_Debug>("Error");
            error.level = SAS_Debug.DEBUG_LEVEL.ERROR;
            quality = SceneKit.Add<SAS_DecreaseQuality>("Quality");
            despawn = SceneKit.Add<SAS_DespawnObject>("Despawn");
            destroy = SceneKit.Add<SAS_DestroyObject>("Destroy");
            destroy.inst = SceneKit.Obj("Doomed");
        });
        despawn.inst = PoolManager.Pools["Misc"].Spawn(prefab);
        bool qualityDone = false;
        // The handler is attached before Launch so the done event is not missed.
        quality.OnDone += action => qualityDone = true;
        warn.Launch();
        error.Launch();
        quality.Launch();
        despawn.Launch();
        destroy.Launch();
        // One frame lets deferred work finish, Unity's Destroy among it, before the objects are
        // checked.
        Engine.Step();
        Assert.Contains("Warning: debug message", World.Log);
        Assert.Contains("Error: debug message", World.Log);
        Assert.Contains(World.Log, l => l.StartsWith("quality: "));
        Assert.True(qualityDone);
        // The despawned instance is inactive and no longer counted as spawned by the pool.
        Assert.False(despawn.inst.gameObject.activeSelf);
        Assert.False(PoolManager.Pools["Misc"].IsSpawned(despawn.inst));
        Assert.Null(GameObject.Find("Doomed"));
    }

    [Fact]
    public void ProgressFromTimerFillsItsSliderOverItsTimeThenReportsFinished()
    {
        ProgressFromTimer progress = null;
        World.Build(() =>
        {
            progress = SceneKit.Add<ProgressFromTimer>("Progress");
            progress.slider = SceneKit.Add<UISlider>("Slider");
            // With a time of 2 s, the slider should be near half after 1 s; the range allows for
            // the frame steps.
            progress.time = 2f;
        });
        bool finished = false;
        // The handler is subscribed before StartTimer, and the slider must start at 0.
        progress.OnFinished += () => finished = true;
        progress.StartTimer();
        Assert.Equal(0f, progress.slider.sliderValue);
        Engine.RunFor(1f);
        Assert.InRange(progress.slider.sliderValue, 0.45f, 0.55f);
        Assert.False(finished);
        // 1.1 s more passes the 2 s mark, where the slider is exactly 1 and OnFinished has run.
        Engine.RunFor(1.1f);
        Assert.Equal(1f, progress.slider.sliderValue);
        Assert.True(finished);
    }

    [Fact]
    public void CheatKeysDoNothingUntilThePhraseIsTypedThenEachWorks()
    {
        // A level-1 dragon adds the SKILLS tutorial after LEARN; both are closed so that nothing
        // on screen changes during the comparison.
        Dragon(NewPlayer(), 1);
        EnterStage(1);
        Run("tap CloseTutorial", "wait 1");
        Assert.Contains("Tutorial_SKILLS", Shown());
        Run("tap CloseTutorial", "wait 1");

        string before = Shown();
        // Every key from f1 to f10 is pressed before the phrase is typed; a second later the
        // screen must be exactly as before.
        for (int f = 1; f <= 10; f++)
            Run("key f" + f);
        Run("wait 1");
        Assert.Equal(before, Shown());

        // f4 adds a mana of each colour, and one mana against the cost of 8 puts the first bar at
        // 0.125, shown as 0.13; the wild card on screen comes with f7.
        Run("type letmecheat", "key f7", "key f4");
        string on = Shown();
        Assert.Contains("CheatInfo: text \"Cheats on:", on);
        Assert.Matches("WildCard\\d+: sprite \"W", on);
        Assert.Contains("SpellProgress1: slider 0.13", on);

        // One undo is allowed: used up, the button stays off; f8 allows another.
        Run("tap Deck", "wait 0.5", "tap Undo", "wait 0.5");
        // Cards are drawn until the deck is empty; with the one undo already used, Finish turns on
        // and Undo stays off.
        while (CardDeck.Instance.CardsCount > 0)
            Run("tap Deck", "wait 0.4");
        string empty = Shown();
        Assert.Contains("Finish: button on", empty);
        Assert.Contains("Undo: button off", empty);
        Assert.DoesNotContain("DeckCard5", empty);
        // f8 turns Undo back on and f1 refills the deck, so Finish goes off and DeckCard5 shows
        // again.
        Run("key f1", "key f8");
        string refilled = Shown();
        Assert.Contains("Finish: button off", refilled);
        Assert.Contains("DeckCard5: sprite", refilled);
        Assert.Contains("Undo: button on", refilled);

        // The remaining keys are pressed and f9 ends the level; eight seconds let the summary
        // reach its final values.
        Run("key f2", "key f3", "key f5", "key f6", "key f10", "key f9", "wait 8");
        string summary = Shown();
        Assert.Contains("LevelScore: text \"50\"", summary);
        Assert.Contains("Multiplier: text \"x1.1\"", summary);

        // What the cheats gave was saved with the level's end: the map and shop show it after a restart.
        Start();
        Run("wait 7", "tap Play", "wait 3");
        string map = Shown();
        Assert.Contains("Stage20: sprite \"Map_Stage\"", map);
        Assert.Contains("Gold: text \"1055\"", map);
        Run("tap Shop", "wait 3");
        Assert.Contains("Exp: text \"100/1000\"", Shown());
    }
}
