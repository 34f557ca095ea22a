/*
 * Makes the caret of an NGUI UIInput blink by swapping its caret character with an empty string,
 * shown for timeOn seconds and hidden for timeOff seconds.
 */
using UnityEngine;

[RequireComponent(typeof(UIInput))]
public class BlinkingInput : MonoBehaviour {
	public float timeOn = 0.8f;
	public float timeOff = 0.2f;
	
	private UIInput input;
	private string caratChar;
	private bool isCaratOn;
	private float timeToChange;
	private float currentTime;
	
	// Use this for initialization
	void Start() {
		input = GetComponent<UIInput>();
		caratChar = input.caratChar;
	}
	
	void Update() {
		currentTime += Time.deltaTime;
		// timeToChange starts at 0, so the first frame calls SetCarat(true) and the caret is shown
		// first.
		if (currentTime >= timeToChange) {
			SetCarat(!isCaratOn);
		}
	}
	
	void SetCarat(bool caratOn) {
		timeToChange = caratOn ? timeOn : timeOff;
		currentTime = 0;
		input.caratChar = caratOn ? caratChar : string.Empty;
		input.text = input.text;
		isCaratOn = caratOn;
	}
}
