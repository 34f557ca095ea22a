/*
 * Cheat that activates the Robot singleton each time its key is pressed.
 */
using UnityEngine;

public class ActivateRobotCheat : AbstractCheat {
	protected override void ExecuteCheat() {
		Robot.Instance.ActivateRobot();
	}
}
