/*
 * Cheat that sets the player's last stage index to 20 and saves the player.
 */
using UnityEngine;

public class UnlockAllStagesCheat : AbstractCheat {
	protected override void ExecuteCheat() {
		PlayerManager.Instance.Player.LastStageIndex = 20;
		PlayerManager.Instance.SaveCurrentPlayer();
	}
}
