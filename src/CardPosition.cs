/*
 * A slot in the table layout that holds one card and links to others through predecessor and
 * successor arrays, forming a directed graph. A slot becomes the head once every predecessor has
 * been taken (Valid false). Its card is then face-up, and clickable if the inventory holds the
 * items its obstacles need. A tap is checked by CardManager and run as a TakeCard command through
 * the undo system. ExecuteTakeCard invalidates the slot, refreshes the successors and hands the
 * card to LevelEffectManager. Its callback updates the foundation, the wild inventory or the
 * items, posts CardTaken and returns the card. Priority scores a slot by what lies below it.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class CardPosition : MonoBehaviour {

    /// <summary>
    /// Positions that must be taken before this one becomes the head.
    /// </summary>
    [SerializeField]
    public CardPosition[] predecessors = new CardPosition[0];

    /// <summary>
    /// Positions that this one blocks until it is taken.
    /// </summary>
    [SerializeField]
    public CardPosition[] successors = new CardPosition[0];

    /// <summary>
    /// At Start this is forced off for shields, and on for wild and item cards or by a 5% chance.
    /// </summary>
    public bool revealedOnStart;
    /// <summary>
    /// Set by RevealCard; keeps the card face-up even while it is not the head.
    /// </summary>
    private bool revealed;

    public bool isStoned;
    public bool isBushed;
    public bool isThorned;
    
    public bool isHammer;
    public bool isSword;
    public bool isShield;

    public bool isWild;

    #region CONNECTIONS

    /// <summary>
    /// Makes links two-way: each neighbour listed here gets this position added on its opposite
    /// side, skipping ones already present.
    /// </summary>
    public void RefreshConnections() {
        foreach(CardPosition predecessor in predecessors) {
            predecessor.AddSuccessor(this);
        }
        foreach(CardPosition successor in successors) {
            successor.AddPredecessor(this);
        }
    }

    public void AddSuccessor(CardPosition succ) {
        if(!ContainsSuccessor(succ)) {
            AddCardPosition(succ, ref successors);
        }
    }

    public void AddPredecessor(CardPosition pred) {
        if(!ContainsPredecessor(pred)) {
            AddCardPosition(pred, ref predecessors);
        }
    }

    public void RemoveCardPosition(CardPosition oldPos) {
        if(ContainsPredecessor(oldPos)) {
            RemoveCardPosition(oldPos, ref predecessors);
        }
        if(ContainsSuccessor(oldPos)) {
            RemoveCardPosition(oldPos, ref successors);
        }
    }

    /// <summary>
    /// Callers check that pos is present, so the array one entry shorter receives every other
    /// entry.
    /// </summary>
    private void RemoveCardPosition(CardPosition pos, ref CardPosition[] positions) {
        CardPosition[] newPositions = new CardPosition[positions.Length - 1];
        int newPositionIndex = 0;
        foreach(CardPosition position in positions) {
            // Entries are matched by instance ID.
            if(position.GetInstanceID() != pos.GetInstanceID()) {
                newPositions[newPositionIndex++] = position;
            }
        }
        positions = newPositions;
    }

    private void AddCardPosition(CardPosition pos, ref CardPosition[] positions) {
        // The existing order is kept and the new entry goes last.
        CardPosition[] newPositions = new CardPosition[positions.Length + 1];
        Array.Copy(positions, newPositions, positions.Length);
        positions = newPositions;
        positions[positions.Length - 1] = pos;
    }

    private bool ContainsSuccessor(CardPosition successor) {
        return ContainsCardPosition(successor, successors);
    }

    private bool ContainsPredecessor(CardPosition predecessor) {
        return ContainsCardPosition(predecessor, predecessors);
    }
    
    private bool ContainsCardPosition(CardPosition position, CardPosition[] positions) {
        foreach(CardPosition pos in positions) {
            if(pos.GetInstanceID() == position.GetInstanceID()) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts every position reachable below, once per path. A slot whose two successors share one
    /// successor of their own gives 1 + 1 + 1 + 1 = 4. The links must not form a cycle, or the
    /// recursion never ends.
    /// </summary>
    private int GetNumberOfSuccessors() {
        int numberOfSuccessors = 0;
        foreach(CardPosition successor in successors) {
            numberOfSuccessors += successor.GetNumberOfSuccessors() + 1;
        }
        return numberOfSuccessors;
    }

    /// <summary>
    /// Sums the weights of this position and everything below it, again once per path.
    /// </summary>
    private int GetSpecialCardPrioritiesInSuccessors() {
        int priority = PriorityWeight;
        foreach(CardPosition successor in successors) {
            priority += successor.GetSpecialCardPrioritiesInSuccessors();
        }
        return priority;
    }

    /// <summary>
    /// Item cards weigh 10, wild cards 1, all others 0.
    /// </summary>
    private int PriorityWeight {
        get {
            if(IsSpecial)
                return 10;

            if(isWild)
                return 1;

            return 0;
        }
    }

    /// <summary>
    /// Example: a slot with two leaf successors, one of them a hammer, scores 2 for the successors
    /// plus 10 for the weight, 12 in all.
    /// </summary>
    public int Priority {
        get {
            return GetNumberOfSuccessors() + GetSpecialCardPrioritiesInSuccessors();
        }
    }

    private bool valid = true;

    public bool Valid {
        get {
            return valid;
        }
        set {
            valid = value;
        }
    }

    /// <summary>
    /// A slot with no predecessors, or whose predecessors are all taken, is open.
    /// </summary>
    public bool IsHead {
        get {
            if(predecessors == null || predecessors.Length == 0) {
                return true;
            }
            foreach(CardPosition predecessor in predecessors) {
                if(predecessor.Valid) {
                    return false;
                }
            }

            return true;
        }
    }

    /// <summary>
    /// Mirrors IsHead, looking at successors instead.
    /// </summary>
    public bool IsTail {
        get {
            if(successors == null || successors.Length == 0) {
                return true;
            }
            foreach(CardPosition successor in successors) {
                if(successor.Valid) {
                    return false;
                }
            }

            return true;
        }
    }

    public bool Obstructed {
        get {
            return isStoned || isBushed || isThorned;
        }
    }

    /// <summary>
    /// Each obstacle needs its own item, so stone and thorns together need both the hammer and the
    /// shield. A slot with no obstacle is always vulnerable.
    /// </summary>
    public bool Vulnerable {
        get {
            if(isStoned && !Inventory.Instance.HaveHammer) {
                return false;
            }
            if(isBushed && !Inventory.Instance.HaveAllSwords) {
                return false;
            }
            if(isThorned && !Inventory.Instance.HaveShield) {
                return false;
            }

            return true;
        }
    }

    public bool IsSpecial {
        get {
            return isHammer || isSword || isShield;
        }
    }

    /// <summary>
    /// Editor colors: green for heads, blue for cards face-up at start, red otherwise.
    /// </summary>
    private Color GizmoColor {
        get {
            if(IsHead) {
                return Color.green;
            }
            if(revealedOnStart) {
                return Color.blue;
            }
            else {
                return Color.red;
            }
        }
    }

    private void OnDrawGizmos() {
        Gizmos.color = GizmoColor;
        Gizmos.DrawWireSphere(transform.position, 0.05f);

        Gizmos.color = Color.black;
        DrawEdges(predecessors);
        DrawEdges(successors);

        Gizmos.color = Color.gray;
        Gizmos.DrawWireCube(transform.position, new Vector3(0.2f, 0.29f, 0.01f));
    }

    private void DrawEdges(CardPosition[] positions) {
        if(positions == null) {
            return;
        }
        foreach(CardPosition position in positions) {
            if(position != null) {
                Gizmos.DrawLine(transform.position, position.transform.position);
            }
        }
    }

    #endregion

    #region PRIVATE_ACTIONS

    private Card card;
    public Card Card {
        get {
            return card;
        }
        private set {
            card = value;
        }
    }

    private void OnEnable() {
        NotificationCenter.DefaultCenter.AddObserver(this.gameObject, "InventoryHammerChanged");
        NotificationCenter.DefaultCenter.AddObserver(this.gameObject, "InventoryShieldChanged");
        NotificationCenter.DefaultCenter.AddObserver(this.gameObject, "InventorySwordsChanged");
    }

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(this.gameObject, "InventoryHammerChanged");
        NotificationCenter.DefaultCenter.RemoveObserver(this.gameObject, "InventoryShieldChanged");
        NotificationCenter.DefaultCenter.RemoveObserver(this.gameObject, "InventorySwordsChanged");
    }

    private void InventoryHammerChanged() {
        Refresh();
    }

    private void InventoryShieldChanged() {
        Refresh();
    }

    private void InventorySwordsChanged() {
        Refresh();
    }

    private void Start() {
        if(!IsSpecial) {
            // A slot can be wild only if the player allows wild cards, and then either preset or
            // by a 1.5% chance. Item cards are never wild.
            isWild = PlayerManager.Instance.Player.WildCardsOnTableAllowed && (isWild || (Random.value < 0.015f));
        }
        if(isShield) {
            revealedOnStart = false;
        }
        else {
            revealedOnStart = revealedOnStart || (Random.value < 0.05f) || isWild || IsSpecial; ;
        }

        // The card is dealt per revealedOnStart, then Refresh sets its face, clickability and
        // obstruction for the current graph.
        MakeCard();
        Refresh();

        LevelEffectManager.Instance.DealCard(Card, this);
    }

    /// <summary>
    /// Returns the card to the croupier and forgets it; a second call does nothing.
    /// </summary>
    public void Clear() {
        if(Card != null) {
            Croupier.Instance.ReturnCard(Card.transform);
            Card = null;
        }
    }

    #endregion

    #region ACTIONS

    private bool wasTailAtExecute;

    public void CardTapped() {
        // Slots already taken ignore taps with a warning.
        if(!Valid) {
            Debug.LogWarning("CardPosition is NOT valid");
            return;
        }

        if(CardManager.Instance.CanCardBeTaken(Card)) {
            TakeCard takeCard = TakeCard.Take(this, Card.Definition, CardDeck.Instance.ActualFoundationCard.Definition);
            UndoManager.Instance.Execute(takeCard);
            CardManager.Instance.CardExecutedLately = true;
        }
        else {
            AudioController.Play("CardRejected");
        }
    }

    /// <summary>
    /// Skips the CanCardBeTaken check that CardTapped applies.
    /// </summary>
    public void CardSmashed() {
        TakeCard takeCard = TakeCard.Smash(this, Card.Definition, CardDeck.Instance.ActualFoundationCard.Definition);
        UndoManager.Instance.Execute(takeCard);
        CardManager.Instance.CardExecutedLately = true;
    }

    public void ExecuteTakeCard() {
        // Captured before invalidation, so the later CardTaken path reports whether anything lay
        // below this slot when it was taken.
        wasTailAtExecute = IsTail;
        // This must come before the successor refresh, because their IsHead reads this flag.
        Valid = false;
        foreach(CardPosition successor in successors) {
            successor.Refresh();
        }

        // Item flags win over the wild flag, in the same order as MakeCard.
        if(IsSpecial) {
            LevelEffectManager.Instance.TakeSpecialCard(Card, SpecialCardAfterTakenRoutine);
        }
        else if(isWild) {
            LevelEffectManager.Instance.TakeWildCard(Card, WildCardAfterTakenRoutine);
        }
        else {
            LevelEffectManager.Instance.TakeCard(Card, NormalCardAfterTakenRoutine);
        }
    }

    /// <summary>
    /// The same bookkeeping as ExecuteTakeCard, but the card bypasses LevelEffectManager and the
    /// foundation stays unchanged.
    /// </summary>
    public void ExecuteSmashCard() {
        wasTailAtExecute = IsTail;
        Valid = false;
        foreach(CardPosition successor in successors) {
            successor.Refresh();
        }
        NotifyCardTaken();
        Clear();
    }

    private void NotifyCardTaken() {
        // Posted before Clear, which sets Card to null.
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "CardTaken", Card.Definition);

        if(wasTailAtExecute) {
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "TailCardTaken");
        }
    }

    private void NormalCardAfterTakenRoutine() {
        // A normal card that is taken becomes the new foundation; wild and item cards leave it
        // unchanged.
        CardDeck.Instance.SetCardDefinitionAsFoundation(Card.Definition);

        NotifyCardTaken();
        Clear();
    }

    private void WildCardAfterTakenRoutine() {
        WildCardInventory.Instance.CollectWildCard(Card.Definition.Rank);

        NotifyCardTaken();
        Clear();
    }

    private void SpecialCardAfterTakenRoutine() {
        if(isHammer) {
            Inventory.Instance.HaveHammer = true;
        }
        if(isSword) {
            Inventory.Instance.Swords++;
        }
        if(isShield) {
            Inventory.Instance.HaveShield = true;
        }

        NotifyCardTaken();
        Clear();
    }

	/// <summary>
	/// Restores the given foundation and deals a fresh card of the slot's kind, then overwrites its
	/// definition. Validating again makes the successors' refresh take away their head status.
	/// </summary>
	public void UndoTakeCard(CardDefinition definition, CardDefinition lastFoundationCardDefinition) {
		CardDeck.Instance.SetCardDefinitionAsFoundation(lastFoundationCardDefinition);

		MakeCard();

		Card.Definition = definition;

		Valid = true;

        Refresh();
		foreach(CardPosition successor in successors) {
			successor.Refresh();
		}

        NotificationCenter.DefaultCenter.PostNotification(gameObject, "UndoCardTaken", Card.Definition);
	}

    public void RevealCard() {
        revealed = true;
        Refresh();
    }

    /// <summary>
    /// The card is face-up when open or revealed, and clickable only when open and every obstacle
    /// can be cleared. The obstruction mark shows until both hold. Without a card nothing changes.
    /// </summary>
    public void Refresh() {
        if(Card != null) {
            Card.Flip(IsHead || revealedOnStart || revealed, true);
            Card.Clickable = IsHead && Vulnerable;
            if(Obstructed) {
                Card.ShowObstruction(!IsHead || !Vulnerable);
            }
        }
    }

    private void RemoveObstruction() {
        isStoned = false;
        isBushed = false;
        isThorned = false;
        Card.CardPosition = this;

    }

    private void MakeCard() {
        if(isHammer) {
            Card = Croupier.Instance.GetHammerCard();
        }
        else if(isSword) {
            Card = Croupier.Instance.GetSwordCard();
        }
        else if(isShield) {
            Card = Croupier.Instance.GetShieldCard();
        }
        else if(isWild) {
            Card = Croupier.Instance.GetNextWildCard();
        }
        else {
            Card = Croupier.Instance.GetNextCard();
        }
        Transform cardTransform = Card.transform;
        cardTransform.parent = transform; //Set parent before setting local coordinates
        cardTransform.localPosition = Vector3.zero;
        cardTransform.localScale = Vector3.one;

        // Turned without animation; later Refresh calls animate any change.
        Card.Flip(revealedOnStart, false);

        Card.CardPosition = this;
    }

    #endregion
}
