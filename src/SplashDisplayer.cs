/*
 * Shows a sequence of splash textures on a mesh, switching every splashTime seconds from the misc
 * data and optionally fading each in. AddSplash appends textures, also while display is under way,
 * and AllSplashesLoaded marks the list as complete. The done message goes to doneTarget once the
 * list is exhausted and complete, either on a timer tick or when the flag is set while the timer
 * is inactive.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ScreenFader))]
public class SplashDisplayer : MonoBehaviour
{
	public string doneTargetMethod = string.Empty;
	public MeshRenderer meshRenderer;
	public bool fadeSplashes = true;

	private Timer timer;
	private IList<Texture2D> splashes = new List<Texture2D>();
	private int currentSplash = -1;
	
	public GameObject doneTarget;
	private bool allSplashesLoaded = false;
	
	public bool AllSplashesLoaded {
		get {
			return allSplashesLoaded;
		}
		set {
			allSplashesLoaded = value;
			// The timer is inactive both before StartDisplayingSplashes and after the last tick,
			// so setting the flag true at either time sends the done message at once.
			if (allSplashesLoaded && !timer.Active) {
				doneTarget.SendMessage(doneTargetMethod, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	private ScreenFader fader;
	private ScreenFader Fader {
		get {
			if (fader == null) {
				fader = GetComponent<ScreenFader>();
			}
			return fader;
		}
	}
	
	private void Start()
	{
		if (doneTarget == null) {
			doneTarget = gameObject;
		}
		
		timer = new Timer();
		timer.Time = float.Parse(DataProvider.Misc.GetValue("splashTime"));
		timer.AutoOff = false;
		timer.TimeIsUpEvent += NextSplash;
		
		timer.Active = false;
	}
	
	private void Update()
	{
		timer.Update(Time.deltaTime);
	}
	
	private void NextSplash()
	{
		// With no new splash and the list not yet complete, nothing happens this tick and the
		// current splash stays up.
		if (HasMoreSplashes())
		{
			meshRenderer.material.mainTexture = GetNextSplash();
			
			if (fadeSplashes) {
				Fader.Fade(timer.Time);
			}
		}
		else if (AllSplashesLoaded)
		{
			timer.Active = false;
			doneTarget.SendMessage(doneTargetMethod, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void AddSplash(Texture2D splash)
	{
		splashes.Add(splash);

	}
	
	private bool HasMoreSplashes()
	{
		// currentSplash starts at -1, so with 3 splashes indices 0, 1 and 2 are shown and the
		// check fails once it reaches 2.
		return currentSplash < (splashes.Count - 1);
	}
	
	private Texture2D GetNextSplash()
	{
		currentSplash++;
		return splashes[currentSplash];
	}
	
	public void StartDisplayingSplashes()
	{
		// Shows the first splash at once instead of after the first interval.
		NextSplash();
		timer.Active = true;
	}
}
