/*
 * On tap, posts PlayTapped, which LoadedCamera listens for.
 */
using UnityEngine;

public class LoadingPlayButton : MonoBehaviour {

    private void OnTap () {
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "PlayTapped");
    }

}
