// Stand-in for NGUI's UIInput: while selected, takes the typed characters (backspace deletes); its label shows the text and the caret.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public string caratChar = "|";

    private string mText = string.Empty;
    private bool mSelected;

    public string text
    {
        get { return mText; }
        set { mText = value; UpdateLabel(); }
    }

    public bool selected
    {
        set { mSelected = value; UpdateLabel(); }
    }

    void Update()
    {
        if (!mSelected || string.IsNullOrEmpty(Input.inputString))
        {
            return;
        }
        string s = mText;
        foreach (char c in Input.inputString)
        {
            if (c == '\b')
            {
                if (s.Length > 0) s = s.Substring(0, s.Length - 1);
            }
            else if (c >= ' ')
            {
                s += c;
            }
        }
        text = s;
    }

    private void UpdateLabel()
    {
        label.text = mSelected ? mText + caratChar : mText;
    }
}
