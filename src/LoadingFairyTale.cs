/*
 * At start, fills its label with localized text from the current stage's loading tale key.
 */
using UnityEngine;

public class LoadingFairyTale : MonoBehaviour {

    private void Start () {
        LoadTale();
    }

    private void LoadTale () {
        Languages.Instance.SimpleLocalization(GetComponent<UILabel>(), LevelLoadingInfo.Instance.GetActualLevelLoadingConfig().loadingFairyTaleKey);
    }

}
