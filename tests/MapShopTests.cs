// Issue 4's jobs: the map, buying artifacts, their effects in a level, the dragon egg and skills.
using System;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from the new player Ann made by NewPlayer, sets Player fields directly where
/// playing up to them would take long, and reads results from the screen text and from the saved
/// profile.
/// </summary>
public class MapShopTests : HostDriver
{
    static string Saved()
    {
        // Ann's profile is kept under the PlayerPrefs key Player_Ann as Base64 of UTF-8 text;
        // decoding it lets tests search for fragments such as "gold":0. A missing or non-Base64
        // value makes Convert throw.
        return Encoding.UTF8.GetString(Convert.FromBase64String(PlayerPrefs.GetString("Player_Ann")));
    }

    static Vector3 At(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    static int Number(string screen, string name)
    {
        // Text gives null when the label is not shown, and int.Parse then throws, so a missing
        // label fails the test.
        return int.Parse(Text(screen, name));
    }

    [Fact]
    public void MapOpensUnlockedStagesSelectsThenStartsAndReplaysAClearedStage()
    {
        // Stages 1 and 2 cleared, then Next (no short player path: twenty tables to clear).
        Player player = NewPlayer();
        for (int stage = 1; stage <= 2; stage++)
        {
            StageResult cleared = player.GetStageResult(stage);
            cleared.Finished = cleared.CurrentlyDone = true;
            cleared.LastTableIndex = 11;
        }
        player.LastStageIndex = player.CurrentStageIndex = 3;
        player.Gold = 1234;
        Run("wait 1", "tap Play", "wait 1.5");
        // Gold shown 1.5 seconds in must lie strictly between 0 and 1234: the counter has started
        // but not yet reached the player's gold, which the map later shows in full.
        Assert.InRange(Number(Shown(), "Gold"), 1, 1233);
        Run("tap Menu", "wait 2");
        Assert.Contains("Welcome", Shown());
        Run("tap Play", "wait 3");
        string map = Shown();
        Assert.Contains("Gold: text \"1234\"", map);
        Assert.Contains("Stage3: sprite \"Map_Stage\"", map);
        Assert.Contains("Stage4: sprite \"Map_StageLocked\"", map);
        // The arrow marks the selected stage 7 units to its left; here that is stage 3, the
        // current one.
        Assert.Equal(At("Stage3").x - 7, At("Arrow").x);
        Assert.NotEqual(At("P0"), At("Bird"));
        Run("wait 3");
        Assert.Equal(At("P4"), At("Bird"));

        // Stage4 is locked and refuses its tap; single taps on Stage1 and then Stage2 only move
        // the selection, which ends on stage 2.
        Assert.Contains("Stage4 does not take taps now (disabled)", Logged("tap Stage4", "tap Stage1", "tap Stage2", "wait 0.5"));
        Assert.Equal(At("Stage2").x - 7, At("Arrow").x);
        // A second tap on the selected stage starts it, as in EnterStage, and five seconds on the
        // save holds currentStageIndex 2.
        Run("tap Stage2", "wait 5");
        Assert.Contains("\"currentStageIndex\":2,", Saved());
        Assert.Contains("FairyTale: text", Shown());
        Run("tap Play", "wait 2");
        // Stage 2 replays from its first table.
        Assert.Contains("StageName: text \"2-1 ", Shown());
    }

    [Fact]
    public void SkillsAreOfferedAtTheExpCapChosenConfirmedAndShown()
    {
        // Hatched as the egg test does it; a dragon of level 0 is at its exp cap of 0.
        Player player = NewPlayer();
        player.DragonHatched = true;
        EnterShop();
        Assert.Contains("Skill1Arrow", Shown());
        Run("tap Skill1");
        string choice = Shown();
        Assert.Contains("TitleA: text \"Fire Claw\"", choice);
        Assert.Contains("DescriptionB: text \"Smashes up to three", choice);
        Assert.Contains("SkillB: sprite \"Spell_ice_claw\"", choice);
        Run("tap SkillCancel");
        Assert.DoesNotContain("ChooseWindow", Shown());
        // A second tap on what lies behind an open window is refused.
        Run("tap Skill1", "tap SkillB", "tap SkillB", "tap Reconsider");
        string back = Shown();
        Assert.Contains("ChooseWindow", back);
        // After Reconsider the choose window is still open but offers no Confirm, so a skill must
        // be picked again.
        Assert.DoesNotContain("Confirm", back);
        Assert.Contains("Skill1 does not take taps now (covered by ChoosePanel)", Logged("tap Skill1"));
        Run("tap SkillA", "tap Confirm", "wait 0.5");
        string learned = Shown();
        Assert.Contains("Skill1: sprite \"Spell_fire_claw\"", learned);
        Assert.Contains("Exp: text \"0/1000\"", learned);
        Assert.Contains("\"dragonLvl\":1", Saved());
        // Fire Claw, skill A of level 1, is stored as 0, the value Dragon's formula 2 * l - 2
        // gives for l = 1.
        Assert.Contains("\"spells\":[0,8,8,8]", Saved());
        Run("tap Skill1");
        Assert.Contains("InfoTitle: text \"Fire Claw\"", Shown());
        Run("tap CloseInfo");

        // Each pass sets exp to the cap of the level just reached (for level 2, caps[0] = 1000,
        // the cap shown after level 1), waits for the offer arrow and learns that level's B skill.
        int[] caps = { 1000, 3000, 6000 };
        for (int level = 2; level <= 4; level++)
        {
            player.Exp = caps[level - 2];
            Run("wait 4.5");
            string offer = Shown();
            Assert.Contains("Exp: text \"" + caps[level - 2] + "/" + caps[level - 2] + "\"", offer);
            Assert.Contains("Skill" + level + "Arrow", offer);
            Run("tap Skill" + level, "tap SkillB", "tap Confirm", "wait 0.5");
        }
        string max = Shown();
        Assert.Contains("Exp: text \"MAX\"", max);
        Assert.Contains("Skill4: sprite \"Spell_ice_breath\"", max);
        // By Dragon's formula the B skills of levels 2, 3 and 4 are 2 * l - 1, that is 3, 5 and 7,
        // after the A skill 0 of level 1.
        Assert.Contains("\"spells\":[0,3,5,7]", Saved());
    }

    [Fact]
    public void ArtifactsEnlargeTheDeckAddUndoStepsLowerManaAndAddATenthToGoldAndExp()
    {
        // All bought, as the shop test buys one; the dragon knows Fire Claw (8 clubs, 6 with the ring).
        Player player = NewPlayer();
        foreach (Player.ARTIFACT_TYPE artifact in Enum.GetValues(typeof(Player.ARTIFACT_TYPE)))
            player.SetArtifact(artifact);
        Dragon(player, 1);
        EnterStage(1);
        Run("type letmecheat", "tap CloseTutorial");

        Fill(6);
        Assert.Contains("SpellProgress1: slider 1.00", Shown());
        // The spell is aimed at whatever card Heads lists first, so the test needs no known deal.
        Run("tap Spell1", "tap " + Heads()[0].Card.name, "wait 1");

        int draws = 0;
        // The 40-draw cap ends the loop if Finish never turns on, leaving the count assertion to
        // fail.
        while (!Shown().Contains("Finish: button on") && draws < 40)
        {
            Run("tap Deck", "wait 0.4");
            draws++;
        }
        // The table's deck and the gloves' five, less the card dealt to the pile at the start.
        Assert.Equal(LevelConfig.Instance.deckCards[0] + 5 - 1, draws);
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains("Undo: button on", Shown());
            Run("tap Undo", "wait 0.4");
        }
        Assert.Contains("Undo: button off", Shown());

        Run("key f6", "key f9", "wait 1", "tap SummaryPanel", "wait 3");
        string summary = Shown();
        // (50 points + 10 for the clawed card) x 1.1 for its streak, then +10%; 25 exp for the spell +10%.
        Assert.Equal(73, Number(summary, "LevelTotal"));
        Assert.Equal(28, Number(summary, "LevelExp"));
    }

    [Fact]
    public void ShopSellsAnArtifactForItsPriceAndGoesBackToTheMapOrOnToTheNextTable()
    {
        NewPlayer();
        EnterShop();
        Run("tap Back", "wait 3");
        Assert.Equal("Map", Application.loadedLevelName);

        Run("tap Menu", "wait 2");
        EnterStage(1);
        Run("type letmecheat", "key f3");
        FinishTable();
        Run("tap Shop", "wait 3", "tap Helm");
        string helm = Shown();
        Assert.Contains("BuyTitle: text \"Helm\"", helm);
        Assert.Contains("BuyDescription: text \"A helm that keeps the head safe.\"", helm);
        // With the same gold, Helm's Buy is off and Chest Plate's is on; buying the chest leaves 0
        // gold, so it cost exactly what was held.
        Assert.Contains("Buy: button off", helm);
        Run("tap Cancel");
        Assert.DoesNotContain("BuyWindow", Shown());
        Run("tap Chest");
        string chest = Shown();
        Assert.Contains("BuyTitle: text \"Chest Plate\"", chest);
        Assert.Contains("Buy: button on", chest);
        Run("tap Buy", "wait 1.5");
        string bought = Shown();
        Assert.Contains("ChestOwned: sprite \"Hero_Chest\"", bought);
        Assert.DoesNotContain("Chest: sprite", bought);
        Assert.Contains("Gold: text \"0\"", bought);
        Assert.Contains("\"gold\":0,", Saved());
        Assert.Contains("\"artifacts\":1,", Saved());

        // This shop was reached from a table's summary, so Back leads to the loading screen and
        // Play deals table 1-2.
        Run("tap Back", "wait 5", "tap Play", "wait 2");
        Assert.Contains("StageName: text \"1-2 ", Shown());
    }

    [Fact]
    public void EggHatchesOnlyPastTheThirdTableAndTheGrownDragonSqueaksOnceASecond()
    {
        NewPlayer();
        EnterShop();
        Run("tap Egg", "wait 0.5");
        string early = Shown();
        // Before any table is cleared the egg shows only a short-lived Not ready yet! label, gone
        // 1.2 seconds after the tap, and no crack arrow.
        Assert.Contains("NotReady(Clone): text \"Not ready yet!\"", early);
        Assert.DoesNotContain("CrackArrow", early);
        Run("wait 0.7");
        Assert.DoesNotContain("NotReady", Shown());

        Run("tap Back", "wait 3", "tap Menu", "wait 2");
        EnterStage(1);
        Run("type letmecheat");
        // Three tables are ended with f9; Next follows the first two, and the third's summary goes
        // to the shop, where the egg is then ready.
        for (int table = 1; table <= 3; table++)
        {
            FinishTable();
            Run(table < 3 ? "tap Next" : "tap Shop", "wait 3");
        }
        Assert.Contains("CrackArrow: sprite", Shown());
        Run("tap Egg", "tap CloseTutorial");
        Assert.DoesNotContain("CrackArrow", Shown());
        Assert.Contains("\"dragonHatched\":true", Saved());

        Run("tap Skill1", "tap SkillA", "tap Confirm");
        string grown = Shown();
        Assert.Contains("Dragon1: sprite \"Shop_Dragon1\"", grown);
        Assert.DoesNotContain("Egg", grown);
        // Pokes come at 0, 0.5 and 1.1 seconds; the one 0.5 seconds after the first makes no
        // sound, so only two squeak.
        Assert.Equal(2, Sounds(Logged("tap Dragon1", "wait 0.5", "tap Dragon1", "wait 0.6", "tap Dragon1"), "DragonPoked"));
    }
}
