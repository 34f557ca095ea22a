/*
 * Deactivates its object at start unless the level was entered from the map.
 */
using UnityEngine;

public class EnableOnlyFromMap : MonoBehaviour {

    private void Start () {
         gameObject.SetActive(LevelLoadingInfo.Instance.fromMapToLvl);
    }

}
