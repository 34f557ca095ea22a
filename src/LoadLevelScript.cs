/*
 * Loads the scene named by levelToLoad whenever LoadLevel is called.
 */
using UnityEngine;

public class LoadLevelScript : MonoBehaviour
{
    #region public properties

    public string levelToLoad;

    #endregion

    #region interface methods

    public void LoadLevel()
    {
        Application.LoadLevel(levelToLoad);
    }

    #endregion
}
