/*
 * Keeps its GameObject alive across scene loads from Awake on.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    #region interface methods

    void Awake()
    {
        Object.DontDestroyOnLoad(this.gameObject);
    }

    #endregion
}
