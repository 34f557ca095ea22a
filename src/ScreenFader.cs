/*
 * Fades a full-screen black texture by evaluating fadeCurve over normalized time; Fade sets the
 * duration and enables the component, and Update steps t from 0 until it reaches 1.
 */
using UnityEngine;

[RequireComponent (typeof (GUITexture))]
public class ScreenFader : MonoBehaviour
{
    public AnimationCurve fadeCurve;
    
    GUITexture texture;
    float t;
    float duration = 1;
    bool startsFaded = true;
    
    void Start()
    {
        texture = GetComponent<GUITexture>();
        texture.color = new Color(0, 0, 0, startsFaded ? 1 : 0);
        texture.enabled = startsFaded;
        // Stays disabled until Fade, so Update does not run before then.
        enabled = false;
    }
    
    void Update()
    {
        // With duration 2, t reaches 1 after about 2 seconds of frames.
        t += Time.deltaTime / duration;
        float alpha = fadeCurve.Evaluate(t);
        texture.color = new Color(0, 0, 0, alpha);
        
        if (t >= 1)
        {
            enabled = false;
            // The texture stays shown only if the curve ends with some opacity.
            texture.enabled = alpha > 0;
        }   
    }
    
    public void Fade(float duration)
    {
        this.duration = duration;
        t = 0;
        texture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        texture.enabled = true;
        enabled = true;
    }
}
