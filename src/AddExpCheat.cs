/*
 * Cheat that adds amount experience to the current player on each key press.
 */
using UnityEngine;

public class AddExpCheat : AbstractCheat {
	public int amount = 100;
	
	protected override void ExecuteCheat() {
		PlayerManager.Instance.Player.Exp += amount;
	}
}
