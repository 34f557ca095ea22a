/*
 * Script action that destroys inst if set, then always finishes.
 */
using UnityEngine;

public class SAS_DestroyObject : Abstract_SAS_ScriptAction {
	public GameObject inst;

	protected override void OnLaunch() {
		if (inst != null) {
			Destroy(inst);
		}
		Done();
	}
}
