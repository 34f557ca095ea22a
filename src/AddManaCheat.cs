/*
 * Cheat that gives amount mana through SpellManager on each key press.
 */
using UnityEngine;

public class AddManaCheat : AbstractCheat {
	public int amount = 1;
	
	protected override void ExecuteCheat() {
		SpellManager.Instance.CheatAddMana(amount);
	}
}
