/*
 * A collected wild card shown with face and cover sprites. When actions are allowed, a tap clears
 * ActionAllowed, so other taps that check it are ignored, and passes this card to
 * WildCardInventory.
 */
using UnityEngine;

public class WildCard : MonoBehaviour {

    public UISprite faceSprite;
    public UISprite coverSprite;

    private CardDefinition definition;


    public CardDefinition Definition {
        get {
            return definition;
        }
        set {
            definition = value;
            // The face sprite name is read at once, so the value must not be null.
            faceSprite.spriteName = definition.FaceSpriteName;
            coverSprite.spriteName = CardDefinition.CoverSpriteName;
        }
    }

    private void OnTap() {
        if(BottomPanelDirector.Instance.ActionAllowed) {
            BottomPanelDirector.Instance.ActionAllowed = false;
            WildCardInventory.Instance.WildCardTapped(this);
        }
    }
}
