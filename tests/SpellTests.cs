// Issue 6's jobs: mana, the spell buttons and the eight dragon spells, cast in a level by a player
// whose dragon has learned them (the shop's path to learning them has its own test).
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SpellTests : HostDriver
{
    // Stage 1's first table (a seeded deal) for a dragon of level 4 that knows the A (or B) spells;
    // cheats are on, so f4 adds a mana of each colour.
    void Learned(bool b, int manaClubs = 0)
    {
        Player player = NewPlayer();
        Dragon(player, 4, b);
        player.ManaClubs = manaClubs;
        Random.seed = 6;
        EnterStage(1);
        Run("type letmecheat");
    }

    static float Bar(string screen, int level)
    {
        Match m = Regex.Match(screen, "SpellProgress" + level + ": slider ([0-9.]+)");
        return float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
    }

    // The names of the table's cards (a face-down card is just "Card").
    static List<string> OnTable()
    {
        return Engine.ActiveObjects().Select(g => g.GetComponent<Card>()).Where(c => c != null && c.CardPosition != null && c.CardPosition.Valid).Select(c => c.name).ToList();
    }

    // One mana over the cost of 8 is not kept (the cast leaves none); a full bar pulses; the deck
    // draw gives undo a step, which only the cast clears.
    [Fact]
    public void FireClawSmashesTheAimedCardAndATapElsewhereCancelsWithoutPaying()
    {
        Learned(false);
        Fill(9);
        Run("tap Deck", "wait 0.5");
        Assert.Matches("SpellForeground1: sprite \"Spell_fire_claw\" alpha", Shown());

        Run("tap Spell1", "wait 0.2");
        Assert.Contains("FireClawAim: sprite", Shown());
        Run("tap StageName", "wait 1");
        string cancelled = Shown();
        Assert.DoesNotContain("FireClawAim", cancelled);
        Assert.Contains("SpellProgress1: slider 1.00", cancelled);
        Assert.Contains("Undo: button on", cancelled);

        string target = Heads()[0].Card.name;
        Run("tap Spell1", "tap " + target, "wait 1");
        string cast = Shown();
        Assert.DoesNotContain(target, OnTable());
        Assert.Contains("SpellProgress1: slider 0.00", cast);
        Assert.Contains("Undo: button off", cast);
    }

    [Fact]
    public void IceClawSmashesOneToThreeRandomHeads()
    {
        Learned(true);
        Fill(8);
        List<string> heads = Heads().Select(p => p.Card.name).ToList();
        int cards = OnTable().Count;
        List<string> log = Logged("tap Spell1", "wait 2");
        int smashed = heads.Count(h => !OnTable().Contains(h));
        Assert.InRange(smashed, 1, 3);
        Assert.Equal(cards - smashed, OnTable().Count);
        Assert.Equal(smashed, Sounds(log, "FireClaw"));
    }

    [Fact]
    public void WildScaleFliesAWildCardIntoTheRow()
    {
        Learned(false);
        Fill(10);
        Assert.DoesNotMatch("WildCard\\d+: sprite", Shown());
        Run("tap Spell2", "wait 1");
        Assert.Matches("WildCard\\d+: sprite \"W", Shown());
    }

    [Fact]
    public void MoreScalesAddsFiveCardsToTheDeck()
    {
        Learned(true);
        Fill(10);
        int deck = CardDeck.Instance.CardsCount;
        Run("tap Spell2", "wait 2");
        Assert.Equal(deck + 5, CardDeck.Instance.CardsCount);
        Assert.Contains("SpellProgress2: slider 0.00", Shown());
    }

    [Fact]
    public void FrenzyKeepsTheComboOnUntilTheNextDrawAndIsRefusedDuringOne()
    {
        Learned(false);
        Fill(12);
        Run("tap Spell3", "wait 2.5");
        Assert.True(CardManager.Instance.ComboActive);

        Fill(12);
        Run("tap Spell3", "wait 2.5");
        Assert.Contains("SpellProgress3: slider 1.00", Shown());
        Run("tap Deck", "wait 0.5");
        Assert.False(CardManager.Instance.ComboActive);
    }

    [Fact]
    public void StompRevealsAThirdOfTheFaceDownCards()
    {
        Learned(true);
        Fill(12);
        int faceDown = OnTable().Count - Faces(Shown()).Count;
        Run("tap Spell3", "wait 1.2");
        int revealed = Faces(Shown()).Count - (OnTable().Count - faceDown);
        Assert.Equal(Mathf.RoundToInt(faceDown * 0.35f), revealed);
        Assert.NotEqual(0, revealed);
    }

    // Undo is refused while the fireball flies, so the card taken before the cast stays taken.
    [Fact]
    public void FireBreathBurnsTheAimedCardAndTheChainBelowIt()
    {
        Learned(false);
        Fill(15);
        Taps("4C");
        CardPosition head = Heads().Single(p => p.Card.name == "JD");
        CardPosition[] chain = { head, head.successors[0] };
        int from = World.Log.Count;
        Run("tap Spell4", "wait 0.2");
        Assert.Contains("FireBreathAim: sprite", Shown());
        Run("tap JD", "wait 0.5", "tap Undo", "wait 3");
        Assert.DoesNotContain("4C", OnTable());
        Assert.All(chain, position => Assert.False(position.Valid));
        Assert.Equal(2, Sounds(LogFrom(from), "CardExploded"));
        Assert.Contains("SpellProgress4: slider 0.00", Shown());
    }

    [Fact]
    public void IceBreathSmashesEveryNormalHead()
    {
        Learned(true);
        Fill(15);
        List<string> heads = Heads().Select(p => p.Card.name).ToList();
        List<string> log = Logged("tap Spell4", "wait 4");
        Assert.Empty(heads.Intersect(OnTable()));
        Assert.Equal(heads.Count, Sounds(log, "CardExploded"));
    }

    // Mana comes from taken cards and the save, goes back on undo, is spent only by a cast (the
    // dragon-boost ring makes it cheaper), and each cast counts in the summary.
    [Fact]
    public void ManaFillsFromCardsAndTheSaveAndIsPaidOnlyByACast()
    {
        Learned(false, 6);
        string start = Shown();
        Assert.Equal(0.75f, Bar(start, 1));
        Assert.Equal(1, Sounds(Logged("tap Spell1"), "SpellButtonClickReject"));

        CardPosition taken;
        while ((taken = Heads().FirstOrDefault(p => CardManager.Instance.CanCardBeTaken(p.Card))) == null)
            Run("tap Deck", "wait 0.5");
        int level = new[] { 4, 2, 1, 3 }[(int)taken.Card.Definition.Color];
        float before = Bar(Shown(), level);
        Run("tap " + taken.Card.name, "wait 1");
        Assert.True(Bar(Shown(), level) > before);
        Run("tap Undo", "wait 1");
        Assert.Equal(before, Bar(Shown(), level));
        // On a full bar the take adds nothing, so its undo takes nothing away.
        Fill(15);
        Run("tap " + taken.Card.name, "wait 1", "key f8", "tap Undo", "wait 1");
        Assert.Equal(1f, Bar(Shown(), level));

        PlayerManager.Instance.Player.SetArtifact(Player.ARTIFACT_TYPE.RING);
        Assert.Equal(1, Sounds(Logged("tap Spell1", "tap " + Heads()[0].Card.name, "wait 1"), "SpellButtonClick"));
        Run("key f9", "wait 10");
        Assert.Contains("SpellsNote: text \"(spells used: 1)\"", Shown());
        // The ring's cast costs 6 of the full 8.
        Assert.Equal(2, PlayerManager.Instance.Player.ManaClubs);
    }
}
