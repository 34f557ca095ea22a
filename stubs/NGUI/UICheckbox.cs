// Stand-in for NGUI's UICheckbox: a click toggles isChecked.
using UnityEngine;

public class UICheckbox : MonoBehaviour
{
    public bool isChecked { get; set; }

    void OnClick()
    {
        isChecked = !isChecked;
    }
}
