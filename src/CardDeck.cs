/*
 * Manages the draw pile and the single foundation card for a level. A level start resets the pile
 * count and draws the first foundation card. A tap on the deck becomes a FlipDeck command run by
 * the undo system, and ExecuteDrawCard and UndoDrawCard are the forward and backward steps.
 * Definitions that are undone are pushed onto a stack and popped by the next draw, so redrawing
 * after an undo brings back the same card. The collider stays enabled only while cards remain, and
 * notifications are posted as the count changes or crosses zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardDeck : MonoBehaviour {

    /// <summary>
    /// Set by the first instance to wake; later instances only log a warning and leave it
    /// unchanged.
    /// </summary>
    private static CardDeck instance;
    public static CardDeck Instance {
        get {
            return instance;
        }
    }
    
    public int cardsCount = 0;
    /// <summary>
    /// Sprites of the visible pile. Sprite i is hidden once a draw brings the count to i, so while
    /// more cards remain than there are sprites, all of them stay shown.
    /// </summary>
    public UISprite[] deckCards;

    public int CardsCount {
        get {
            return cardsCount;
        }
        private set {
            cardsCount = value;
        }
    }

    public CardDefinition PreviousFoundationCardDefinition { get; private set; }
    public FoundationCard ActualFoundationCard { get; private set; }

    /// <summary>
    /// Definitions taken back by UndoDrawCard, reused last-in-first-out by the next draws.
    /// </summary>
    private Stack<CardDefinition> nextFoundationCardDefinitions = new Stack<CardDefinition>();

    private void Awake() {
        if(instance == null) {
            instance = this;
        }
        else {
            Debug.LogWarning("Only one instance of CardDeck is acceptable!");
        }
    }

    private void OnDestroy() {
        instance = null;
    }

    private void OnEnable() {
        // The private handlers below carry the names of these notifications.
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelEnded");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelExiting");
    }

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelEnded");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelExiting");
    }

    private void LevelStarted() {
        Reset();
        ExecuteDrawCard();
    }

    private void LevelEnded() {
        // The old card goes back to the croupier after a short delay. Clearing both references
        // stops the next level's first draw from recording this card as the previous one.
        StartCoroutine(ReturnFoundationCardCoroutine(ActualFoundationCard));
        ActualFoundationCard = null;
        PreviousFoundationCardDefinition = null;
    }

    private void LevelExiting() {
        if(ActualFoundationCard != null) {
            Croupier.Instance.ReturnCard(ActualFoundationCard.transform);
        }
    }

    private void Reset() {
        foreach(UISprite deckCard in deckCards) {
            deckCard.enabled = true;
        }

        nextFoundationCardDefinitions.Clear();
        // The base count for the current table comes from the level config (indexed by
        // LastTableIndex - 1), plus the equipment bonus when it applies. For example, 20 + 5 gives
        // 25 cards.
        CardsCount = LevelConfig.Instance.deckCards[PlayerManager.Instance.Player.GetCurrentStageResult().LastTableIndex - 1] + (EquipManager.Instance.CanApply_BiggerDeck() ? EquipManager.Instance.biggerDeckCards : 0);
        if(CardsCount > 0) {
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "CardDeckNonEmpty");
        }
        collider.enabled = true;
    }

    public void SetCardDefinitionAsFoundation(CardDefinition definition) {
        ActualFoundationCard.Definition = definition;
    }

    private void OnTap() {
        if(!BottomPanelDirector.Instance.ActionAllowed) return;
            
        BottomPanelDirector.Instance.ActionAllowed = false;
        // The collider is off for 0.35 s, which swallows repeated taps.
        StartCoroutine(DisableCoroutine(0.35f));

        FlipDeck flipDeck = FlipDeck.Create(this, ActualFoundationCard.Definition);
        UndoManager.Instance.Execute(flipDeck);
    }

    public void ExecuteDrawCard() {
        if (CardsCount > 0) {
            // Recorded before the draw replaces ActualFoundationCard; it is null on the first draw
            // of a level.
            PreviousFoundationCardDefinition = ActualFoundationCard != null ? ActualFoundationCard.Definition : null;

            DrawFoundationCard();
            CardsCount--;
        }

        // Example: going from 3 cards to 2 hides deckCards[2]. With the count already zero,
        // nothing is drawn, but deckCards[0] is hidden again and DeckCardDrawn still posts.
        if(CardsCount < deckCards.Length) {
            deckCards[CardsCount].enabled = false;
        }

        NotificationCenter.DefaultCenter.PostNotification(gameObject, "DeckCardDrawn");

        if(CardsCount == 0) {
            collider.enabled = false;
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "CardDeckEmpty");
        }
    }

    public void UndoDrawCard(CardDefinition lastFoundationCardDefinition) {
        // Undoes the hiding step of ExecuteDrawCard at the same index, before the count grows
        // back.
        if(CardsCount < deckCards.Length) {
            deckCards[CardsCount].enabled = true;
        }
        if(CardsCount == 0) {
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "CardDeckNonEmpty");
            collider.enabled = true;
        }

        CardsCount++;
        // The definition being undone is saved so the next draw shows it again instead of a fresh
        // card from the croupier.
        nextFoundationCardDefinitions.Push(ActualFoundationCard.Definition);

        SetCardDefinitionAsFoundation(lastFoundationCardDefinition);
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "UndoDeckCardDrawn");
    }

    private void DrawFoundationCard() {
        // On the first draw of a level this receives null and the coroutine does nothing.
        StartCoroutine(ReturnFoundationCardCoroutine(ActualFoundationCard));

        ActualFoundationCard = Croupier.Instance.GetNextFoundationCard();
        if(nextFoundationCardDefinitions.Count > 0) {
            ActualFoundationCard.Definition = nextFoundationCardDefinitions.Pop();
        }

        Transform cardTransform = ActualFoundationCard.transform;
        // Reparented first so the local values below are relative to the foundation slot.
        cardTransform.parent = FoundationCardPosition.Instance.FoundationTransform;
        cardTransform.localPosition = Vector3.zero;
        cardTransform.localRotation = Quaternion.identity;
        cardTransform.localScale = Vector3.one;

        ActualFoundationCard.AnimDrawCard();
    }

    private IEnumerator ReturnFoundationCardCoroutine(FoundationCard fCard) {
        if(fCard != null) {
            yield return new WaitForSeconds(0.3f);
            Croupier.Instance.ReturnCard(fCard.transform);
        }
    }

    private IEnumerator DisableCoroutine(float disableTime) {
        collider.enabled = false;
        yield return new WaitForSeconds(disableTime);
        // Re-enables only if cards remain, so a tap that emptied the deck leaves it disabled.
        collider.enabled = CardsCount > 0;
    }

    #region CHEATS

    public void AddCardsCountInDeck(int amount) {
        if(CardsCount == 0) {
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "CardDeckNonEmpty");
            collider.enabled = true;
        }
        // Every pile sprite is shown again, whatever the new count.
        foreach(UISprite deckCard in deckCards) {
            deckCard.enabled = true;
        }
        CardsCount += amount;
    }

    public void CheatAddCardsCount(int amount) {
        AddCardsCountInDeck(amount);
    }

    #endregion
}
