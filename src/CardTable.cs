/*
 * On each LevelStarted, the previous table's positions are cleared and its object destroyed. The
 * prefab for the current stage's table is then built under this object, and its positions are
 * collected and linked. Optional atmospherics are added, and TableDealt is posted a frame later.
 * The collected positions are shared state for the queries below, which list or look for valid
 * positions by kind.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lays out the current table of the level under itself on each LevelStarted; its CardPositions
/// deal their own cards when they start.
/// </summary>
public class CardTable : MonoBehaviour {

    private static CardTable instance;
    public static CardTable Instance {
        get {
            return instance;
        }
    }

    public Animation stompAnimation;

    private GameObject table;
    /// <summary>
    /// Starts empty rather than null, so queries made before the first level find nothing instead
    /// of throwing.
    /// </summary>
    private CardPosition[] cardPositions = new CardPosition[0];

    private void Awake() {
        if(instance == null) {
            instance = this;
        }
        else {
            Debug.LogWarning("Only one instance of CardTable is acceptable!");
        }
    }

    private void OnDestroy() {
        instance = null;
    }

    private void OnEnable() {
        NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
    }

    private void OnDisable() {
        NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
    }

    private void LevelStarted() {
        // On the first level there is no table yet, so nothing is cleared or destroyed.
        if(table != null) {
            foreach(CardPosition cardPosition in cardPositions) {
                cardPosition.Clear();
            }
            Destroy(table);
        }

        // The table index is 1-based.
        int tableIndex = PlayerManager.Instance.Player.GetCurrentStageResult().LastTableIndex - 1;
        // For example, a LastTableIndex of 1 picks configs[0].
        table = (GameObject)Instantiate(LevelConfig.Instance.configs[tableIndex]);
        table.transform.parent = transform;
        // Position and scale are reset after parenting, so the table sits at this object's origin
        // at unit scale whatever its prefab held.
        table.transform.localPosition = Vector3.zero;
        table.transform.localScale = Vector3.one;

        // Links are made two-way before the positions start and deal their cards.
        cardPositions = table.GetComponentsInChildren<CardPosition>();
        foreach(CardPosition cardPosition in cardPositions) {
            cardPosition.RefreshConnections();
        }

        Transform atmospherics = LevelConfig.Instance.GetNextAtmospherics();
        // A null result means this table gets no atmospherics.
        if(atmospherics != null) {
            ((Transform)Instantiate(atmospherics)).parent = table.transform;
        }

        StartCoroutine(TableDealtCoroutine());
    }

    /// <summary>
    /// The positions deal in their Start, so the table is dealt one frame after it is laid out.
    /// </summary>
    private IEnumerator TableDealtCoroutine() {
        yield return null;
        NotificationCenter.DefaultCenter.PostNotification(gameObject, "TableDealt");
    }

    /// <summary>
    /// A new list is built on each call; it is empty when no valid position is a head that is
    /// neither special nor wild.
    /// </summary>
    public List<CardPosition> GetCurrentValidNormalHeads() {
        List<CardPosition> heads = new List<CardPosition>();
        foreach(CardPosition cardPosition in cardPositions) {
            if(cardPosition.Valid && cardPosition.IsHead && !cardPosition.IsSpecial && !cardPosition.isWild) {
                heads.Add(cardPosition);
            }
        }
        return heads;
    }

    public bool IsWildCardOnTable() {
        // Stops at the first valid wild position; invalid positions never count, whatever their
        // flags. The three checks below work the same way.
        foreach(CardPosition cardPosition in cardPositions) {
            if(cardPosition.Valid && cardPosition.isWild) {
                return true;
            }
        }
        return false;
    }

    public bool IsStonedCardOnTable() {
        foreach(CardPosition cardPosition in cardPositions) {
            if(cardPosition.Valid && cardPosition.isStoned) {
                return true;
            }
        }
        return false;
    }

    public bool IsBushedCardOnTable() {
        foreach(CardPosition cardPosition in cardPositions) {
            if(cardPosition.Valid && cardPosition.isBushed) {
                return true;
            }
        }
        return false;
    }

    public bool IsThornedCardOnTable() {
        foreach(CardPosition cardPosition in cardPositions) {
            if(cardPosition.Valid && cardPosition.isThorned) {
                return true;
            }
        }
        return false;
    }

    public void PlayStomp() {
        stompAnimation.Play();
    }
}
