/*
 * Hides the cheat info label when enabled and flips its visibility on every CheatToggled
 * notification, listening only while the component is enabled.
 */
using UnityEngine;

public class CheatInfo : MonoBehaviour {
	public UILabel label;
	
	private bool infoOn;
	
	void OnEnable() {
		ShowInfo(false);
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "CheatToggled");
	}

	void OnDisable() {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CheatToggled");
	}
	
	void CheatToggled(NotificationCenter.Notification n) {
		ShowInfo(!infoOn);
	}
	
	void ShowInfo(bool show) {
		label.enabled = show;
		infoOn = show;
	}
}
