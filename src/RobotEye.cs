/*
 * Answers the robot's questions about game state: which scene is loaded, judged by its name, which
 * card to take next, how many positions are still filled, the deck size, and whether stages
 * remain.
 */
using UnityEngine;

public class RobotEye : MonoBehaviour {

    public string sceneName_MM = "MM";
    public string sceneName_Map = "Map";
    public string sceneName_LevelLoading = "LoadingLevel";
    public string sceneName_Outro = "Outro";
    public string sceneName_Gratz = "Gratz";
    
    public bool IsInMM()
    {
        return Application.loadedLevelName.Equals(sceneName_MM);
    }

    public bool IsInMap()
    {
        return Application.loadedLevelName.Equals(sceneName_Map);
    }

    public bool IsInOutro()
    {
        return Application.loadedLevelName.Equals(sceneName_Outro);
    }

    public bool IsInGratz()
    {
        return Application.loadedLevelName.Equals(sceneName_Gratz);
    }

    public bool IsLevelLoaded()
    {
        // In the loading scene the level counts as ready only once ContentLoader exists and
        // reports its content loaded.
        return Application.loadedLevelName.Equals(sceneName_LevelLoading) && ContentLoader.Instance != null && ContentLoader.Instance.ContentLoaded;
    }

    public Card GetNextPlayableCard()
    {
        // Starting at -1 lets positions with priority 0 qualify; the strict comparison keeps the
        // first card found among equal priorities, and null means nothing can be taken.
        int priority = -1;
        Card bestCard = null;

        foreach(CardPosition cardPosition in MasterLevelManager.Instance.CardPositions)
        {
            if(cardPosition.Valid && cardPosition.Card.Clickable && CardManager.Instance.CanCardBeTaken(cardPosition.Card) && cardPosition.Priority > priority)
            {
                priority = cardPosition.Priority;
                bestCard = cardPosition.Card;
            }
        }

        return bestCard;
    }

    public int GetNumberOfCardsOnTable()
    {
        int count = 0;

        foreach (CardPosition cardPosition in MasterLevelManager.Instance.CardPositions)
        {
            if (cardPosition.Valid)
            {
                count++;
            }
        }

        return count;
    }

    public int GetDeckSize()
    {
        return CardDeck.Instance.CardsCount;
    }
    
    public bool MoreLevelsToPlay()
    {
        // False only when the current stage is 20 and its result is done; stage 20 is the last
        // slot of the player's results.
        return PlayerManager.Instance.Player.CurrentStageIndex < 20 || !PlayerManager.Instance.Player.GetCurrentStageResult().CurrentlyDone;
    }

    public bool IsCurrentStageDone()
    {
        return PlayerManager.Instance.Player.GetCurrentStageResult().CurrentlyDone;
    }
}
