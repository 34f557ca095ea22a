/*
 * Instantiates immortalsPrefab only the first time any spawner wakes, guarded by a static flag
 * that lasts across scenes, and destroys its own GameObject every time.
 */
using UnityEngine;

public class ImmortalsSpawner : MonoBehaviour
{
    #region private properties

    static bool spawned = false;

    #endregion

    #region public properties

    public GameObject immortalsPrefab;

    #endregion

    #region interface methods

    void Awake()
    {
        if(!spawned) {
            Instantiate(immortalsPrefab);
            spawned = true;
        }
        Destroy(gameObject);
    }

    #endregion
}
