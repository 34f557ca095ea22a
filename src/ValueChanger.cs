/*
 * Interpolates ActualValue linearly from startValue to endValue over duration seconds while
 * enabled, and reports reset, start and finish through SendMessage, plus the Done event on finish.
 */
using UnityEngine;

public class ValueChanger : MonoBehaviour
{
	public float startValue;
	public float endValue;	
	
	private float actualValue = 0f;
	private float t = 0f;

	public float duration = 1f;
	
	public event System.Action Done;
	
	public float ActualValue {
		get {
			return actualValue;	
		}
		private set {
			actualValue = value;
		}
	}
	
	private void Start()
	{
		// Disabled until StartComputing, so Update only runs during an animation.
		enabled = false;
		Reset();
	}
	
	private void Update()
	{
		// A duration of 0 makes t infinite on the first frame with positive delta time, so the run
		// ends at once.
		t += Time.deltaTime / duration;
		ActualValue = Mathf.Lerp(startValue, endValue, t);
		
		if (t >= 1)
		{
			enabled = false;
			ActualValue = endValue;
			SendMessage("ValueChangerDone", SendMessageOptions.DontRequireReceiver);
			if (Done != null) {
				Done();
			}
		}
	}
	
	public void StartComputing()
	{
		enabled = true;
		SendMessage("ValueChangerStarted", SendMessageOptions.DontRequireReceiver);
	}
	
	public void Reset() 
	{
		t = 0f;
		ActualValue = startValue;
		SendMessage("ValueChangerReset", SendMessageOptions.DontRequireReceiver);
	}
}
