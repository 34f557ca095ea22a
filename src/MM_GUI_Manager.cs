/*
 * Holds references to the main menu widgets and panels and toggles them for MMManager. Each Show
 * method activates one panel, hides the panel it swaps with, and disables the main buttons. Each
 * Hide method deactivates its panel and enables the buttons again.
 */
using UnityEngine;

public class MM_GUI_Manager : MonoBehaviour {

    public UIImageButton playBtn;
    public UIImageButton optionsBtn;
    public UIImageButton exitBtn;
    public UIButton changePlayerBtn;
    
    public GameObject newPlayerPanel;
    public GameObject selectPlayerPanel;
    
    public UIInput playerNameInput;
    public UILabel welcomeLabel;
    public PlayerList playerList;

    public GameObject optionsPanel;
    public GameObject creditsPanel;

    public UISlider musicSlider;
    public UISlider soundsSlider;
    public UICheckbox fullscreenToggle;

    public void EnableMainBtns () {
        EnableMainBtns(true);
    }

    public void DisableMainBtns () {
        EnableMainBtns(false);
    }

    /// <summary>
    /// A single switch for the play, options, exit and change-player buttons, so they are always
    /// enabled or disabled together.
    /// </summary>
    private void EnableMainBtns (bool enable) {
        playBtn.isEnabled = enable;
        optionsBtn.isEnabled = enable;
        exitBtn.isEnabled = enable;
        
        changePlayerBtn.isEnabled = enable;
    }

    public void ShowSelectPlayer () {
        selectPlayerPanel.SetActive(true);
        // Refreshed every time the panel opens, so the list shows the current players.
        playerList.RefreshPlayerList();
        
        newPlayerPanel.SetActive(false);
        DisableMainBtns();
    }

    public void HideSelectPlayer () {
        selectPlayerPanel.SetActive(false);
        EnableMainBtns();
    }

    public void ShowNewPlayer () {
        newPlayerPanel.SetActive(true);
        selectPlayerPanel.SetActive(false);
        DisableMainBtns();

        // Focus!!
        playerNameInput.selected = true;
    }

    public void HideNewPlayer () {
        newPlayerPanel.SetActive(false);
        EnableMainBtns();
    }

    public void ShowOptions () {
        optionsPanel.SetActive(true);
        creditsPanel.SetActive(false);
        DisableMainBtns();

        // The widgets are filled from Settings each time the options panel opens.
        musicSlider.sliderValue = Settings.Instance.MusicVolume;
        soundsSlider.sliderValue = Settings.Instance.SoundVolume;
        fullscreenToggle.isChecked = Settings.Instance.Fullscreen;
    }

    public void HideOptions () {
        optionsPanel.SetActive(false);
        EnableMainBtns();
    }

    /// <summary>
    /// Credits replace the options panel; MMManager's BackCreditsTapped reopens options.
    /// </summary>
    public void ShowCredits () {
        creditsPanel.SetActive(true);
        optionsPanel.SetActive(false);
        DisableMainBtns();
    }

}
