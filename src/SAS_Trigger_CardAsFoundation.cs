/*
 * Counts how often the current foundation card has rank cardRank, checking after each card taken
 * or deck card drawn, and fires the trigger when the count reaches numberOfOccuranceBeforeTrigger.
 */
using UnityEngine;

public class SAS_Trigger_CardAsFoundation : Abstract_SAS_Trigger 
{
	public int cardRank = 1;
	public int numberOfOccuranceBeforeTrigger = 2;
	private int cardOccured = 0;
	
	private void OnEnable()
	{
		// Observers are added on enable and removed on disable, so events that arrive while the
		// object is disabled are not counted.
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardTaken");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "DeckCardDrawn");
	}
	
	private void OnDisable()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardTaken");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "DeckCardDrawn");
	}
	
	private void CardTaken()
	{
		CheckFoundationCard();
	}

	private void DeckCardDrawn()
	{
		CheckFoundationCard();
	}
	
	private void CheckFoundationCard()
	{
		if (IsCardFoundation())
		{
			cardOccured++;
			// Equality makes the trigger fire only on the exact hit. The counter is never reset,
			// so later matches do not fire it again.
			if (cardOccured == numberOfOccuranceBeforeTrigger)
			{
				TriggerAction();
			}
		}
		
	}
	
	private bool IsCardFoundation()
	{
		return CardDeck.Instance.ActualFoundationCard.Definition.Rank == cardRank;
	}
}
