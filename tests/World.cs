// Shared set-up: a fresh engine and PlayerPrefs file per test, objects built as a scene, notifications.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    public static readonly List<string> Log = new List<string>();
    static string prefs;

    public static void Reset()
    {
        Engine.Reset();
        Log.Clear();
        Engine.Output = Log.Add;
        if (prefs != null)
            File.Delete(prefs);
        prefs = Path.Combine(Path.GetTempPath(), "cardgame-test-" + Guid.NewGuid() + ".json");
        Engine.PlayerPrefsFile = prefs;
        Engine.DataPath = Path.Combine(AppContext.BaseDirectory, "Data");
    }

    // A new run of the program on the same PlayerPrefs file.
    public static void Restart()
    {
        Engine.Reset();
        Engine.PlayerPrefsFile = prefs;
    }

    // Builds the objects as a scene load does: Awake and OnEnable run once all are made and wired.
    public static void Build(Action build)
    {
        Engine.RegisterScene("Test", build);
        Engine.LoadScene("Test");
    }

    // The objects kept across scenes that hold the player; a frame lets Player.Start register it.
    public static Player Immortals()
    {
        Build(() =>
        {
            GameObject immortals = SceneKit.Obj("Immortals");
            immortals.AddComponent<PlayerManager>();
            immortals.AddComponent<Player>();
            immortals.AddComponent<EquipManager>();
            UnityEngine.Object.DontDestroyOnLoad(immortals);
        });
        Engine.Step();
        return PlayerManager.Instance.Player;
    }

    public static void Post(string name, object data = null)
    {
        NotificationCenter.DefaultCenter.PostNotification(null, name, data);
    }

    public static CardDefinition Def(int rank, CardDefinition.CARD_COLOR color = CardDefinition.CARD_COLOR.HEARTS)
    {
        return new CardDefinition { rank = rank, color = color, faceSpriteName = "Card_" + rank };
    }
}
