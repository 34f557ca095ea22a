// Scenes "Init" and "Splash", and the "Immortals" prefab that Init spawns once and keeps across scenes.
using PathologicalGames;
using UnityEngine;

public static class BootScenes
{
    /// <summary>
    /// The names registered here are the ones other code loads by: GameHost.Start loads "Init", and
    /// BuildInit points the InitSceneManager at "Splash".
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Init", BuildInit);
        Engine.RegisterScene("Splash", BuildSplash);
    }

    static void BuildInit()
    {
        // The Immortals tree is made with SceneKit.Prefab, not SceneKit.Asset, so each build of
        // Init makes a new tree and hands it to the spawner.
        SceneKit.Add<ImmortalsSpawner>("ImmortalsSpawner").immortalsPrefab = BuildImmortals();
        SceneKit.Add<InitSceneManager>("InitSceneManager").nextSceneName = "Splash";
    }

    static GameObject BuildImmortals()
    {
        GameObject root = SceneKit.Prefab("Immortals");
        root.AddComponent<DontDestroyOnLoad>();

        GameObject players = SceneKit.Obj("PlayerManager", root);
        // PlayerManager and Player share one object, so either can reach the other with
        // GetComponent.
        players.AddComponent<PlayerManager>();
        players.AddComponent<Player>();
        SceneKit.Add<Settings>("Settings", root);
        SceneKit.Add<Languages>("Languages", root).language = "English";
        SceneKit.Add<SceneService>("SceneService", root);

        LevelLoadingInfo loading = SceneKit.Add<LevelLoadingInfo>("LevelLoadingInfo", root);
        // One config per stage, matching the 20 stage buttons of the Map scene. Index i carries
        // stage i + 1, so i = 0 gives lvlName "lvl1" with keys "lvl1_tale" and "lvl1_title", and i
        // = 19 gives "lvl20".
        loading.levelLoadingConfigs = new LevelLoadingInfo.LevelLoadingConfig[20];
        for (int i = 0; i < 20; i++)
        {
            loading.levelLoadingConfigs[i] = new LevelLoadingInfo.LevelLoadingConfig
            {
                lvlName = "lvl" + (i + 1),
                loadingFairyTaleKey = "lvl" + (i + 1) + "_tale",
                stageTitleKey = "lvl" + (i + 1) + "_title"
            };
        }

        SceneKit.Add<ShopSceneInfo>("ShopSceneInfo", root);
        SceneKit.Add<EquipManager>("EquipManager", root);
        GameObject graphics = SceneKit.Obj("GraphicsSettings", root);
        graphics.AddComponent<GraphicsSettingsNew>();
        graphics.AddComponent<GraphicsSettingsInitializer>();
        SceneKit.Add<AudioSettingsLoader>("AudioSettingsLoader", root);

        GameObject pools = SceneKit.Obj("Pools", root);
        // Each pool's object name and poolName are the same string, so the pool named "Cards" sits
        // on the object Cards under Pools.
        foreach (string pool in new[] { "Gui", "Particles", "Misc", "Cards" })
            SceneKit.Add<SpawnPool>(pool, pools).poolName = pool;

        GameObject robot = SceneKit.Obj("Robot", root);
        robot.AddComponent<Robot>();
        robot.AddComponent<RobotHead>();
        robot.AddComponent<RobotHand>();
        robot.AddComponent<RobotEye>();
        // The keys are written as the host's key command passes them, as in "key f11". The key
        // phrase is the same string that the ShowCheatInfo object below and the level's Cheats
        // object use.
        robot.AddComponent<ActivateRobotCheat>().key = "f11";
        robot.AddComponent<ResetRobotResultsCheat>().key = "f12";
        robot.AddComponent<KeyPhraseTypedTrigger>().keyPhrase = "cheatKeyPhrase";

        GameObject cheatInfo = SceneKit.Obj("ShowCheatInfo", root);
        cheatInfo.AddComponent<ShowCheatInfo>();
        cheatInfo.AddComponent<KeyPhraseTypedTrigger>().keyPhrase = "cheatKeyPhrase";
        return root;
    }

    static void BuildSplash()
    {
        GameObject splash = SceneKit.Obj("Splash");
        // The host's screen command reports this GUITexture as "fader" with its alpha while it is
        // enabled and its alpha is above zero.
        splash.AddComponent<GUITexture>();
        ScreenFader fader = splash.AddComponent<ScreenFader>();
        // Each splash comes out of black and goes back to it over its shown time.
        fader.fadeCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.25f, 0f), new Keyframe(0.75f, 0f), new Keyframe(1f, 1f));
        SplashDisplayer displayer = splash.AddComponent<SplashDisplayer>();
        // The image is a separate root object, and screen lists it by its material's main texture
        // name once one is set.
        displayer.meshRenderer = SceneKit.Add<MeshRenderer>("SplashImage");
        // SplashDone is the displayer's done target. doneTargetMethod names LoadLevel, the same
        // method the Outro and Gratz buttons send to their LoadLevelScript, and levelToLoad "MM"
        // is the main menu scene.
        LoadLevelScript done = SceneKit.Add<LoadLevelScript>("SplashDone");
        done.levelToLoad = "MM";
        displayer.doneTarget = done.gameObject;
        displayer.doneTargetMethod = "LoadLevel";
        splash.AddComponent<SplashLoader>();
    }
}
