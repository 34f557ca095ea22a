/*
 * While enabled, listens for ContentLoaded and then replaces its UI texture with the current level
 * config's background texture.
 */
using UnityEngine;

public class LevelLoadingBackground : MonoBehaviour {

    private void OnEnable () {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "ContentLoaded");
    }

    private void OnDisable () {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ContentLoaded");
    }
    
    private void ContentLoaded () {
        GetComponent<UITexture>().mainTexture = LevelConfig.Instance.backgroundTexture;
    }

}
