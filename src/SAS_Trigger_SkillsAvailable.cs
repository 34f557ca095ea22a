/*
 * On each level start, calls TriggerAction only when the player's dragon level is at least 1.
 */
using UnityEngine;

public class SAS_Trigger_SkillsAvailable : Abstract_SAS_Trigger {
	
	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");	
	}

	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");	
	}

	void LevelStarted () {
		if (PlayerManager.Instance.Player.DragonLvl >= 1)
			TriggerAction();
	}
    
}
