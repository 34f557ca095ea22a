/*
 * Calls TriggerAction each time a LastLevelFailed notification arrives while this component is
 * enabled.
 */
using UnityEngine;

public class SAS_Trigger_LastLevelFailed : Abstract_SAS_Trigger {

	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LastLevelFailed");	
	}

	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LastLevelFailed");	
	}

	void LastLevelFailed () {

		TriggerAction();
    }
    
}
