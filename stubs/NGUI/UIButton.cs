// Stand-in for NGUI's UIButton: its enabled state is its collider's, so a disabled button takes no tap.
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public bool isEnabled
    {
        get { return collider.enabled; }
        set { collider.enabled = value; }
    }
}
