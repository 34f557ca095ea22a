/*
 * Shows one saved player in the selection list and keeps a single item selected. Clicking an item
 * tints its background gold and broadcasts PlayerItemSelected with the item as data, and every
 * other listening item turns white. The item matching PlayerManager's last player starts selected.
 */
using UnityEngine;

public class PlayerItem : MonoBehaviour {

    private UILabel label;
    /// <summary>
    /// Child components are looked up on first use and cached; GetComponentInChildren also checks
    /// this object.
    /// </summary>
    private UILabel Label
    {
        get
        {
            if (label == null)
            {
                label = this.GetComponentInChildren<UILabel>();
            }

            return label;
        }
    }

    private UISprite background;
    private UISprite Background
    {
        get
        {
            if (background == null)
            {
                background = this.GetComponentInChildren<UISprite>();
            }

            return background;
        }
    }

    private UIImageButton button;
    private UIImageButton Button
    {
        get
        {
            if (button == null)
            {
                button = this.GetComponentInChildren<UIImageButton>();
            }

            return button;
        }
    }

    private PlayerPreview pPreview;
    public PlayerPreview PlayerPreview
    {
        get
        {
            return pPreview;
        }

        // Must be assigned before Start runs, because Start compares this preview's name with the
        // last player.
        set
        {
            pPreview = value;

            Label.text = pPreview.Name;
        }
    }

    #region Unity functions

	private void Start () {

        if (PlayerPreview.Name.Equals(PlayerManager.Instance.LastPlayer))
        {
            Selected();
        }
        else
        {
            Deselected();
        }

        NotificationCenter.DefaultCenter.AddObserver(gameObject, "PlayerItemSelected");
	}

    private void OnDisable()
    {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "PlayerItemSelected");
    }

    #endregion
	
    #region NotificationCenter functions

    private void PlayerItemSelected(NotificationCenter.Notification n)
    {
        if (n.Data != null)
        {
            PlayerItem pItem = (PlayerItem)n.Data;

            // The sender receives its own notification too, so it skips deselecting itself.
            if (pItem != this)
            {
                Deselected();
            }
        }
    }

    #endregion

    #region NGUI event functions

    private void OnClick()
    {
        Selected();
    }

    #endregion

    #region Other functions
    
    private void Selected()
    {
        // RGB 233, 170, 18 scaled into Unity's 0 to 1 color range.
        ChangeColor(new Color(233f/255f, 170f/255f, 18f/255f));

        NotificationCenter.DefaultCenter.PostNotification(gameObject, "PlayerItemSelected", this);
    }

    private void Deselected()
    {
        ChangeColor(Color.white);
    }

    private void ChangeColor(Color c)
    {
        // Fades to the target color over 0.15 seconds instead of switching at once.
        TweenColor.Begin(Background.gameObject, 0.15f, c);
    }

    #endregion
}
