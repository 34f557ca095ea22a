using UnityEngine;

/// <summary>
/// Scene singleton gating the bottom panel's actions (deck, undo, wild cards) so only one runs at a
/// time.
/// </summary>
public class BottomPanelDirector : MonoBehaviour {

    private static BottomPanelDirector instance;

    public float actionDelay = 0.35f;

    private float blockedUntil;

    public static BottomPanelDirector Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of BottomPanelDirector is acceptable!");
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    /// <summary>
    /// Setting false blocks actions for actionDelay seconds; a card being taken or a spell being cast
    /// blocks them too.
    /// </summary>
    public bool ActionAllowed {
        get {
            return Time.time >= blockedUntil && !CardManager.Instance.CardExecutedLately && !Wizard.Instance.IsCasting;
        }
        set {
            blockedUntil = value ? 0f : Time.time + actionDelay;
        }
    }

}
