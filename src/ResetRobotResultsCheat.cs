/*
 * Cheat that resets the Robot singleton's results on key press.
 */
using UnityEngine;

public class ResetRobotResultsCheat : AbstractCheat {
	protected override void ExecuteCheat() {
		Robot.Instance.ResetResults();
	}
}
