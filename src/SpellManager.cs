/*
 * Keeps the player's mana per card color for the current level. Each taken card adds one mana of
 * its color, an undone take removes what that take added, and casts spend mana through RemoveMana.
 * Mana is capped at the requirement of the player's spell of that color, and increases and
 * decreases are posted as ManaIncreased and ManaDecreased with the color as data. LevelStarted
 * reloads the stored amounts from the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpellManager : MonoBehaviour {
	private static SpellManager instance = null;
	public static SpellManager Instance {
		get {
			return instance;
		}
	}
	
	/// <summary>
	/// Indexed through GetManaColorIndex: clubs 0, spades 1, diamonds 2, hearts 3.
	/// </summary>
	public int[] manaByColor = new int[4];
	
	/// <summary>
	/// The mana each take of this level added, the last on top, so an undo removes only that.
	/// </summary>
	private Stack<int> manaAddedByTakes = new Stack<int>();
	
	private void Awake() {
		// The first instance becomes Instance; a later one only logs a warning and cannot be
		// reached through Instance.
		if(instance == null) {
			instance = this;
		}
		else {
			Debug.LogWarning("Only one instance of SpellManager is acceptable!");
		}
	}

	private void OnDestroy() {
		instance = null;
	}
	
	private int GetManaColorIndex(CardDefinition.CARD_COLOR color) {
		switch(color) {
		case CardDefinition.CARD_COLOR.CLUBS:
			return 0;
		case CardDefinition.CARD_COLOR.SPADES:
			return 1;
		case CardDefinition.CARD_COLOR.DIAMONDS:
			return 2;
		case CardDefinition.CARD_COLOR.HEARTS:
			return 3;
		default:
			// Other colors are logged and fall back to the clubs slot.
			Debug.LogError("Unsupported mana color: " + color.ToString());
			return 0;
		}
	}
	
	public int GetManaByColor(CardDefinition.CARD_COLOR color) {
		return manaByColor[GetManaColorIndex(color)];
	}
	
	private void SetManaByColor(CardDefinition.CARD_COLOR color, int value) {
		manaByColor[GetManaColorIndex(color)] = value;
	}
	
	private void OnEnable() {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardTaken");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "UndoCardTaken");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
	}
	
	private void OnDisable() {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardTaken");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "UndoCardTaken");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
	}
	
	private void CardTaken(NotificationCenter.Notification n) {
		if (n != null && n.Data != null) {
			CardDefinition cDef = (CardDefinition)n.Data;
			// Pushes the amount really added, which may be 0 at the cap, so the matching undo
			// removes exactly that.
			manaAddedByTakes.Push(AddMana(cDef.Color, 1));
    	}
	}
	
	private void UndoCardTaken(NotificationCenter.Notification n) {
		if (n != null && n.Data != null) {
			CardDefinition cDef = (CardDefinition)n.Data;
			// Pops the last take's amount. With requirement 4 and mana already at 4, a take adds
			// 0, so its undo removes 0 and mana stays at 4 instead of dropping to 3.
			RemoveMana(cDef.Color, manaAddedByTakes.Pop());
    	}
	}
	
	private void LevelStarted() {
		Reset();
	}
	
	private void Reset() {
		// Clearing the stack keeps undos in a new level from removing mana added in the previous
		// one.
		manaAddedByTakes.Clear();
		SetManaByColor(CardDefinition.CARD_COLOR.CLUBS, PlayerManager.Instance.Player.ManaClubs);
		SetManaByColor(CardDefinition.CARD_COLOR.DIAMONDS, PlayerManager.Instance.Player.ManaDiamonds);
		SetManaByColor(CardDefinition.CARD_COLOR.SPADES, PlayerManager.Instance.Player.ManaSpades);
		SetManaByColor(CardDefinition.CARD_COLOR.HEARTS, PlayerManager.Instance.Player.ManaHearts);
	}
	
	/// <summary>
	/// Returns the mana really added, which the cap may make less than amount.
	/// </summary>
	private int AddMana(CardDefinition.CARD_COLOR color, int amount) {
		if(color == CardDefinition.CARD_COLOR.NONE) {
			return 0;
		}
		
		// A color with no spell among the player's levels gains nothing and posts nothing.
		Wizard.SpellDefinition sDef = GetSpellDefinitionByActualSpellColor(color);
		if(sDef != null) {
			int upperEnd = Wizard.Instance.GetCurrentManaRequirement(sDef);
			
			// Add but don't go pass the upper end
			int newValue = Mathf.Min(upperEnd, GetManaByColor(color) + amount);
			// With mana 3, requirement 4 and amount 2, newValue is 4 and added is 1.
			int added = newValue - GetManaByColor(color);
			
			SetManaByColor(color, newValue);
			
			// Posted even when added is 0, so listening buttons still refresh.
			NotificationCenter.DefaultCenter.PostNotification(gameObject, "ManaIncreased", color);
			return added;
		}
		return 0;
	}
	
	public void RemoveMana(CardDefinition.CARD_COLOR color, int amount) {
		if(color == CardDefinition.CARD_COLOR.NONE) {
			return;
		}
		
		// Substract but don't go pass 0
		SetManaByColor(color, Mathf.Max(0, GetManaByColor(color) - amount));

		NotificationCenter.DefaultCenter.PostNotification(gameObject, "ManaDecreased", color);
	}
	
	private Wizard.SpellDefinition GetSpellDefinitionByActualSpellColor(CardDefinition.CARD_COLOR color) {
		// Checks spell levels 1 to DragonLvl and returns the first spell using the color; with
		// DragonLvl 0 there is none.
		for(int i = 1; i <= PlayerManager.Instance.Player.DragonLvl; i++) {
			Player.SPELL_TYPE spellType = PlayerManager.Instance.Player.GetSpellTypeByLevel(i);
			Wizard.SpellDefinition sDef = Wizard.Instance.GetSpellDefinitionBySpellType(spellType);
			if(sDef != null && sDef.manaColor == color) {
				return sDef;
			}
		}

		return null;
	}
	
	public void CheatAddMana(int amount) {
		// Each color is capped on its own, and none of these additions is pushed on the take
		// stack.
		AddMana(CardDefinition.CARD_COLOR.CLUBS, amount);
		AddMana(CardDefinition.CARD_COLOR.SPADES, amount);
		AddMana(CardDefinition.CARD_COLOR.HEARTS, amount);
		AddMana(CardDefinition.CARD_COLOR.DIAMONDS, amount);
	}
}
