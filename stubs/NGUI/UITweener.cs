// Stand-in for NGUI's UITweener: while enabled, moves a factor from 0 to 1 over duration (or back), shapes it by animationCurve and hands it to OnUpdate.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear }
    public enum Style { Once, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public float duration = 1f;

    private float factor;
    private float direction = 1f;

    void Update()
    {
        factor += direction * (duration > 0f ? Time.deltaTime / duration : 1f);
        if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = factor > 1f ? 2f - factor : -factor;
            direction = -direction;
        }
        else if (style == Style.Once && (factor >= 1f || factor <= 0f))
        {
            factor = Mathf.Clamp(factor, 0f, 1f);
            Sample(factor, true);
            enabled = false;
            return;
        }
        Sample(factor, false);
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(animationCurve.Evaluate(Mathf.Clamp(factor, 0f, 1f)), isFinished);
    }

    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the current direction.</summary>
    public void Reset()
    {
        factor = direction < 0f ? 1f : 0f;
        Sample(factor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Restarts the object's tween of type T (adding one if missing) to run forward once over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.style = Style.Once;
        comp.factor = 0f;
        comp.direction = 1f;
        comp.enabled = true;
        return comp;
    }
}
