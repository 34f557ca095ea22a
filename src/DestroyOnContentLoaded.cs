/*
 * Destroys its game object 0.1 seconds after the first ContentLoaded notification. It stops
 * observing before the wait, so later notifications during that delay start no second destroy.
 */
using UnityEngine;
using System.Collections;

public class DestroyOnContentLoaded : MonoBehaviour {

    private void OnEnable () {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "ContentLoaded");
    }

    private void ContentLoaded (NotificationCenter.Notification n) {
        StartCoroutine(DestroySelfCoroutine());
    }

    private IEnumerator DestroySelfCoroutine () {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ContentLoaded", true);
        
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }

}
