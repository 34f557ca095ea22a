/*
 * On each DragonHatchedChanged notification, calls TriggerAction only if the player's dragon is
 * now marked hatched.
 */
using UnityEngine;

public class SAS_Trigger_DragonHatched : Abstract_SAS_Trigger {
	
	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "DragonHatchedChanged");	
	}

	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "DragonHatchedChanged");	
	}

	void DragonHatchedChanged () {
		if (PlayerManager.Instance.Player.DragonHatched)
			TriggerAction();
	}
    
}
