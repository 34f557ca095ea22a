// Drives the program as a player does: a GameHost on the test's PlayerPrefs file, its commands and
// what its screen shows. Test classes that play through the scenes derive from it.
using System.Collections.Generic;
using System.Linq;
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

    protected string Shown()
    {
        int from = World.Log.Count;
        host.Run("screen");
        return string.Join("\n", LogFrom(from));
    }

    // Boots to the main menu, where the new-player panel has opened, and creates the player.
    protected void NewPlayer(string name)
    {
        Run("wait 6", "type " + name, "tap OK");
    }

    // From the main menu through the map (a stage button tapped twice) and the loading screen's
    // Play to the stage's table.
    protected void EnterStage(int stage)
    {
        Run("wait 1", "tap Play", "wait 3", "tap Stage" + stage, "tap Stage" + stage, "wait 5", "tap Play", "wait 2");
    }
}
