using UnityEngine;

/// <summary>
/// A card dealt onto a table position: its face, its flip through the CardAnimator and the sprite
/// of its position's obstruction.
/// </summary>
public class Card : MonoBehaviour {

    public UISprite faceSprite;
    public UISprite coverSprite;
    public UISprite obstructionSprite;

    private CardDefinition definition;

    private CardAnimator anim;

    public CardPosition CardPosition { get; set; }

    public CardDefinition Definition {
        get {
            return definition;
        }
        set {
            definition = value;
            faceSprite.spriteName = definition.FaceSpriteName;
            coverSprite.spriteName = CardDefinition.CoverSpriteName;
        }
    }

    private CardAnimator Anim {
        get {
            if(anim == null) {
                anim = GetComponent<CardAnimator>();
            }
            return anim;
        }
    }

    public bool FacingPlayer {
        get {
            return Anim.FacingPlayer;
        }
    }

    public bool Clickable {
        get {
            return collider.enabled;
        }
        set {
            collider.enabled = value;
        }
    }

    /// <summary>
    /// A card facing the player goes by its face's name, a face-down one by none of its own.
    /// </summary>
    public void Flip(bool facePlayer, bool animate) {
        name = facePlayer ? definition.FaceSpriteName : "Card";
        Anim.FlipCard(facePlayer, animate);
    }

    public void TakenRotation() {
        Anim.TakenRotation();
    }

    /// <summary>
    /// Shows or hides the sprite of the position's obstruction; hiding one that showed plays its
    /// destroy effect.
    /// </summary>
    public void ShowObstruction(bool show) {
        string spriteName = CardDefinition.ThornsSpriteName;
        System.Action<Transform> destroyEffect = LevelEffectManager.Instance.DestroyThornsEffect;
        if(CardPosition.isStoned) {
            spriteName = CardDefinition.StoneSpriteName;
            destroyEffect = LevelEffectManager.Instance.DestroyStoneEffect;
        }
        else if(CardPosition.isBushed) {
            spriteName = CardDefinition.BushSpriteName;
            destroyEffect = LevelEffectManager.Instance.DestroyBushEffect;
        }

        bool wasShown = obstructionSprite.enabled;
        obstructionSprite.spriteName = spriteName;
        obstructionSprite.enabled = show;
        if(wasShown && !show) {
            destroyEffect(transform);
        }
    }

    /// <summary>
    /// Pool reset: a reused card starts without an obstruction.
    /// </summary>
    private void OnDespawned() {
        obstructionSprite.enabled = false;
    }

    /// <summary>
    /// While a spell is being cast the tap selects its target instead of taking the card; otherwise
    /// a tap is ignored, as the deck's is, until the last action has landed.
    /// </summary>
    private void OnTap() {
        if(Wizard.Instance.IsCasting) {
            NotificationCenter.DefaultCenter.PostNotification(gameObject, "CardTapped", this);
        }
        else if(BottomPanelDirector.Instance.ActionAllowed) {
            CardPosition.CardTapped();
        }
    }
}
