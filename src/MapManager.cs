/*
 * Runs the stage map scene as a singleton: it plays the map music, moves the arrow to whichever
 * MapButton is selected, and loads the loading, shop or main-menu scene on request. StartLevel
 * makes the selected button's stage the player's current stage and resets that stage's result
 * first if it was already completed.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {
    
    private static MapManager instance;
    
    public Transform arrow;
    
    private MapButton selectedMapButton;
    
    public string loadingLevelName = "LoadingLevel";
    public string shopName = "Shop";
    public string mmName = "MM";
    
    private Vector3 arrowOffset = new Vector3(-7, 0f, 0f);
    
    #region Singleton functions

    public static MapManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Debug.LogWarning("Only one instance of MapManager is acceptable!");
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    #endregion

    public MapButton SelectedMapButton
    {
        get
        {
            return selectedMapButton;
        }

        set
        {
            selectedMapButton = value;
            
            // The arrow tweens over 0.15 seconds to the button's local position shifted by
            // arrowOffset, so a button at (40, 10, 0) sends it to (33, 10, 0).
            TweenPosition.Begin(arrow.gameObject, 0.15f, selectedMapButton.transform.localPosition + arrowOffset);
        }
    }
    
    #region Unity functions

    void Start()
    {
        AudioController.Play("MapMusic");
    }

    #endregion

    #region Other functions

    public void StartLevel()
    {
        PlayerManager.Instance.Player.CurrentStageIndex = SelectedMapButton.stageIndex;
        if(PlayerManager.Instance.Player.GetCurrentStageResult().CurrentlyDone)
        {
            PlayerManager.Instance.Player.GetCurrentStageResult().Replay();
        }
        // Saved after the stage index and any replay reset, so the stored player already points at
        // the fresh stage.
        PlayerManager.Instance.SaveCurrentPlayer();

        LevelLoadingInfo.Instance.fromMapToLvl = true;

        SceneService.Instance.LoadSceneWithFadeStandard(loadingLevelName);
    }

    public void LoadShop()
    {
        ShopSceneInfo.Instance.BackToLevel = false;
        SceneService.Instance.LoadSceneWithFadeStandard(shopName);
    }

    public void LoadMM()
    {
        SceneService.Instance.LoadSceneWithFadeStandard(mmName);
    }

    #endregion

}
