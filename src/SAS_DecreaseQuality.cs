/*
 * Script action that lowers the quality level by one step and finishes immediately.
 */
using UnityEngine;

public class SAS_DecreaseQuality : Abstract_SAS_ScriptAction {
	public bool applyExpensiveChanges = true;

	protected override void OnLaunch() {
		QualitySettings.DecreaseLevel(applyExpensiveChanges);
		Done();
	}
}
