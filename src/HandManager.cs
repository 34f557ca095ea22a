/*
 * Refreshes every hand, takes the flags of the last played hand as the level's outcome, and counts
 * failed hands across the whole stage.
 */
using UnityEngine;

public class HandManager : MonoBehaviour {
	public const int STAGE_FAIL_HANDS_FAILED = 5;
	
	public Hand[] hands;
	
	public bool LastLevelFailed { get; private set; }
	public bool LastLevelPerfect { get; private set; }
	
	public void ClearAllHands() {
		foreach(Hand h in hands) {
			h.Clear();
		}
	}
	
	public void Refresh() {
		foreach(Hand h in hands) {
			h.Refresh();
		}
		
		LastLevelFailed = false;
		// Scans from the end so only the last played hand counts: with cards left 6, 0, -1 it is
		// the second, so LastLevelPerfect is true and LastLevelFailed is false; with none played
		// both stay false.
		for(int i = hands.Length - 1; i >= 0; i--) {
			if(hands[i].Played) {
				if(hands[i].Failed) {
					LastLevelFailed = true;
					NotificationCenter.DefaultCenter.PostNotification(gameObject, "LastLevelFailed");
				}
				
				break;
			}
		}
		
		LastLevelPerfect = false;
		for(int i = hands.Length - 1; i >= 0; i--) {
			if(hands[i].Played) {
				if(hands[i].Perfect) {
					LastLevelPerfect = true;
				}
				
				break;
			}
		}
	}
	
	private int HandsFailed() {
		int handsFailed = 0;
		foreach(Hand h in hands) {
			if(h.Failed) {
				handsFailed++;
			}
		}
		return handsFailed;
	}
	
	public bool HasStageFailed() {
		return HandsFailed() >= STAGE_FAIL_HANDS_FAILED;
	}
}
