/*
 * Drives a slider from a countdown Timer. StartTimer resets and starts the timer, while Update
 * advances it every frame but refreshes the slider only every updateEachFrame frames. When time
 * runs out the slider snaps to its end value and OnFinished fires. Filling mode runs the slider
 * from 0 to 1, otherwise from 1 to 0.
 */
using UnityEngine;

public class ProgressFromTimer : MonoBehaviour {
	
	public UISlider slider;
	private Timer timer;
	public float time = 5f;
	public bool filling = true;
	private bool initialized = false;
	
	public int updateEachFrame = 15;
	private int framesSinceUpdate = 0;
	
	public event System.Action OnFinished;
	
	private void Start() {
		Init();
	}
	
	private void Init() {
		
		// Init runs from both Start and StartTimer, so StartTimer works before Start, and this
		// flag keeps the timer from being created twice.
		if (initialized)
			return;
		
		initialized = true;
		
		timer = new Timer();
		timer.Time = time;
		timer.AutoOff = true;
		timer.TimeIsUpEvent += TimerDone;
		
		timer.Active = false;
		timer.UpdatingMono = this;
	}
	
	private void Update() {
		timer.Update(Time.deltaTime);
		framesSinceUpdate++;
		
		if (framesSinceUpdate >= updateEachFrame) {
			framesSinceUpdate = 0;
			if (timer.Active) {
				UpdateSlider();
			}
		}
	}
	
	private void UpdateSlider() {
		// Fraction of time elapsed: with time 5 and 2 remaining this gives 0.6 when filling and
		// 0.4 when draining.
		float value = filling ? 1f - timer.RemainingTime / timer.Time : timer.RemainingTime / timer.Time;
		UpdateSlider(value);
	}
	
	private void UpdateSlider(float value) {
		slider.sliderValue = value;
	}
	
	private void TimerDone() {
		UpdateSlider(filling ? 1f : 0f);
		
		if(OnFinished != null)
			OnFinished();
	}
	
	public void StartTimer() {
		Init();
		
		UpdateSlider(filling ? 0f : 1f);
		timer.ResetTime();
		timer.Active = true;
	}
	
	public void SetTime(float newTime) {
		time = newTime;
		timer.Time = newTime;
		timer.ResetTime();
	}
}
