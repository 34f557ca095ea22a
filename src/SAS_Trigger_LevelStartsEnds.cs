/*
 * Calls TriggerAction on level start, level end or both, as the two flags select, while enabled;
 * with the defaults, only a level start fires.
 */
using UnityEngine;

public class SAS_Trigger_LevelStartsEnds : Abstract_SAS_Trigger {
	
	public bool onLevelStart = true;
	public bool onLevelEnd;

	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");	
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelEnded");	
	}
	
	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");	
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelEnded");	
	}
	
	void LevelStarted () {
		if (onLevelStart)
			TriggerAction();
	}

	void LevelEnded () {
		if (onLevelEnd)
			TriggerAction();
	}
    
}
