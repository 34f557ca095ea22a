/*
 * Wraps one deck draw as an undoable command. Execute draws through the deck, and Undo hands back
 * the foundation card definition that Create captured.
 */
using UnityEngine;

public class FlipDeck : ICommand {
	private CardDeck cDeck;
	private CardDefinition lastFoundationCardDefinition;
	
	private FlipDeck() {
	}
	
	public static FlipDeck Create(CardDeck cardDeck, CardDefinition lastFoundationCardDefinition) {
		return new FlipDeck() { cDeck = cardDeck, lastFoundationCardDefinition = lastFoundationCardDefinition};
	}

	public void Execute() {
		cDeck.ExecuteDrawCard();
	}
	
	public void Undo() {
		cDeck.UndoDrawCard(lastFoundationCardDefinition);
	}
}
