/*
 * Watches key presses for a phrase, read from DataProvider.Misc under keyPhrase or taken as typed,
 * and sends KeyPhraseTyped with the phrase to this GameObject when the whole phrase has been typed
 * in order. The match index is the only state; each key press either advances it or resets it to
 * 0.
 */
using UnityEngine;

public class KeyPhraseTypedTrigger : MonoBehaviour
{
    #region public properties

    public string keyPhrase = "xxx";
    public bool loadFromXML = true;
	
    #endregion

    #region private properties

    private int keyPhraseAlreadyTypedIndex = 0;
    private string finalKeyPhrase = "xxxml";

    #endregion

    #region interface methods

    void Start()
    {
        if (loadFromXML)
        {
            finalKeyPhrase = DataProvider.Misc.GetValue(keyPhrase);
        }
        else
        {
            finalKeyPhrase = keyPhrase;
        }
    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            string key = GetNextKey();
            // A wrong key resets the match without counting itself as a new start: with phrase
            // abc, typing aabc does not fire, because the second a resets the index and the rest
            // no longer lines up.
            if (Input.GetKeyDown(key))
            {
                keyPhraseAlreadyTypedIndex++;
            }
            else
            {
                keyPhraseAlreadyTypedIndex = 0;
            }
            if (keyPhraseAlreadyTypedIndex == finalKeyPhrase.Length)
            {
                // The index is reset before sending so the phrase can be typed again, for example
                // to toggle a cheat back off.
                keyPhraseAlreadyTypedIndex = 0;
                SendMessage("KeyPhraseTyped", finalKeyPhrase, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    #endregion

    #region methods

    string GetNextKey()
    {
        // The character is passed to GetKeyDown as a key name, so every phrase character must name
        // a key, such as a letter or digit.
        return finalKeyPhrase[keyPhraseAlreadyTypedIndex].ToString();
    }

    #endregion
}
