using UnityEngine;
using PathologicalGames;

/// <summary>
/// Deals cards from a shuffled deck of the card definitions; every card comes from and goes back
/// to the cards pool.
/// </summary>
public class Croupier : MonoBehaviour {

    private static Croupier instance;
    public static Croupier Instance {
        get {
            return instance;
        }
    }

    public string cardsPoolName = "Cards";
    public Transform cardPrefab;
    public Transform foundationCardPrefab;

    public CardDefinition[] cardDefinitions;
    public CardDefinition[] wildCardDefinitions;
    public CardDefinition hammerCardDefinition;
    public CardDefinition swordCardDefinition;
    public CardDefinition shieldCardDefinition;

    private BrivaVia.RandomDeck deck;
    private BrivaVia.RandomDeck wildDeck;

    private void Awake() {
        if(instance == null) {
            instance = this;
        }
        else {
            Debug.LogWarning("Only one instance of Croupier is acceptable!");
        }
    }

    private void OnDestroy() {
        instance = null;
    }

    private SpawnPool cardsPool;
    private SpawnPool CardsPool {
        get {
            if(cardsPool == null) {
                cardsPool = PoolManager.Pools[cardsPoolName];
            }
            return cardsPool;
        }
    }

    /// <summary>
    /// Table and foundation cards draw from one deck, which reshuffles itself when drawn empty.
    /// </summary>
    public void NewDeck() {
        deck = BrivaVia.RandomDeck.FromDeckSize(cardDefinitions.Length, true);
        wildDeck = BrivaVia.RandomDeck.FromDeckSize(wildCardDefinitions.Length, true);
    }

    public Card GetNextCard() {
        return SpawnCard(cardDefinitions[deck.Next()]);
    }

    public Card GetNextWildCard() {
        return SpawnCard(wildCardDefinitions[wildDeck.Next()]);
    }

    public Card GetHammerCard() {
        return SpawnCard(hammerCardDefinition);
    }

    public Card GetSwordCard() {
        return SpawnCard(swordCardDefinition);
    }

    public Card GetShieldCard() {
        return SpawnCard(shieldCardDefinition);
    }

    public FoundationCard GetNextFoundationCard() {
        FoundationCard card = CardsPool.Spawn(foundationCardPrefab).GetComponent<FoundationCard>();
        card.Definition = cardDefinitions[deck.Next()];
        return card;
    }

    public Transform GetNextCoverCard() {
        Card card = SpawnCard();
        card.Flip(false, false);
        return card.transform;
    }

    /// <summary>
    /// Moved back under the pool's group first, so the card outlives the table it lay on.
    /// </summary>
    public void ReturnCard(Transform card) {
        card.parent = CardsPool.group;
        CardsPool.Despawn(card);
    }

    private Card SpawnCard(CardDefinition definition) {
        Card card = SpawnCard();
        card.Definition = definition;
        return card;
    }

    /// <summary>
    /// Not clickable until a table position refreshes it, so a card flying elsewhere takes no tap.
    /// </summary>
    private Card SpawnCard() {
        Card card = CardsPool.Spawn(cardPrefab).GetComponent<Card>();
        card.Clickable = false;
        return card;
    }
}
