/*
 * Keeps the player's wild cards as child objects made from wildCardPrefab, laid out in a row at
 * steps of cardOffset. Their order in the list is their order on screen. The LevelStarted
 * notification rebuilds the row from the ranks saved on the player, and ranks become definitions
 * through Croupier's wildCardDefinitions. A tap wraps the card and the current foundation card in
 * a UseWildCard command that runs through UndoManager. ExecuteWildCard and UndoWildCard are the
 * two directions of that change: one plays the effect and makes the card the foundation, and the
 * other puts a card back and restores the old foundation.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene singleton keeping the player's wild cards as a row of WildCard objects under itself; a
/// tapped one becomes the foundation card through an undoable UseWildCard.
/// </summary>
public class WildCardInventory : MonoBehaviour {

    /// <summary>
    /// The first inventory to wake is registered here; a later one only logs a warning.
    /// </summary>
    private static WildCardInventory instance;

    public GameObject wildCardPrefab;
    /// <summary>
    /// Card i sits at cardOffset * i in local space, so the third card (i = 2) is at (0.44, 0, 0).
    /// </summary>
    public Vector3 cardOffset = new Vector3(0.22f, 0f, 0f);

    private List<WildCard> wildCards = new List<WildCard>();

    public static WildCardInventory Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of WildCardInventory is acceptable!");
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    private void OnEnable () {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "UndoCardTaken");
    }

    private void OnDisable () {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "UndoCardTaken");
    }

    /// <summary>
    /// The row is rebuilt from the saved ranks, so cards used in an unfinished table come back.
    /// </summary>
    private void LevelStarted () {
        // Destroy takes effect at the end of the frame, so the list is cleared explicitly rather
        // than waiting for the objects to go.
        foreach (WildCard wCard in wildCards) {
            Destroy(wCard.gameObject);
        }
        wildCards.Clear();

        foreach (int rank in PlayerManager.Instance.Player.GetWildCardRanks()) {
            AddWildCard(GetWildCardDefinition(rank));
        }
    }

    /// <summary>
    /// Undoing the take of a table wild card takes the collected card out of the row again.
    /// </summary>
    private void UndoCardTaken (NotificationCenter.Notification n) {
        // Only takes from the table's wild positions affect the row; undoing any other take is
        // ignored here.
        if (n.Sender.GetComponent<CardPosition>().isWild) {
            int rank = ((CardDefinition)n.Data).Rank;
            WildCard wCard = null;
            // The loop does not stop at a match, so the last card of that rank is removed: for
            // ranks [3, 5, 3] and rank 3, the card at index 2 goes.
            foreach (WildCard collected in wildCards) {
                if (collected.Definition.Rank == rank) {
                    wCard = collected;
                }
            }
            RemoveWildCard(wCard);
            Destroy(wCard.gameObject);
        }
    }

    public void CollectWildCard (int rank) {
        AddWildCard(GetWildCardDefinition(rank));
    }

    public void CheatAddWildCard (int rank) {
        CollectWildCard(rank);
    }

    /// <summary>
    /// A new list each call: the player keeps the list it is given.
    /// </summary>
    public List<int> GetWildCardRanks () {
        List<int> ranks = new List<int>();
        foreach (WildCard wCard in wildCards) {
            ranks.Add(wCard.Definition.Rank);
        }
        return ranks;
    }

    public void WildCardTapped (WildCard wCard) {
        // The foundation definition is captured before the wild card replaces it, so the command
        // can hand it back to UndoWildCard.
        UseWildCard useWildCard = UseWildCard.Create(wCard, CardDeck.Instance.ActualFoundationCard.Definition);
        UndoManager.Instance.Execute(useWildCard);
    }

    public void ExecuteWildCard (WildCard wCard) {
        // The card leaves the list at once, so the row closes the gap and GetWildCardRanks omits
        // it while the effect plays; its object is destroyed only in WildCardExecuted.
        RemoveWildCard(wCard);
        LevelEffectManager.Instance.ExecuteWildCard(wCard, WildCardExecuted);
    }

    private void WildCardExecuted (WildCard wCard) {
        CardDeck.Instance.SetCardDefinitionAsFoundation(wCard.Definition);
        Destroy(wCard.gameObject);
    }

    public void UndoWildCard (CardDefinition definition, CardDefinition lastFoundationCardDefinition) {
        // The card comes back at the end of the row, not at its old place: using 7 from [2, 7, 9]
        // and undoing gives [2, 9, 7].
        AddWildCard(definition);
        CardDeck.Instance.SetCardDefinitionAsFoundation(lastFoundationCardDefinition);
    }

    private CardDefinition GetWildCardDefinition (int rank) {
        // The first definition with a matching rank wins.
        foreach (CardDefinition definition in Croupier.Instance.wildCardDefinitions) {
            if (definition.Rank == rank) {
                return definition;
            }
        }
        return null;
    }

    private void AddWildCard (CardDefinition definition) {
        GameObject wObject = (GameObject)Instantiate(wildCardPrefab);
        wObject.name = "WildCard" + definition.Rank;
        // The card is parented before its local rotation and scale are reset, so it takes the
        // row's orientation and size whatever the prefab had.
        wObject.transform.parent = transform;
        wObject.transform.localRotation = Quaternion.identity;
        wObject.transform.localScale = Vector3.one;

        WildCard wCard = wObject.GetComponent<WildCard>();
        wCard.Definition = definition;
        wildCards.Add(wCard);
        Reposition();
    }

    private void RemoveWildCard (WildCard wCard) {
        wildCards.Remove(wCard);
        Reposition();
    }

    private void Reposition () {
        for (int i = 0; i < wildCards.Count; i++) {
            wildCards[i].transform.localPosition = cardOffset * i;
        }
    }

}
