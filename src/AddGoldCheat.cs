/*
 * Cheat that adds amount gold to the current player on each key press.
 */
using UnityEngine;

public class AddGoldCheat : AbstractCheat {
	public int amount = 1000;
	
	protected override void ExecuteCheat() {
		PlayerManager.Instance.Player.Gold += amount;
	}
}
