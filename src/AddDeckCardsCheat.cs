/*
 * Cheat that adds amount cards to the deck found through the CardDeck tag on each key press.
 */
using UnityEngine;

public class AddDeckCardsCheat : AbstractCheat {
	public int amount = 5;
	
	protected override void ExecuteCheat() {
		CardDeck deck = GameObject.FindGameObjectWithTag("CardDeck").GetComponent<CardDeck>();
		deck.CheatAddCardsCount(amount);
	}
}
