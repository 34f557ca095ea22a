using UnityEngine;

public class SAS_DecreaseQuality : Abstract_SAS_ScriptAction {
	public bool applyExpensiveChanges = true;

	/// <summary>
	/// Never calls Done, so OnDone does not fire for this action.
	/// </summary>
	protected override void OnLaunch() {
		QualitySettings.DecreaseLevel(applyExpensiveChanges);
	}
}
