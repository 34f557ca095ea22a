/*
 * Sets this object's camera from enableOnStart at start, then to enableOnPlay when the play button
 * posts PlayTapped.
 */
using UnityEngine;

public class LoadedCamera : MonoBehaviour {

    public bool enableOnStart;
    public bool enableOnPlay = true;

    private void OnEnable () {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "PlayTapped");
    }

    private void OnDisable () {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "PlayTapped");
    }

    private void PlayTapped () {
        camera.enabled = enableOnPlay;
    }
    
    private void Start () {
        camera.enabled = enableOnStart;
    }

}
