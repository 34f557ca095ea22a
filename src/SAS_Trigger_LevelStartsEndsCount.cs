/*
 * Calls TriggerAction once the selected level start and end notifications reach count.
 */
using UnityEngine;

public class SAS_Trigger_LevelStartsEndsCount : Abstract_SAS_Trigger {
	
	public int count = 1;
	public bool onLevelStart = true;
	public bool onLevelEnd;

	int currentCount;

	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");	
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelEnded");	
	}
	
	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");	
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelEnded");	
	}
	
	void LevelStarted () {
		if (onLevelStart) {

			currentCount++;
			// Fires only when the tally equals count, and the tally is never reset; with both
			// flags on, a start followed by an end fires at count 2.
			if (currentCount == count)
				TriggerAction();

		}
	}
    
	void LevelEnded () {
		if (onLevelEnd) {

			currentCount++;
			if (currentCount == count)
				TriggerAction();

		}
	}
}
