/*
 * Drives the loading bar while the master level loads additively. The first share of the bar, 1 −
 * inLevelLoadingPerc, tracks the scene load itself; LoadingProgressChanged notifications then fill
 * the remaining share, and ContentLoaded sets the bar to full.
 */
using UnityEngine;
using System.Collections;

public class LvlLoader : MonoBehaviour {

    public string masterLevelName = "MasterLevel";
    public float inLevelLoadingPerc = 0.9f;

    public UISlider progress;

    private float thisLoadingPerc;
    private AsyncOperation op;

    private IEnumerator Start () {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LoadingProgressChanged");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "ContentLoaded");

        // With the default 0.9 this is 0.1, so loading the scene moves the bar from 0 to 0.1.
        thisLoadingPerc = 1.0f - inLevelLoadingPerc;

        op = Application.LoadLevelAdditiveAsync(masterLevelName);
        while (!op.isDone) {
            progress.sliderValue = op.progress * thisLoadingPerc;
            yield return 0;
        }
        
        System.GC.Collect();
    }

    private void OnDisable () {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LoadingProgressChanged");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ContentLoaded");
    }

    private void LoadingProgressChanged (NotificationCenter.Notification notification) {
        LoadingProgressBean lpb = (LoadingProgressBean) notification.Data;
        // Example: progress 0.5 gives 0.1 + 0.9 × 0.5 = 0.55 on the bar.
        progress.sliderValue = thisLoadingPerc + inLevelLoadingPerc * lpb.Progress;
    }

    private void ContentLoaded (NotificationCenter.Notification notification) {
        progress.sliderValue = 1.0f;
    }

}
