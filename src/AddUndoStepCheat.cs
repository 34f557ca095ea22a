/*
 * Cheat that raises the undo limit by one on each key press.
 */
using UnityEngine;

public class AddUndoStepCheat : AbstractCheat {
	public int amount = 1;
	
	protected override void ExecuteCheat() {
		UndoManager.Instance.MaxUses++;
	}
}
