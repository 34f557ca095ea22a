using UnityEngine;

/// <summary>
/// Countdown driven by its owner's Update. When the time is up it stops (AutoOff) or starts the
/// next interval, then raises TimeIsUpEvent, so a handler may restart or stop it.
/// </summary>
public class Timer {
	
	private float time;
	
	public event System.Action TimeIsUpEvent;
	
	public float Time {
		get { return time; }
		set {
			time = value;
			RemainingTime = value;
		}
	}
	
	public float RemainingTime { get; private set; }
	public bool Active { get; set; }
	public bool AutoOff { get; set; }
	
	/// <summary>
	/// The behaviour whose Update calls Update on this timer.
	/// </summary>
	public MonoBehaviour UpdatingMono { get; set; }
	
	public void Update(float dt) {
		if (!Active)
			return;
		
		RemainingTime -= dt;
		if (RemainingTime > 0f)
			return;
		
		if (AutoOff) {
			RemainingTime = 0f;
			Active = false;
		}
		else {
			// The overshoot is carried into the next interval so intervals keep their length.
			RemainingTime += time;
		}
		
		if (TimeIsUpEvent != null)
			TimeIsUpEvent();
	}
	
	public void ResetTime() {
		RemainingTime = time;
	}
}
