/*
 * Main menu controller. Its public handlers respond to menu buttons and sliders and drive the
 * MM_GUI_Manager on the same object to show or hide panels. At start the main buttons stay
 * disabled for one second while the menu music starts. After that, either the new-player panel
 * opens or the welcome label is filled and the buttons are enabled. The selected player name comes
 * from PlayerItemSelected notifications and is used by the select and delete handlers.
 */
using UnityEngine;
using System.Collections;

public class MMManager : MonoBehaviour {

    private static MMManager instance;

    public static MMManager Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of MMManager is acceptable!");
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    public string mapName = "Map";

    private MM_GUI_Manager gui;
    /// <summary>
    /// Fetched on first use and then cached. Expects an MM_GUI_Manager on the same object.
    /// </summary>
    private MM_GUI_Manager Gui {
        get {
            if (gui == null) {
                gui = GetComponent<MM_GUI_Manager>();
            }

            return gui;
        }
    }

    private string selectedPlayerName = string.Empty;

    private void OnEnable () {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "PlayerItemSelected");
    }

    private void OnDisable () {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "PlayerItemSelected");
    }

    private void PlayerItemSelected (NotificationCenter.Notification n) {
        // Notifications without data leave the previous selection in place.
        if (n.Data != null) {
            PlayerItem pItem = (PlayerItem) n.Data;
            selectedPlayerName = pItem.PlayerPreview.Name;
        }
    }

    private IEnumerator Start () {
        // The buttons stay disabled until the one-second wait below decides whether a player must
        // be created first.
        Gui.DisableMainBtns();
        
        AudioSettingsLoader.RefreshAudioVolume();
        AudioController.Play("MMMusic");
        
        yield return new WaitForSeconds(1.0f);

        if (!PlayerManager.Instance.LastPlayerExists) {
            Gui.ShowNewPlayer();
        } else {
            RefreshWelcomeLabel();
            Gui.EnableMainBtns();
        }
    }

    private void RefreshWelcomeLabel () {
        Languages.Instance.ApplyProperties(Gui.welcomeLabel, "mm_welcome");
        // The text is rebuilt as the localized greeting, a space, PlayerManager's last player name
        // and "!". ApplyProperties runs first with the same key.
        Gui.welcomeLabel.text = Languages.Instance.GetLocalizedValue("mm_welcome") + " " + PlayerManager.Instance.LastPlayer + "!";
    }

    public void PlayTapped () {
        SceneService.Instance.LoadSceneWithFadeStandard(mapName);
    }

    public void OptionsTapped () {
        Gui.ShowOptions();
    }

    public void ExitTapped () {
        Debug.Log("Application quitting");
        Application.Quit();
    }

    public void CreatePlayerTapped () {
        // An empty name is ignored and the new-player panel stays open.
        if (!string.IsNullOrEmpty(Gui.playerNameInput.text)) {
            PlayerManager.Instance.CreateNewPlayer(Gui.playerNameInput.text);
            Gui.HideNewPlayer();
            RefreshWelcomeLabel();
        }
    }

    public void SelectPlayerTapped () {
        if (!string.IsNullOrEmpty(selectedPlayerName)) {
            // Choosing the player who is already current skips the switch but still closes the
            // panel.
            if (!selectedPlayerName.Equals(PlayerManager.Instance.LastPlayer)) {
                PlayerManager.Instance.SetCurrentPlayer(selectedPlayerName);
                RefreshWelcomeLabel();
            }
            Gui.HideSelectPlayer();
        }
    }

    public void AddPlayerTapped () {
        Gui.ShowNewPlayer();
    }

    public void DeletePlayerTapped () {
        // The list is refreshed and the selection cleared only when deletion reports success. The
        // welcome label is then rebuilt from PlayerManager's last player.
        if (PlayerManager.Instance.DeletePlayer(selectedPlayerName)) {
            Gui.playerList.RefreshPlayerList();
            selectedPlayerName = string.Empty;
            
            RefreshWelcomeLabel();
        }
    }

    public void ChangePlayerTapped () {
        Gui.ShowSelectPlayer();
    }

    public void ApplyTapped () {
        // Slider and toggle values are written to Settings and saved before the audio refresh, so
        // the refresh reads the new values.
        Settings.Instance.MusicVolume = Gui.musicSlider.sliderValue;
        Settings.Instance.SoundVolume = Gui.soundsSlider.sliderValue;
        Settings.Instance.Fullscreen = Gui.fullscreenToggle.isChecked;
        Settings.Instance.Save();
        
        AudioSettingsLoader.RefreshAudioVolume();
        Gui.HideOptions();
        
		GraphicsSettingsNew.GetInstance().ApplySettings();
    }

    public void CreditsTapped () {
        Gui.ShowCredits();
    }

    /// <summary>
    /// Volume changes take effect immediately but are only saved when ApplyTapped calls Save.
    /// </summary>
    public void MusicSliderChanged (float sliderValue) {
        Settings.Instance.MusicVolume = sliderValue;
        AudioSettingsLoader.RefreshAudioVolume();
    }

    public void SoundsSliderChanged (float sliderValue) {
        Settings.Instance.SoundVolume = sliderValue;
        AudioSettingsLoader.RefreshAudioVolume();
    }

    public void BackCreditsTapped () {
        Gui.ShowOptions();
    }

}
