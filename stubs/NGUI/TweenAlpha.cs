// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget on its object (or below it) from 'from' to 'to'.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private UIWidget widget;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (widget == null)
        {
            widget = GetComponentInChildren<UIWidget>();
        }
        widget.alpha = Mathf.Lerp(from, to, factor);
    }
}
