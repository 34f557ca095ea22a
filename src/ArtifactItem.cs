/*
 * Toggles a target object by whether the current player owns one artifact, checking on Start and
 * again on each ArtifactsChanged notification while the component is enabled.
 */
using UnityEngine;

public class ArtifactItem : MonoBehaviour {

    public Player.ARTIFACT_TYPE type;
    public GameObject item;
    public bool visibleIfOwn = true;
    
    void OnEnable() {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "ArtifactsChanged");
    }
    
    void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ArtifactsChanged");
    }
	
    void Start() {
        Refresh();
    }
    
    void ArtifactsChanged() {
        Refresh();
    }
    
    /// <summary>
    /// With visibleIfOwn false, the object stays active until the artifact is owned and then turns
    /// inactive.
    /// </summary>
    void Refresh() {
        if (PlayerManager.Instance.Player.HasArtifact(type)) {
            item.SetActive(visibleIfOwn);
        }
        else {
            item.SetActive(!visibleIfOwn);
        }
    }
    
}
