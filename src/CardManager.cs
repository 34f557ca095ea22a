using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene singleton holding the table's rules and the level's score: streak, combo, gold, bonus,
/// multiplier and experience. Score totals are computed when read.
/// </summary>
public class CardManager : MonoBehaviour {

    private static CardManager instance;

    public int comboCardStreak = 5;
    public int cardGold = 10;
    public int comboCardGold = 20;
    public float multiplierPerStreakCard = 0.1f;
    public int bonusPerCard = 50;
    public float equipBonusMult = 1.1f;
    public int expPerColumn = 10;
    public int expPerSpell = 25;
    /// <summary>
    /// A little longer than the 0.35 s take animation, so no action starts before the card lands.
    /// </summary>
    public float cardExecutedDuration = 0.4f;

    private bool comboActive;
    private bool comboNowUntilDeck;
    private float cheatMultiplier;
    private float executedUntil;

    /// <summary>
    /// One entry per taken card, popped by its undo.
    /// </summary>
    private Stack<int> pointsStack = new Stack<int>();
    private Stack<int> maxStreakStack = new Stack<int>();
    private Stack<bool> tailStack = new Stack<bool>();
    /// <summary>
    /// One entry per deck draw, popped by its undo.
    /// </summary>
    private Stack<int> drawnStreakStack = new Stack<int>();
    private Stack<bool> drawnComboNowStack = new Stack<bool>();

    public static CardManager Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of CardManager is acceptable!");
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    private void OnEnable () {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardTaken");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "TailCardTaken");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "UndoCardTaken");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "DeckCardDrawn");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "UndoDeckCardDrawn");
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "SpellCast");
    }

    private void OnDisable () {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardTaken");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "TailCardTaken");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "UndoCardTaken");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "DeckCardDrawn");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "UndoDeckCardDrawn");
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "SpellCast");
    }

    #region RULES

    /// <summary>
    /// Wild and special cards can always be taken, others only next to the foundation card.
    /// </summary>
    public bool CanCardBeTaken (Card card) {
        if (card.CardPosition.isWild || card.CardPosition.IsSpecial) {
            return true;
        }
        return card.Definition & CardDeck.Instance.ActualFoundationCard.Definition;
    }

    public bool CardExecutedLately {
        get {
            return Time.time < executedUntil;
        }
        set {
            executedUntil = value ? Time.time + cardExecutedDuration : 0f;
        }
    }

    public bool ComboActive {
        get {
            return comboActive;
        }
    }

    /// <summary>
    /// Keeps the combo on until the next deck draw, whatever the streak.
    /// </summary>
    public bool ComboNowUntilDeck {
        set {
            comboNowUntilDeck = value;
            RefreshCombo();
        }
    }

    private void RefreshCombo () {
        bool active = CardStreak >= comboCardStreak || comboNowUntilDeck;
        if (active != comboActive) {
            comboActive = active;
            NotificationCenter.DefaultCenter.PostNotification(gameObject, active ? "ComboActivated" : "ComboDeactivated");
        }
    }

    #endregion

    #region SCORE

    /// <summary>
    /// Cards taken since the last deck draw.
    /// </summary>
    public int CardStreak { get; private set; }
    public int MaxCardStreak { get; private set; }
    public int Gold { get; private set; }
    public int ColumnsCleared { get; private set; }
    public int SpellsUsed { get; private set; }

    public float Multiplier {
        get {
            return 1f + MaxCardStreak * multiplierPerStreakCard + cheatMultiplier;
        }
    }

    /// <summary>
    /// With 5 as the fail count and 50 a card, 2 cards left give 150 and a cleared table 250.
    /// </summary>
    public int Bonus {
        get {
            return Mathf.Max(0, Hand.HAND_FAIL_CARDS_LEFT - MasterLevelManager.Instance.CardsLeft()) * bonusPerCard;
        }
    }

    public int LevelTotal {
        get {
            float total = (Gold + Bonus) * Multiplier;
            if (EquipManager.Instance.CanApply_BonusGold()) {
                total *= equipBonusMult;
            }
            return Mathf.RoundToInt(total);
        }
    }

    public int ExpColumns {
        get {
            return ColumnsCleared * expPerColumn;
        }
    }

    public int ExpSpells {
        get {
            return SpellsUsed * expPerSpell;
        }
    }

    public int LevelExp {
        get {
            float exp = ExpColumns + ExpSpells;
            if (EquipManager.Instance.CanApply_BonusExp()) {
                exp *= equipBonusMult;
            }
            return Mathf.RoundToInt(exp);
        }
    }

    #endregion

    #region HANDLERS

    private void LevelStarted () {
        CardStreak = 0;
        comboNowUntilDeck = false;
        cheatMultiplier = 0f;
        executedUntil = 0f;
        MaxCardStreak = 0;
        Gold = 0;
        ColumnsCleared = 0;
        SpellsUsed = 0;

        pointsStack.Clear();
        maxStreakStack.Clear();
        tailStack.Clear();
        drawnStreakStack.Clear();
        drawnComboNowStack.Clear();

        RefreshCombo();
    }

    /// <summary>
    /// The card that starts a combo already earns combo gold.
    /// </summary>
    private void CardTaken () {
        maxStreakStack.Push(MaxCardStreak);
        CardStreak++;
        MaxCardStreak = Mathf.Max(MaxCardStreak, CardStreak);
        RefreshCombo();

        int points = ComboActive ? comboCardGold : cardGold;
        Gold += points;
        pointsStack.Push(points);
        tailStack.Push(false);
    }

    /// <summary>
    /// Posted right after the same card's CardTaken, so it marks that card's entry.
    /// </summary>
    private void TailCardTaken () {
        ColumnsCleared++;
        tailStack.Pop();
        tailStack.Push(true);
    }

    private void UndoCardTaken () {
        Gold -= pointsStack.Pop();
        MaxCardStreak = maxStreakStack.Pop();
        if (tailStack.Pop()) {
            ColumnsCleared--;
        }
        CardStreak--;
        RefreshCombo();
    }

    private void DeckCardDrawn () {
        drawnStreakStack.Push(CardStreak);
        drawnComboNowStack.Push(comboNowUntilDeck);
        CardStreak = 0;
        comboNowUntilDeck = false;
        RefreshCombo();
    }

    private void UndoDeckCardDrawn () {
        CardStreak = drawnStreakStack.Pop();
        comboNowUntilDeck = drawnComboNowStack.Pop();
        RefreshCombo();
    }

    private void SpellCast () {
        SpellsUsed++;
    }

    #endregion

    #region CHEATS

    public void CheatAddGold (int amount) {
        Gold += amount;
    }

    public void CheatAddMultiplier (float amount) {
        cheatMultiplier += amount;
    }

    #endregion

}
