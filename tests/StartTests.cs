// Issue 3's jobs, played through GameHost with a player's commands: boot and splash, new player,
// profiles, options, exit and play.
using UnityEngine;
using Xunit;

public class StartTests : HostDriver
{
    // The name input keeps the last name typed; a player erases it first.
    void AddPlayer(string name)
    {
        // The three backspaces match the three letters of "Ann", the name the first player carries
        // in these tests, so the new name is typed into an empty input.
        Run("tap ChangePlayer", "tap AddPlayer", "key backspace", "key backspace", "key backspace", "type " + name, "tap OK");
    }

    [Fact]
    public void BootSpawnsImmortalsOnceShowsEachSplashThenMainMenu()
    {
        // The waits add up to the splash timing: at 0.2 s the first image shows, at 2.7 s the
        // second, and by 5.7 s the main menu scene is loaded.
        Run("wait 0.2");
        string splash = Shown();
        Assert.Contains("scene: Splash", splash);
        Assert.Contains("Splash: fader 1.00", splash);
        Assert.Contains("SplashImage: texture \"splash1\"", splash);
        Run("wait 2.5");
        Assert.Contains("SplashImage: texture \"splash2\"", Shown());
        Run("wait 3");
        Assert.Contains("scene: MM", Shown());
        // Immortals(Clone) must be among the active objects exactly once after the splash and menu
        // scenes have both loaded, so the kept objects are not spawned again for each scene.
        Assert.Single(Engine.ActiveObjects(), g => g.name == "Immortals(Clone)");
    }

    [Fact]
    public void NewPlayerRefusesEmptyNameAndGreetsTypedName()
    {
        // Six seconds carries the boot past both splashes; tapping OK with nothing typed must
        // leave the name input on screen.
        Run("wait 6", "tap OK");
        Assert.Contains("PlayerNameInput", Shown());
        Run("type Ann", "tap OK");
        string menu = Shown();
        Assert.Contains("Welcome: text \"Welcome Ann!\"", menu);
        Assert.DoesNotContain("PlayerNameInput", menu);
        Assert.Contains("Play: button on", menu);
    }

    [Fact]
    public void ProfilesSelectDeleteAndSurviveRestart()
    {
        NewPlayer();
        AddPlayer("Bob");
        Run("tap ChangePlayer", "wait 0.2");
        string list = Shown();
        // The two items are shown differently: Ann's reads as a button, Bob's carries a tint.
        Assert.Contains("PlayerItem(Clone)#1: text \"Ann\", sprite \"PlayerItem\", button", list);
        Assert.Contains("PlayerItem(Clone)#2: text \"Bob\", sprite \"PlayerItem\" tint(", list);

        // The first delete leaves Bob listed; only after Ann is selected does the same delete
        // remove him.
        Run("tap PlayerItem(Clone)#2", "tap DeletePlayer", "wait 0.1");
        Assert.Contains("PlayerItem(Clone)#2: text \"Bob\"", Shown());
        Run("tap PlayerItem(Clone)#1", "tap Select");
        Assert.Contains("Welcome: text \"Welcome Ann!\"", Shown());

        Run("tap ChangePlayer", "wait 0.2", "tap PlayerItem(Clone)#2", "tap DeletePlayer", "wait 0.1");
        Assert.DoesNotContain("\"Bob\"", Shown());

        // Start runs the program again on the same prefs file, so Ann being current and Bob being
        // absent must come from what was saved. With one item left, the list shows no #n suffix.
        Start();
        Run("wait 6", "tap ChangePlayer", "wait 0.2");
        string after = Shown();
        Assert.Contains("Welcome: text \"Welcome Ann!\"", after);
        Assert.Contains("PlayerItem(Clone): text \"Ann\"", after);
        Assert.DoesNotContain("\"Bob\"", after);
    }

    [Fact]
    public void OptionsChangeVolumeAtOnceApplySavesAndSettingsComeBack()
    {
        NewPlayer();
        Run("tap Options", "slide MusicSlider 0.3", "slide SoundsSlider 0.6");
        // Both volumes are logged as soon as the sliders move, before Apply is tapped, and the
        // sounds slider sets NGUITools.soundVolume at once.
        Assert.Contains("volume: Music 0.3", World.Log);
        Assert.Contains("volume: Sounds 0.6", World.Log);
        Assert.Equal(0.6f, NGUITools.soundVolume);
        Run("tap Credits");
        Assert.Contains("BackCredits", Shown());
        Run("tap BackCredits", "check Fullscreen", "tap Apply");
        Assert.Contains("screen: 1920x1080 fullscreen", World.Log);

        // The screen is switched to another, windowed mode before the restart, so a fullscreen
        // 1920x1080 logged afterwards can only come from the saved options; LogFrom reads only the
        // lines logged since the restart.
        Screen.SetResolution(1024, 768, false);
        int from = World.Log.Count;
        Start();
        Run("wait 6", "tap Options");
        Assert.Contains("screen: 1920x1080 fullscreen", LogFrom(from));
        Assert.Contains("volume: Music 0.3", LogFrom(from));
        string panel = Shown();
        Assert.Contains("MusicSlider: slider 0.30", panel);
        Assert.Contains("SoundsSlider: slider 0.60", panel);
        Assert.Contains("Fullscreen: checkbox on", panel);

        // Unchecking Fullscreen and applying again gives a windowed 1024x768.
        Assert.Contains("screen: 1024x768 windowed", Logged("check Fullscreen", "tap Apply"));
    }

    [Fact]
    public void ExitQuits()
    {
        NewPlayer();
        // Run returns false for this tap, and the quit is logged.
        Assert.False(Run("tap Exit"));
        Assert.Contains("application quit", World.Log);
    }

    [Fact]
    public void PlayFadesOutThenLoadsMap()
    {
        NewPlayer();
        // A tenth of a second in, the menu scene is still loaded and the scene fader is running; a
        // second later Map is the loaded level.
        Run("tap Play", "wait 0.1");
        string fading = Shown();
        Assert.Contains("scene: MM", fading);
        Assert.Contains("SceneService: fader", fading);
        Run("wait 1");
        Assert.Equal("Map", Application.loadedLevelName);
    }
}
