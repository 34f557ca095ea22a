/*
 * Turns a typed key phrase into a CheatToggled notification through the default center.
 */
using UnityEngine;

public class ShowCheatInfo : MonoBehaviour {
	void KeyPhraseTyped() {
		NotificationCenter.DefaultCenter.PostNotification(gameObject, "CheatToggled");
	}
}
