/*
 * Acts for the robot by triggering the same handlers a player's taps would, using SendMessage on
 * objects found in the scene or on the manager singletons. It also records deck cards used per
 * level in a RobotResults store created on Start.
 */
using UnityEngine;

public class RobotHand : MonoBehaviour {

    private RobotResults rResults;

    void Start()
    {
        rResults = new RobotResults();
    }

    public void GoToMapFromMM()
    {
        MMManager.Instance.PlayTapped();
    }

    public void SelectLevelOnMap(int index)
    {
        // If no button has the index, the selection stays unchanged; if several do, the last one
        // found wins.
        MapButton[] buttons = FindObjectsOfType(typeof(MapButton)) as MapButton[];

        foreach(MapButton button in buttons)
        {
            if(button.stageIndex == index)
            {
                MapManager.Instance.SelectedMapButton = button;
            }
        }
    }

    public void PlaySelectedLevel()
    {
        MapManager.Instance.StartLevel();
    }

    public void StartLevel()
    {
        LoadingPlayButton playButton = FindObjectOfType(typeof(LoadingPlayButton)) as LoadingPlayButton;
        playButton.SendMessage("OnTap");
    }

    public void TakeCard(Card card)
    {
        card.SendMessage("OnTap");
    }

    public void FlipDeck()
    {
       // A tap is sent only while the deck's collider is enabled, so calls at other times do
       // nothing.
       if(CardDeck.Instance.collider.enabled)
        {
            CardDeck.Instance.SendMessage("OnTap");
        }
    }

    public void CheatMoreDeckCards()
    {
        CardDeck.Instance.CheatAddCardsCount(5);
    }

    public void TapNextLevel()
    {
        SummaryManager summMan = FindObjectOfType(typeof(SummaryManager)) as SummaryManager;
        summMan.SendMessage("NextTapped");
    }

    public void SaveUsedDeckCards(int stageIndex, int levelIndex, int usedCards)
    {
        rResults.SaveResults(stageIndex, levelIndex, usedCards);
    }

    public void ResetResults()
    {
        rResults.ResetResults();
    }

    /// <summary>
    /// LoadGratz and LoadMM send the same message; which scene opens depends on the LoadLevelScript
    /// found first.
    /// </summary>
    public void LoadGratz()
    {
        LoadLevelScript loadScript = FindObjectOfType(typeof(LoadLevelScript)) as LoadLevelScript;
        loadScript.SendMessage("LoadLevel");
    }

    public void LoadMM()
    {
        LoadLevelScript loadScript = FindObjectOfType(typeof(LoadLevelScript)) as LoadLevelScript;
        loadScript.SendMessage("LoadLevel");
    }
}
