// Stand-in for NGUI's UIImageButton: a button whose enabled state is its collider's.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
    public bool isEnabled
    {
        get { return collider.enabled; }
        set { collider.enabled = value; }
    }
}
