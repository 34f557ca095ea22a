/*
 * Shows the drawn foundation card. Setting Definition updates the face sprite and applies the
 * shared cover sprite. AnimDrawCard plays the draw animation through a sibling
 * FoundationCardAnimator, found on first use.
 */
using UnityEngine;

public class FoundationCard : MonoBehaviour {

    public UISprite faceSprite;
    public UISprite coverSprite;

    private CardDefinition definition;

    private FoundationCardAnimator anim;


    public CardDefinition Definition {
        get {
            return definition;
        }
        set {
            // The face sprite name is read at once, so the value must not be null.
            definition = value;
            faceSprite.spriteName = definition.FaceSpriteName;
            coverSprite.spriteName = CardDefinition.CoverSpriteName;
        }
    }

    private FoundationCardAnimator Anim {
        get {
            if (anim == null) {
                anim = GetComponent<FoundationCardAnimator>();
            }
            return anim;
        }
    }

    public void AnimDrawCard() {
        Anim.AnimDrawCard();
    }
}
