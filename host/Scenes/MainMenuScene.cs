// Scene "MM": the main menu with its player, options and credits panels, wired as the editor had them.
using UnityEngine;

public static class MainMenuScene
{
    public static void Register()
    {
        Engine.RegisterScene("MM", Build);
    }

    static void Build()
    {
        // MMManager and MM_GUI_Manager share the object m, and every button below sends its
        // message to m, so either manager may be the one that answers it.
        MMManager manager = SceneKit.Add<MMManager>("MMManager");
        GameObject m = manager.gameObject;
        MM_GUI_Manager gui = m.AddComponent<MM_GUI_Manager>();

        // Passing image true makes a UIImageButton, so the Play, Options and Exit lookups must ask
        // for that type. ChangePlayer is a plain UIButton, and asking it for the other type would
        // give null.
        gui.playBtn = SceneKit.Button("Play", null, m, "PlayTapped", true).GetComponent<UIImageButton>();
        gui.optionsBtn = SceneKit.Button("Options", null, m, "OptionsTapped", true).GetComponent<UIImageButton>();
        gui.exitBtn = SceneKit.Button("Exit", null, m, "ExitTapped", true).GetComponent<UIImageButton>();
        gui.changePlayerBtn = SceneKit.Button("ChangePlayer", null, m, "ChangePlayerTapped").GetComponent<UIButton>();
        // The host's screen command skips labels with empty text, so Welcome is not listed until
        // something fills it.
        gui.welcomeLabel = SceneKit.Label("Welcome", null, string.Empty);

        gui.newPlayerPanel = SceneKit.Obj("NewPlayerPanel");
        UIInput input = SceneKit.Add<UIInput>("PlayerNameInput", gui.newPlayerPanel);
        // The input's label is a second component on the input's own object, not a child object.
        input.label = input.gameObject.AddComponent<UILabel>();
        input.gameObject.AddComponent<BlinkingInput>();
        gui.playerNameInput = input;
        SceneKit.Button("OK", gui.newPlayerPanel, m, "CreatePlayerTapped");
        // Each panel is built complete and then switched off, so its children exist and are wired
        // before the menu first shows it.
        gui.newPlayerPanel.SetActive(false);

        gui.selectPlayerPanel = SceneKit.Obj("SelectPlayerPanel");
        PlayerList list = SceneKit.Add<PlayerList>("PlayerList", gui.selectPlayerPanel);
        list.gameObject.AddComponent<UIDraggablePanel>();
        SceneKit.Add<UIGrid>("Grid", list.gameObject);
        // Through SceneKit.Asset, the row prefab is built on the first MM load and handed back on
        // later loads, unless the stored object has since been destroyed.
        list.playerItemPrefab = SceneKit.Asset("PlayerItem", PlayerItemPrefab);
        gui.playerList = list;
        SceneKit.Button("Select", gui.selectPlayerPanel, m, "SelectPlayerTapped");
        SceneKit.Button("AddPlayer", gui.selectPlayerPanel, m, "AddPlayerTapped");
        SceneKit.Button("DeletePlayer", gui.selectPlayerPanel, m, "DeletePlayerTapped");
        gui.selectPlayerPanel.SetActive(false);

        gui.optionsPanel = SceneKit.Obj("OptionsPanel");
        gui.musicSlider = Slider("MusicSlider", gui.optionsPanel, m, "MusicSliderChanged");
        gui.soundsSlider = Slider("SoundsSlider", gui.optionsPanel, m, "SoundsSliderChanged");
        gui.fullscreenToggle = SceneKit.Add<UICheckbox>("Fullscreen", gui.optionsPanel);
        // The checkbox gets a collider but no UIButtonMessage. The host's check command flips
        // isChecked directly and then steps one frame.
        gui.fullscreenToggle.gameObject.AddComponent<Collider>();
        SceneKit.Button("Apply", gui.optionsPanel, m, "ApplyTapped");
        SceneKit.Button("Credits", gui.optionsPanel, m, "CreditsTapped");
        gui.optionsPanel.SetActive(false);

        gui.creditsPanel = SceneKit.Obj("CreditsPanel");
        SceneKit.Button("BackCredits", gui.creditsPanel, m, "BackCreditsTapped");
        gui.creditsPanel.SetActive(false);

        // The menu's CheatInfo shows only the short "Cheats on". The level builds its own
        // CheatInfo with the key list.
        CheatInfo cheatInfo = SceneKit.Add<CheatInfo>("CheatInfo");
        cheatInfo.label = cheatInfo.gameObject.AddComponent<UILabel>();
        cheatInfo.label.text = "Cheats on";
    }

    /// <summary>
    /// Points the slider's eventReceiver and functionName at a method on receiver, such as
    /// MusicSliderChanged or SoundsSliderChanged on m.
    /// </summary>
    static UISlider Slider(string name, GameObject parent, GameObject receiver, string functionName)
    {
        UISlider slider = SceneKit.Add<UISlider>(name, parent);
        slider.eventReceiver = receiver;
        slider.functionName = functionName;
        return slider;
    }

    // One profile row: the label shows the name, the sprite's tint marks the selected row.
    static GameObject PlayerItemPrefab()
    {
        GameObject item = SceneKit.Prefab("PlayerItem");
        // The collider and UIImageButton make the row tappable. With no UIButtonMessage, the
        // host's OnClick and OnTap land on the row's own components.
        item.AddComponent<Collider>();
        item.AddComponent<UIImageButton>();
        item.AddComponent<UISprite>().spriteName = "PlayerItem";
        item.AddComponent<UILabel>();
        item.AddComponent<PlayerItem>();
        return item;
    }
}
