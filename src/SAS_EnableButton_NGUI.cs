/*
 * Script action that sets the NGUI button's enabled state to shouldEnable, then finishes.
 */
using UnityEngine;

public class SAS_EnableButton_NGUI : Abstract_SAS_ScriptAction {
	public UIButton button;
	public bool shouldEnable = true;

	protected override void OnLaunch() {
		button.isEnabled = shouldEnable;
		Done();
	}
}
