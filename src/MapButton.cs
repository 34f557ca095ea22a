/*
 * Makes a map stage button. On start it becomes the selected button if none is chosen yet or its
 * stage is the player's current one, and it unlocks only when LastStageIndex reaches stageIndex. A
 * first tap selects it; a tap on the already selected button starts that stage.
 */
using UnityEngine;

public class MapButton : MonoBehaviour {

    public UISprite sprite;
    public string enableSpriteName;
    public string disableSpriteName;
    public Collider buttonCollider;

    public int stageIndex = 1;

    #region Unity functions

    void Start ()
    {
        if (MapManager.Instance.SelectedMapButton == null || PlayerManager.Instance.Player.CurrentStageIndex == stageIndex)
        {
            MapManager.Instance.SelectedMapButton = this;
        }
            
        if(PlayerManager.Instance.Player.LastStageIndex >= stageIndex)
        {
            buttonCollider.enabled = true;
            sprite.spriteName = enableSpriteName;
        }
        else
        {
            sprite.spriteName = disableSpriteName;
            buttonCollider.enabled = false;
        }
	}

    #endregion

    #region NGUI event functions

    private void OnTap()
    {
        if (MapManager.Instance.SelectedMapButton.Equals(this))
        {
            MapManager.Instance.StartLevel();
        }
        else
        {
            MapManager.Instance.SelectedMapButton = this;
        }
    }

    #endregion
}
