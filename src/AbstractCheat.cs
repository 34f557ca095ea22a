/*
 * Debug cheat base that starts disabled, is toggled on and off by a KeyPhraseTyped message, and
 * while enabled runs ExecuteCheat each time its key is pressed.
 */
using UnityEngine;

public abstract class AbstractCheat : MonoBehaviour {
	public string key = "f1";
	
	void Start() {
		this.enabled = false;
	}
	
	void KeyPhraseTyped() {
		this.enabled = !this.enabled;
	}
	
	void Update() {
		if (Input.GetKeyDown(key)) {
			ExecuteCheat();
		}
	}
	
	protected abstract void ExecuteCheat();
}
