/*
 * Script action that returns inst to the named pool if that pool has it spawned, optionally first
 * moving it under the pool's group, then finishes.
 */
using UnityEngine;
using PathologicalGames;

public class SAS_DespawnObject : Abstract_SAS_ScriptAction {
	public Transform inst;
	public bool reparented = false;
	public string poolName = "Misc";

	protected override void OnLaunch() {
		if (inst != null) {
			if (reparented) {
				inst.parent = PoolManager.Pools[poolName].group;
			}
			if (PoolManager.Pools[poolName].IsSpawned(inst)) {
				PoolManager.Pools[poolName].Despawn(inst);
			}
		}
		// Done is called even when inst is null, so listeners waiting on this action still
		// continue.
		Done();
	}
}
