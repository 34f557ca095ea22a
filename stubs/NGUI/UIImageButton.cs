// Stand-in for NGUI's UIImageButton: a button that switches its collider and shows the normal or disabled sprite on target.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string disabledSprite;

    public bool isEnabled
    {
        get { return collider != null && collider.enabled; }
        set
        {
            collider.enabled = value;
            if (target != null)
            {
                target.spriteName = value ? normalSprite : disabledSprite;
            }
        }
    }
}
