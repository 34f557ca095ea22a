/*
 * Each effect is tied to one artifact type through an inspector field, so which artifact grants
 * which effect can be changed per scene. Each CanApply_ check asks the current player whether that
 * artifact is owned. Only PlayerManager's player is read here.
 */
using UnityEngine;

/// <summary>
/// Singleton kept with the immortals that tells which artifact effects apply: each effect applies
/// while the player owns its artifact.
/// </summary>
public class EquipManager : MonoBehaviour {

    private static EquipManager instance;

    /// <summary>
    /// Nothing keeps two effects from naming the same artifact; owning it would then grant both.
    /// </summary>
    public Player.ARTIFACT_TYPE bonusGoldArtifact = Player.ARTIFACT_TYPE.SHIELD;
    public Player.ARTIFACT_TYPE bonusExpArtifact = Player.ARTIFACT_TYPE.BELT;
    public Player.ARTIFACT_TYPE dragonBoostArtifact = Player.ARTIFACT_TYPE.RING;
    public Player.ARTIFACT_TYPE biggerDeckArtifact = Player.ARTIFACT_TYPE.GLOVES;
    public Player.ARTIFACT_TYPE moreUndoArtifact = Player.ARTIFACT_TYPE.BOOTS;

    /// <summary>
    /// Spell mana cost factor.
    /// </summary>
    public float dragonBoostMult = 0.75f;
    public int biggerDeckCards = 5;
    public int moreUndoStepsAmount = 2;

    public static EquipManager Instance {
        get {
            return instance;
        }
    }

    private void Awake () {
        if (instance == null) {
            instance = this;
        } else {
            Debug.LogWarning("Only one instance of EquipManager is acceptable!");
        }
    }

    private void OnDestroy () {
        instance = null;
    }

    /// <summary>
    /// PlayerManager's Player must be set before any CanApply_ check is called, since each one
    /// reads it directly.
    /// </summary>
    public bool CanApply_BonusGold () {
        return PlayerManager.Instance.Player.HasArtifact(bonusGoldArtifact);
    }

    public bool CanApply_BonusExp () {
        return PlayerManager.Instance.Player.HasArtifact(bonusExpArtifact);
    }

    public bool CanApply_DragonBoost () {
        return PlayerManager.Instance.Player.HasArtifact(dragonBoostArtifact);
    }

    public bool CanApply_BiggerDeck () {
        return PlayerManager.Instance.Player.HasArtifact(biggerDeckArtifact);
    }

    public bool CanApply_MoreUndo () {
        return PlayerManager.Instance.Player.HasArtifact(moreUndoArtifact);
    }

}
