/*
 * Plays one level automatically: StartPlayIngame counts occupied table positions through Eye, then
 * runs MakeNextStep until that count falls to zero. Each step takes the best playable card through
 * Hand or, when none is playable, flips the deck. Hand, Eye and Robot.Instance must be set
 * beforehand.
 */
using System.Collections;
using UnityEngine;

public class IngamePlayStrategy {

    private int cardsOnTable;
    public int DeckCardsUsed { get; private set; }

    public RobotHand Hand { get; set; }
    public RobotEye Eye { get; set; }

    public IEnumerator StartPlayIngame()
    {
        // Counts the deck card already showing, so a level cleared without flipping reports 1.
        DeckCardsUsed = 1;
        cardsOnTable = Eye.GetNumberOfCardsOnTable();
        Debug.Log("Remaining cards: " + cardsOnTable);

        while (!GameIsOver())
        {
            Debug.Log("Game is not over yet. Playing next step..");
            yield return Robot.Instance.StartCoroutine(MakeNextStep());
        }

        Debug.Log("Game is over. Deck cards used: " + DeckCardsUsed);
        yield return new WaitForSeconds(1f);
    }

    private IEnumerator MakeNextStep()
    {
        Card nextCard = Eye.GetNextPlayableCard();

        if(nextCard != null)
        {
            Hand.TakeCard(nextCard);
            // The count is kept locally rather than re-read from Eye; three cards on the table end
            // the loop after three takes.
            cardsOnTable--;
            Debug.Log("Card taken..");

            yield return new WaitForSeconds(0.75f);
        }
        else
        {
            // When two or fewer deck cards remain, the deck is topped up before the flip.
            if(Eye.GetDeckSize() <= 2)
            {
                Hand.CheatMoreDeckCards();
                Debug.Log("More deck cards cheated..");
                yield return new WaitForSeconds(0.5f);
            }

            Hand.FlipDeck();
            DeckCardsUsed++;
            Debug.Log("Deck flipped..");

            yield return new WaitForSeconds(0.75f);
        }
    }

    private bool GameIsOver()
    {
        return cardsOnTable == 0;
    }
}
