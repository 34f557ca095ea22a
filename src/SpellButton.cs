/*
 * Drives one spell's button. On each level start it looks up the player's spell at spellLevel,
 * then shows either a progress bar filled by that spell's mana color or a locked sprite. On tap it
 * asks Wizard to cast, staying subscribed to Wizard's SpellCast and SpellCancelled only while that
 * cast is pending. A finished cast spends the mana and clears undo history, and ready-state
 * changes launch onReadyAction or onUsedAction.
 */
using UnityEngine;
using System.Collections;

public class SpellButton : MonoBehaviour {
	public UISlider progress;
	public UISprite progressForegroundSprite;
	public UISprite progressBackgroundSprite;
	public UISprite spellLockedSprite;
	public TweenAlpha alphaTween;
	
	public Abstract_SAS_ScriptAction onReadyAction;
	public Abstract_SAS_ScriptAction onUsedAction;
	private bool spellWasReady = false;
	
	public int spellLevel = 1;
	
	private Wizard.SpellDefinition sDefinition = null;
	/// <summary>
	/// A definition shows the progress sprites, enables the collider so the button can be tapped,
	/// and subscribes to mana changes; null locks the button and drops those subscriptions.
	/// </summary>
	private Wizard.SpellDefinition SDefinition {
		get { return sDefinition; }
		set {
			sDefinition = value;
			if(sDefinition != null) {
				progressForegroundSprite.spriteName = sDefinition.spellProgressForegroundSpriteName;
				progressBackgroundSprite.spriteName = sDefinition.spellProgressBackgroundSpriteName;
				
				progressForegroundSprite.enabled = true;
				progressBackgroundSprite.enabled = true;
				
				spellLockedSprite.enabled = false;
				collider.enabled = true;
				
				NotificationCenter.DefaultCenter.AddObserver(gameObject, "ManaIncreased");
				NotificationCenter.DefaultCenter.AddObserver(gameObject, "ManaDecreased");
			}
			else {
				spellLockedSprite.enabled = true;

				progressForegroundSprite.enabled = false;
				progressBackgroundSprite.enabled = false;
				
				collider.enabled = false;
				
				NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ManaIncreased");
				NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ManaDecreased");
			}
		}
	}
	
	private Vector3 colorTakenEffectPosition;
	
	void OnEnable() {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
		
		// A button enabled again hears its spell's mana again; the first time, the SDefinition
		// setter adds these.
		if(SDefinition != null) {
			NotificationCenter.DefaultCenter.AddObserver(gameObject, "ManaIncreased");
			NotificationCenter.DefaultCenter.AddObserver(gameObject, "ManaDecreased");
		}
	}
	
	void OnDisable() {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
		
		// Mana observers are added in the SDefinition setter and again in OnEnable, so they are
		// removed here too so that a disabled button stops receiving them.
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ManaIncreased");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ManaDecreased");
	}
	
	private void LevelStarted() {
		// This fixed offset from the button is where filled-mana effects play; it is taken at
		// level start, so later button moves are not followed.
		colorTakenEffectPosition = this.transform.position + new Vector3(0.07f, 0f, -1f);
		
		SDefinition = Wizard.Instance.GetSpellDefinitionBySpellType(PlayerManager.Instance.Player.GetSpellTypeByLevel(spellLevel));
		
		if(SDefinition != null) {
			// Defers the first refresh by one frame, leaving time for SpellManager, which also
			// resets mana on LevelStarted, to do so before the bar reads it.
			StartCoroutine(RefreshProgressDelayed());
		}
	}
	
	private void ManaIncreased(NotificationCenter.Notification n) {
		if (n != null && n.Data != null) {
			// Every button gets each color's notification, so only the button whose spell uses
			// that color reacts.
			CardDefinition.CARD_COLOR color = (CardDefinition.CARD_COLOR)((int)n.Data);
			if(SDefinition.manaColor == color) {
				MyManaIncreased();
			}
    	}
	}
	
	private void ManaDecreased(NotificationCenter.Notification n) {
		if (n != null && n.Data != null) {
			CardDefinition.CARD_COLOR color = (CardDefinition.CARD_COLOR)((int)n.Data);
			if(SDefinition.manaColor == color) {
				MyManaDecreased();
			}
    	}
	}
	
	private void MyManaIncreased() {
		RefreshProgress();
		switch(SDefinition.manaColor) {
		case CardDefinition.CARD_COLOR.CLUBS:
			LevelEffectManager.Instance.SpellButtonFilled_Clubs(colorTakenEffectPosition);
			break;
		case CardDefinition.CARD_COLOR.DIAMONDS:
			LevelEffectManager.Instance.SpellButtonFilled_Diamonds(colorTakenEffectPosition);
			break;
		case CardDefinition.CARD_COLOR.HEARTS:
			LevelEffectManager.Instance.SpellButtonFilled_Hearts(colorTakenEffectPosition);
			break;
		case CardDefinition.CARD_COLOR.SPADES:
			LevelEffectManager.Instance.SpellButtonFilled_Spades(colorTakenEffectPosition);
			break;
		default:
			Debug.LogError("Unknown CARD_COLOR: " + SDefinition.manaColor.ToString());
			break;
		}
	}
	
	private void MyManaDecreased() {
		RefreshProgress();
	}
	
	private void RefreshProgress() {
		// The bar shows the share of the requirement held: 3 mana of 4 gives 0.75, and 4 of 4
		// gives 1.0, which makes the spell ready.
		progress.sliderValue = (float)SpellManager.Instance.GetManaByColor(SDefinition.manaColor) / (float)Wizard.Instance.GetCurrentManaRequirement(SDefinition);
		
		bool ready = progress.sliderValue >= 1.0f;
		
		// Restarts the alpha tween from its start and leaves it running only while ready.
		alphaTween.Play(true);
		alphaTween.Reset();
		alphaTween.enabled = ready;
		
		// Comparing with the last state fires each action once per change: onReadyAction on
		// reaching the requirement, and onUsedAction on dropping below it, as after a cast spends
		// the mana.
		if(ready != spellWasReady) {
			if(ready) {
				if(onReadyAction != null) {
					onReadyAction.Launch();
				}
			}
			else {
				if(onUsedAction != null) {
					onUsedAction.Launch();
				}
			}
		}
		
		spellWasReady = ready;
	}
	
	private IEnumerator RefreshProgressDelayed() {
		yield return null;
		RefreshProgress();
	}
	
	private bool IsReadyToCast() {
		if(Wizard.Instance.IsCasting) {
			return false;
		}
		
		// Refuses while another cast is in progress, when the slot has no spell, or when mana is
		// below the requirement.
		if((SDefinition == null) || (SpellManager.Instance.GetManaByColor(SDefinition.manaColor) < Wizard.Instance.GetCurrentManaRequirement(SDefinition))) {
			return false;
		}
		
		return true;
	}
	
	private void SpellTapped() {
		if(IsReadyToCast()) {
			AudioController.Play("SpellButtonClick");
			CastSpell();
		}
		else {
			AudioController.Play("SpellButtonClickReject");
		}
	}
	
	private void CastSpell() {
		// Subscribes before asking Wizard to cast, so the outcome of the cast reaches this button.
		RegisterOnWizard();
		Wizard.Instance.CastSpell(SDefinition.spellType);
	}
	
	private void SpellCast() {
		// Spends exactly the requirement. Unsubscribing afterwards keeps a later cast from another
		// button, raised through the same Wizard events, from charging this one too.
		SpellManager.Instance.RemoveMana(SDefinition.manaColor, Wizard.Instance.GetCurrentManaRequirement(SDefinition));
		UndoManager.Instance.ClearUndoHistory();
		UnregisterFromWizard();
	}
	
	private void SpellCancelled() {
		UnregisterFromWizard();
	}
	
	private void RegisterOnWizard() {
		Wizard.Instance.SpellCast += SpellCast;
		Wizard.Instance.SpellCancelled += SpellCancelled;
	}
	
	private void UnregisterFromWizard() {
		Wizard.Instance.SpellCast -= SpellCast;
		Wizard.Instance.SpellCancelled -= SpellCancelled;
	}
}
