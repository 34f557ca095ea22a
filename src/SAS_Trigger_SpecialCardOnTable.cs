/*
 * After each table deal, waits one frame and then calls TriggerAction if the table holds a card of
 * the selected special kind, mapping each enum value to its own CardTable query.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SAS_Trigger_SpecialCardOnTable : Abstract_SAS_Trigger {
	
	public enum SPECIAL_CARD_TYPE {
		
		WILD,
		STONED,
		BUSHED,
		THORNED
		
	}

	public SPECIAL_CARD_TYPE type;

	void OnEnable () {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "TableDealt");	

	}
	
	void OnDisable () {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "TableDealt");	
	}
	
	void TableDealt () {
		StartCoroutine(TableDealtCoroutine());
	}

	IEnumerator TableDealtCoroutine () {
		
		yield return null;

		if (IsSpecialCardOnTable()) {
			TriggerAction();
		}

	}

	public bool IsSpecialCardOnTable () {

		switch (type) {
			
		case SPECIAL_CARD_TYPE.WILD: 
			return CardTable.Instance.IsWildCardOnTable();

		case SPECIAL_CARD_TYPE.STONED: 
			return CardTable.Instance.IsStonedCardOnTable();

		case SPECIAL_CARD_TYPE.BUSHED: 
			return CardTable.Instance.IsBushedCardOnTable();

		case SPECIAL_CARD_TYPE.THORNED: 
			return CardTable.Instance.IsThornedCardOnTable();
			
		default:
			// Reached only by a value outside the four declared ones, such as one cast from an
			// int; it logs an error and reports no card.
			Debug.LogError("Unknown SPECIAL_CARD_TYPE: " + type.ToString());
			return false;

		}

	}
    
}
