/*
 * Loads sceneToLoad asynchronously from Start and mirrors the load progress on an NGUI slider each
 * frame, optionally logging each value and the end of the load.
 */
using System.Collections;
using UnityEngine;

public class LoadSceneManager : MonoBehaviour
{
    #region public properties

    public string    sceneToLoad = "Map";
    public UISlider  progress;
    public bool      log = false;

    #endregion

    #region private properties

    private AsyncOperation asyncLoad;

    #endregion

    #region interface methods

    void Start()
    {
        StartCoroutine(LoadScene());
    }

    #endregion

    #region methods

    IEnumerator LoadScene()
    {
        // The slider is cleared before the load begins so it never shows a stale value.
        progress.sliderValue = 0;

        asyncLoad = Application.LoadLevelAsync(sceneToLoad);

        while(asyncLoad != null && !asyncLoad.isDone) {
            progress.sliderValue = asyncLoad.progress;
            if (log) Debug.Log("Loading progress: " + asyncLoad.progress);
            yield return null;
        }

        if (log) Debug.Log("Loading done");
    }

    #endregion
}
