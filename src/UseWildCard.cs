/*
 * Undoable command for playing a wild card. Execute hands the card to WildCardInventory, and Undo
 * returns its definition together with the last foundation card definition captured at creation.
 */
using UnityEngine;

public class UseWildCard : ICommand {

    private WildCard wildCard;
    private CardDefinition lastFoundationCardDefinition;

    private UseWildCard () {}

    public static UseWildCard Create (WildCard wildCard, CardDefinition lastFoundationCardDefinition) {
        return new UseWildCard() {
            wildCard = wildCard,
            lastFoundationCardDefinition = lastFoundationCardDefinition
        };
    }

    public void Execute () {
        WildCardInventory.Instance.ExecuteWildCard(wildCard);
    }

    public void Undo () {
        WildCardInventory.Instance.UndoWildCard(wildCard.Definition, lastFoundationCardDefinition);
    }

}
