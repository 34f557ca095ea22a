/*
 * Calls TriggerAction each time a ContentLoaded notification arrives while this component is
 * enabled.
 */
using UnityEngine;

public class SAS_Trigger_ContentLoaded : Abstract_SAS_Trigger {

	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "ContentLoaded");	
	}

	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ContentLoaded");	
	}

	void ContentLoaded () {
		TriggerAction();
    }
}
