/*
 * Undoable command that removes a card from a position, either by taking it or by smashing it. It
 * stores the card definition and the last foundation card definition captured at creation. Undo
 * hands both back to the card position, whichever variant ran.
 */
using UnityEngine;

public class TakeCard : ICommand {

    private CardPosition cardPosition;
    private CardDefinition cardDefinition;
    private CardDefinition lastFoundationCardDefinition;
    private bool takeCard;

    /// <summary>
    /// The constructor is private, so instances come only from Take or Smash.
    /// </summary>
    private TakeCard () {}

    private static TakeCard Create (bool takeCard, CardPosition cardPosition, CardDefinition cardDefinition, CardDefinition lastFoundationCardDefinition) {
        return new TakeCard() {
            takeCard = takeCard,
            cardPosition = cardPosition,
            cardDefinition = cardDefinition,
            lastFoundationCardDefinition = lastFoundationCardDefinition
        };
    }

    public static TakeCard Take (CardPosition cardPosition, CardDefinition cardDefinition, CardDefinition lastFoundationCardDefinition) {
        return Create(true, cardPosition, cardDefinition, lastFoundationCardDefinition);
    }

    public static TakeCard Smash (CardPosition cardPosition, CardDefinition cardDefinition, CardDefinition lastFoundationCardDefinition) {
        return Create(false, cardPosition, cardDefinition, lastFoundationCardDefinition);
    }

    public void Execute () {
        // The flag set by the factory picks the action. Undo is the same for both variants.
        if (takeCard) {
            cardPosition.ExecuteTakeCard();
        } else {
            cardPosition.ExecuteSmashCard();
        }
    }

    public void Undo () {
        cardPosition.UndoTakeCard(cardDefinition, lastFoundationCardDefinition);
    }
   
}
