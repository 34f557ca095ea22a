/*
 * Scene singleton holding per-level loading settings and a flag for whether the level was entered
 * from the map. A second instance logs a warning and destroys its own object.
 */
using UnityEngine;

public class LevelLoadingInfo : MonoBehaviour {

    [System.Serializable]
    public class LevelLoadingConfig {
        public string lvlName;
        public string loadingFairyTaleKey;
        public string stageTitleKey;
    }

    private static LevelLoadingInfo instance;
    public static LevelLoadingInfo Instance {
        get {
            return instance;
        }
    }

    public LevelLoadingConfig[] levelLoadingConfigs;
    public bool fromMapToLvl;

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of leveLoadingInfo may exist");
            Destroy(gameObject);
        }
    }

    private void OnDestroy () {
        if (instance == this) {
            instance = null;
        }
    }

    public LevelLoadingConfig GetActualLevelLoadingConfig () {
        // Stage indices are 1-based here: stage 1 reads element 0, so the array must hold one
        // entry per stage.
        return levelLoadingConfigs[PlayerManager.Instance.Player.CurrentStageIndex - 1];
    }

}
