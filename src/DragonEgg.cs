/*
 * Hatches the dragon when the egg is tapped and the player data allows it, then marks it hatched
 * and saves. Otherwise it spawns a pooled label above the egg, plays the label's animation and
 * returns it to the pool after 1.1 seconds.
 */
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class DragonEgg : MonoBehaviour {
	
	public Transform notReadyLabelPrefab;
	public GameObject crackArrow;

	void Start () {

		crackArrow.SetActive(PlayerManager.Instance.Player.CanDragonBeHatched);
	}

	void HatchDragon () {

		PlayerManager.Instance.Player.DragonHatched = true;
		PlayerManager.Instance.Player.Exp = PlayerManager.Instance.Player.Exp; // Causes value recalculation
		PlayerManager.Instance.SaveCurrentPlayer();
		
	}

	void EggTapped () {

		if (PlayerManager.Instance.Player.CanDragonBeHatched) {

			HatchDragon();
			crackArrow.SetActive(false);

		}
		else {

			Transform tr = PoolManager.Pools["Gui"].Spawn(notReadyLabelPrefab);
			
			if (tr != null) {

				tr.parent = transform;
				tr.localScale = Vector3.one;
				tr.localPosition = new Vector3(0,70,0);

				tr.GetComponentInChildren<Animation>().Play();

				StartCoroutine(DespawnLabel(tr));
			}
		}
	}

	IEnumerator DespawnLabel (Transform label) {
		
		yield return new WaitForSeconds(1.1f);
		
		// Moves the label back under the pool's group and despawns it only if it is still spawned,
		// so it is never despawned twice.
		label.parent = PoolManager.Pools["Gui"].group;
		if (PoolManager.Pools["Gui"].IsSpawned(label))
			PoolManager.Pools["Gui"].Despawn(label);
		
	}
}
