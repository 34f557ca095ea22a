/*
 * Calls TriggerAction each time a PlayTapped notification arrives while this component is enabled.
 */
using UnityEngine;

public class SAS_Trigger_PlayTapped : Abstract_SAS_Trigger {
	
	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "PlayTapped");	
	}

	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "PlayTapped");	
	}

	void PlayTapped () {

		TriggerAction();
    }
    
}
