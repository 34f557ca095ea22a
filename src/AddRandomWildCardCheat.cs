/*
 * Cheat that adds a wild card with a random value from 1 to 13 per press.
 */
using UnityEngine;

public class AddRandomWildCardCheat : AbstractCheat {
	protected override void ExecuteCheat() {
		WildCardInventory.Instance.CheatAddWildCard(Random.Range(1, 14));
	}
}
