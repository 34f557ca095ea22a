/*
 * Applies the graphics settings one frame after Start, through the GraphicsSettingsNew component
 * found in the scene.
 */
using System.Collections;
using UnityEngine;

public class GraphicsSettingsInitializer : MonoBehaviour
{
    #region interface methods

    void Start()
    {
        StartCoroutine(InitCoroutine());
    }

    #endregion

    #region methods

    IEnumerator InitCoroutine()
    {
        // The one-frame wait lets the other objects' Start methods run before the settings are
        // applied.
        yield return 0;
        GraphicsSettingsNew.GetInstance().ApplySettings();
    }

    #endregion
}
