/*
 * Cheat that raises the CardManager multiplier by amount on each key press.
 */
using UnityEngine;

public class AddMultiplierCheat : AbstractCheat {
	public float amount = 0.1f;
	
	protected override void ExecuteCheat() {
		CardManager.Instance.CheatAddMultiplier(amount);
	}
}
