// Stand-in for NGUI's UIWidget: the base of drawn widgets, with a tint colour and its alpha.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}
