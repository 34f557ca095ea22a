/*
 * Shows one hand's result. Refresh clears any earlier result, reads this hand's cards left from
 * the current stage result at handIndex - 1, and sets the flags. For a played hand it then spawns
 * the matching result from the "Gui" pool under resultSpot.
 */
using UnityEngine;

public class Hand : MonoBehaviour {
	public const int HAND_FAIL_CARDS_LEFT = 5;
	public int handIndex = 1;
	
	public Transform[] handResultPrefabs;
	public Transform resultSpot;
	
	public bool Failed { get; private set; }
	public bool Perfect { get; private set; }
	public bool Played { get; private set; }
	
	private Transform resultObject;
	
	public void Refresh() {
		Clear();
		
		// Get how many cards were left
		int cardsLeft = PlayerManager.Instance.Player.GetCurrentStageResult().cardsLeft[handIndex - 1];
		
		// A negative count marks an unplayed hand, 0 is perfect and 5 or more is failed, so 7 left
		// counts as played and failed.
		Played = cardsLeft >= 0;
		Perfect = cardsLeft == 0;
		Failed = cardsLeft >= HAND_FAIL_CARDS_LEFT;
		
		if(Played) {
			// The index runs from 0 to 5, so handResultPrefabs needs six entries; 7 left clamps to
			// 5.
			int index = Mathf.Clamp(cardsLeft, 0, HAND_FAIL_CARDS_LEFT);
			MakeResult(handResultPrefabs[index]);
		}
	}
	
	public void Clear() {
		if(resultObject != null) {
			resultObject.parent = PathologicalGames.PoolManager.Pools["Gui"].group;
			PathologicalGames.PoolManager.Pools["Gui"].Despawn(resultObject);
			resultObject = null;
		}
	}
	
	private void MakeResult(Transform prefab) {
		resultObject = PathologicalGames.PoolManager.Pools["Gui"].Spawn(prefab);
		resultObject.parent = resultSpot;
		resultObject.localPosition = Vector3.zero;
		resultObject.localScale = Vector3.one;
	}
}
