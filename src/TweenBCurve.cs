/*
 * NGUI tweener that places the object on bCurve at the tween's factor, so the eased tween progress
 * maps directly to a position along the curve.
 */
using UnityEngine;

public class TweenBCurve : UITweener {
	public AbstractBCurve bCurve;

	// Current transform in the world -- faster than accessing 'transform' each time it's needed
	private Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	protected override void OnUpdate(float factor, bool isFinished) {
		cachedTransform.position = bCurve.GetCurvePoint(factor);
	}
	
    static public TweenBCurve Begin (GameObject go, AbstractBCurve bCurve, float duration)
    {
        TweenBCurve comp = UITweener.Begin<TweenBCurve>(go, duration);
        comp.bCurve = bCurve;

        // A zero or negative duration jumps straight to the curve's end point and disables the
        // tween.
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
