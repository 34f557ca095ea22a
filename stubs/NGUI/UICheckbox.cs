// Stand-in for NGUI's UICheckbox: a click toggles isChecked; a change sends functionName to eventReceiver with the new state.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName = "OnActivate";

    private bool mChecked;

    public bool isChecked
    {
        get { return mChecked; }
        set
        {
            if (value == mChecked) return;
            mChecked = value;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            {
                eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }
}
