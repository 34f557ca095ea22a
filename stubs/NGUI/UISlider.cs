// Stand-in for NGUI's UISlider: a value from 0 to 1; a change sends functionName to eventReceiver with the new value.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";

    private float mValue = 1f;

    public float sliderValue
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp(value, 0f, 1f);
            if (v == mValue) return;
            mValue = v;
            if (eventReceiver != null)
            {
                eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
