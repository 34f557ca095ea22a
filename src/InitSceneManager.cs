/*
 * Waits 0.1 seconds after start, then loads the next scene by name, Splash by default.
 */
using System.Collections;
using UnityEngine;

public class InitSceneManager : MonoBehaviour
{
    #region public properties

    public string nextSceneName = "Splash";

    #endregion

    #region interface methods

    IEnumerator Start()
    {
        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel(nextSceneName);
    }

    #endregion
}
