/*
 * Keeps the undo button's enabled state in step with UndoManager. Each of three UndoManager
 * notifications, on max uses, used count or commands, enables the button exactly when UndoManager
 * reports an undo available.
 */
using UnityEngine;

public class UndoButton : MonoBehaviour {
	private UIImageButton button;
	/// <summary>
	/// Looks up the UIImageButton on first use and keeps it.
	/// </summary>
	private UIImageButton Button {
		get {
			if(button == null) {
				button = GetComponent<UIImageButton>();
			}
			return button;
		}
	}
	
	void OnEnable() {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "UndoManager_MaxUsesChanged");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "UndoManager_UsedCountChanged");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "UndoManager_CommandsChanged");
	}

	void OnDisable() {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "UndoManager_MaxUsesChanged");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "UndoManager_UsedCountChanged");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "UndoManager_CommandsChanged");
	}
	
	private void UndoManager_MaxUsesChanged() {
		RefreshButton();
	}
	
	private void UndoManager_UsedCountChanged() {
		RefreshButton();
	}
	
	private void UndoManager_CommandsChanged() {
		RefreshButton();
	}
	
	private void RefreshButton() {
		Button.isEnabled = UndoManager.Instance.UndoAvailable;
	}
}
