/*
 * Cheat that ends the current level through MasterLevelManager on key press.
 */
using UnityEngine;

public class FinishLevelCheat : AbstractCheat {
	protected override void ExecuteCheat() {
		MasterLevelManager.Instance.CheatEndLevel();
	}
}
