// Every scene the host can load: each scene file's Register() is listed here.
public static class Scenes
{
    public static void RegisterAll()
    {
        BootScenes.Register();
        MainMenuScene.Register();
        MapScene.Register();
        ShopScene.Register();
        LoadingLevelScene.Register();
        MasterLevelScene.Register();
        StageContentScenes.Register();
        EndScenes.Register();
    }
}
