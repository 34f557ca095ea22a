// Scene "LoadingLevel": loads MasterLevel (and through it the stage's content) under a progress bar,
// shows the stage's tale and background, and offers Play once the content is in.
using UnityEngine;

public static class LoadingLevelScene
{
    public static void Register()
    {
        Engine.RegisterScene("LoadingLevel", Build);
    }

    static void Build()
    {
        // The loading screen draws through this camera, which Play switches off.
        GameObject cam = SceneKit.Obj("LoadingCamera");
        cam.AddComponent<Camera>();
        LoadedCamera loaded = cam.AddComponent<LoadedCamera>();
        loaded.enableOnStart = true;
        loaded.enableOnPlay = false;

        SceneKit.Add<LvlLoader>("LvlLoader").progress = SceneKit.Add<UISlider>("LoadingProgress", cam);
        SceneKit.Add<LevelLoadingBackground>("LoadingBackground", cam).gameObject.AddComponent<UITexture>();

        GameObject tale = SceneKit.Label("FairyTale", cam, string.Empty).gameObject;
        tale.AddComponent<LoadingFairyTale>();
        tale.AddComponent<EnableOnlyFromMap>();
        SceneKit.Label("LoadingLabel", cam, "Loading...").gameObject.AddComponent<DestroyOnContentLoaded>();

        // Tapped objects receive OnTap, which LoadingPlayButton answers itself.
        GameObject play = SceneKit.Obj("Play", cam);
        play.AddComponent<Collider>();
        UIButton button = play.AddComponent<UIButton>();
        button.isEnabled = false;
        play.AddComponent<LoadingPlayButton>();
        SAS_EnableButton_NGUI enablePlay = SceneKit.Add<SAS_EnableButton_NGUI>("EnablePlayOnContentLoaded", cam);
        enablePlay.button = button;
        enablePlay.gameObject.AddComponent<SAS_Trigger_ContentLoaded>().action = enablePlay;
    }
}
