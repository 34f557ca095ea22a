// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object from 'from' to 'to'.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    private UIWidget widget;

    private UIWidget Widget
    {
        get
        {
            if (widget == null)
            {
                // This tints only a widget; NGUI's TweenColor also tints a renderer's material or
                // a light.
                widget = GetComponent<UIWidget>();
            }
            return widget;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        Widget.color = new Color(Mathf.Lerp(from.r, to.r, factor), Mathf.Lerp(from.g, to.g, factor), Mathf.Lerp(from.b, to.b, factor), Mathf.Lerp(from.a, to.a, factor));
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
        comp.from = comp.Widget.color;
        comp.to = color;
        return comp;
    }
}
