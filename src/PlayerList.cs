/*
 * Builds the scrollable list of saved players. Start empties the grid, and RefreshPlayerList
 * rebuilds it by clearing, waiting one frame, then adding one PlayerItem per PlayerManager
 * preview.
 */
using UnityEngine;
using System.Collections;

public class PlayerList : MonoBehaviour {

    public GameObject playerItemPrefab;

    private UIGrid grid;
    private UIGrid Grid
    {
        get
        {
            if (grid == null)
            {
                grid = this.GetComponentInChildren<UIGrid>();
            }

            return grid;
        }
    }

    private UIDraggablePanel panel;
    private UIDraggablePanel Panel
    {
        get
        {
            if (panel == null)
            {
                panel = this.GetComponentInChildren<UIDraggablePanel>();
            }

            return panel;
        }
    }

    #region Unity functions

    void Start()
    {
        ClearAllPlayerItems();
    }

    #endregion

    #region Other functions

    private void ClearAllPlayerItems()
    {
        // Destroy only takes effect at the end of the frame, so childCount stays fixed while the
        // loop runs.
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            GameObject.Destroy(Grid.transform.GetChild(i).gameObject);
        }

        Grid.Reposition();
    }

    private void FillPlayerList()
    {
        foreach (PlayerPreview pPreview in PlayerManager.Instance.PlayerPreviews)
        {
            CreatePlayerItem(pPreview);
        }

        Grid.Reposition();
    }

    private void CreatePlayerItem(PlayerPreview pPreview)
    {
        GameObject pItemObject = (GameObject)GameObject.Instantiate(playerItemPrefab);
        PlayerItem pItem = pItemObject.GetComponent<PlayerItem>();
        
        // Set before the item's Start runs, which reads the preview's name.
        pItem.PlayerPreview = pPreview;
        pItemObject.transform.parent = Grid.transform;
        // Parenting keeps the world transform, so local scale, position and rotation are reset to
        // sit at the grid's origin before Reposition lays it out.
        pItemObject.transform.localScale = Vector3.one;
        pItemObject.transform.localPosition = Vector3.zero;
        pItemObject.transform.localRotation = Quaternion.identity;
    }

    public void RefreshPlayerList()
    {
        StartCoroutine(RefreshPlayerListCoroutine());
    }

    IEnumerator RefreshPlayerListCoroutine()
    {
        ClearAllPlayerItems();

        // Waiting a frame lets the destroyed children leave the grid before new items are added
        // and repositioned.
        yield return 0;

        FillPlayerList();
    }

    #endregion
}
