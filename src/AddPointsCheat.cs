using UnityEngine;

/// <summary>
/// Adds amount points through CardManager's CheatAddGold on each key press.
/// </summary>
public class AddPointsCheat : AbstractCheat {
	public int amount = 50;
	
	protected override void ExecuteCheat() {
		CardManager.Instance.CheatAddGold(amount);
	}
}
