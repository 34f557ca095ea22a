/*
 * Listens for deck-empty and deck-non-empty notifications while enabled and calls TriggerAction
 * for each one whose flag is set; with the defaults, only an emptied deck fires.
 */
using UnityEngine;

public class SAS_Trigger_DeckEmpty : Abstract_SAS_Trigger {
	
	public bool onDeckEmpty = true;
	public bool onDeckNonEmpty;

	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardDeckEmpty");	
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardDeckNonEmpty");	
	}
	
	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardDeckEmpty");	
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardDeckNonEmpty");	
	}
	
	void CardDeckEmpty () {
		if (onDeckEmpty)
			TriggerAction();
	}

	void CardDeckNonEmpty () {
		if (onDeckNonEmpty)
			TriggerAction();
	}
    
}
