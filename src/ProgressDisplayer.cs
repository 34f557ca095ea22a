using System.Collections;
using UnityEngine;

public class ProgressDisplayer : MonoBehaviour
{
	public UISlider progress;
	public float startValue;
	public float endValue;
	public float speed = 1.0f;
	
	private bool done;
	
	public void StartProgress()
	{
		// Started by name so a new call can stop the last run before it starts from startValue.
		StopCoroutine("UpdateProgressCoroutine");
		StartCoroutine("UpdateProgressCoroutine");
	}
	
	private IEnumerator UpdateProgressCoroutine()
	{
		progress.sliderValue = startValue;
		done = false;
		
		while(!done)
		{
			// The bar only moves upward, so an end value below the start is reached on the first
			// frame.
			progress.sliderValue += speed * Time.deltaTime;
			if (progress.sliderValue >= endValue)
			{
				done = true;
				progress.sliderValue = endValue;
			}
			yield return null;
		}
	}
}
