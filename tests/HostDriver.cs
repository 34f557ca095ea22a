// Drives the program as a player does: a GameHost on the test's PlayerPrefs file, its commands and
// what its screen shows. Test classes that play through the scenes derive from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public class HostDriver
{
    protected GameHost host;

    public HostDriver()
    {
        World.Reset();
        Start();
    }

    // A new run of the program on the test's PlayerPrefs file.
    protected void Start()
    {
        host = new GameHost(Engine.PlayerPrefsFile);
        host.Start();
    }

    protected bool Run(params string[] lines)
    {
        bool running = true;
        foreach (string line in lines)
            running = host.Run(line);
        return running;
    }

    protected List<string> LogFrom(int from)
    {
        return World.Log.Skip(from).ToList();
    }

    // What the commands print and log.
    protected List<string> Logged(params string[] lines)
    {
        int from = World.Log.Count;
        Run(lines);
        return LogFrom(from);
    }

    protected string Shown()
    {
        return string.Join("\n", Logged("screen"));
    }

    // Each card tapped, then time for its take or draw to finish.
    protected void Taps(params string[] names)
    {
        foreach (string name in names)
            Run("tap " + name, "wait 0.5");
    }

    // Boots to the main menu, where the new-player panel has opened, and creates the player Ann.
    protected Player NewPlayer()
    {
        Run("wait 6", "type Ann", "tap OK");
        return PlayerManager.Instance.Player;
    }

    // From the main menu through the map (a stage button tapped twice) and the loading screen's
    // Play to the stage's table.
    protected void EnterStage(int stage)
    {
        Run("wait 1", "tap Play", "wait 3", "tap Stage" + stage, "tap Stage" + stage, "wait 5", "tap Play", "wait 2");
    }

    protected void EnterShop()
    {
        Run("wait 1", "tap Play", "wait 3", "tap Shop", "wait 3");
    }

    // Stage 1, table 1, dealt with seed 10: heads 10C 7D QS KD, 4H revealed below, foundation AS.
    protected void EnterDealtStage1(Action<Player> setUp = null)
    {
        Player player = NewPlayer();
        if (setUp != null)
            setUp(player);
        UnityEngine.Random.seed = 10;
        EnterStage(1);
    }

    // Taps that clear that table, the longest streak being 2.
    protected static readonly string[] PerfectTable = { "KD", "QS", "Deck", "10C", "Deck", "8H", "7D", "Deck", "4H", "Deck", "KH", "Deck", "10S" };

    // Cheats on, f9 ends the table (five or more cards left); a tap hurries the summary.
    protected void FinishTable()
    {
        Run("key f9", "wait 0.5", "tap SummaryPanel", "wait 3");
    }

    // Cheats on, f4 adds a mana of each colour.
    protected void Fill(int mana)
    {
        for (int i = 0; i < mana; i++)
            Run("key f4");
    }

    // A hatched dragon of that level that has learned the A (or B) spell of each level up to it.
    protected static void Dragon(Player player, int level, bool b = false)
    {
        player.DragonHatched = true;
        player.DragonLvl = level;
        for (int l = 1; l <= level; l++)
            player.SetSpellTypeByLevel(l, (Player.SPELL_TYPE)(2 * l - (b ? 1 : 2)));
    }

    protected static List<CardPosition> Heads()
    {
        return CardTable.Instance.GetCurrentValidNormalHeads();
    }

    protected static int Sounds(List<string> log, string name)
    {
        return log.Count(l => l == "sound: " + name);
    }

    // A label's text on the screen, or null where none shows.
    protected static string Text(string screen, string name)
    {
        Match m = Regex.Match(screen, "\n  " + name + ": text \"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }

    // The faces of the cards on the table that show them, in the screen's order.
    protected static List<string> Faces(string screen)
    {
        return Regex.Matches(screen, "CardFace(#\\d+)?: sprite \"([^\"]+)\"").Select(m => m.Groups[2].Value).ToList();
    }
}
