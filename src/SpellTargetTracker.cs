/*
 * Waits for the player to pick a card as a spell's target. While Active it listens for CardTapped
 * and raises TargetSelected. On any mouse button release it raises TrackingCancelled one frame
 * later, unless a card was tapped in between.
 */
using UnityEngine;
using System.Collections;

public class SpellTargetTracker : MonoBehaviour {
	public event System.Action<Card> TargetSelected;
	public event System.Action TrackingCancelled;
	
	public bool Active {
		get { return enabled; }
		set {
			// Enabling also turns on Update, which watches for releases, and Reset drops the flag
			// left by an earlier round.
			enabled = value;
			if(enabled) {
				Register();
			}
			else {
				Unregister();
			}

			Reset();
		}
	}
	
	private bool targetSelected = false;
	
	private void Register() {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardTapped");
	}
	
	private void Unregister() {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardTapped", true);
	}
	
	private void CardTapped(NotificationCenter.Notification n) {
		targetSelected = true;
		if(TargetSelected != null) {
			TargetSelected((Card)n.Data);
		}
	}

	private IEnumerator TriggerCancelCoroutine() {
		// Give other code time to set targetSelected
		yield return null;
		
		// If not set, it means no target has been selected
		if(!targetSelected && TrackingCancelled != null) {
			TrackingCancelled();
		}
		
		Reset();
	}
	
	private void Reset() {
		targetSelected = false;
	}
	
	private void Start() {
		// Starts inactive until something sets Active.
		Active = false;
	}
	
	private void Update() {
		if(Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2)) {
			StartCoroutine(TriggerCancelCoroutine());			
		}
	}
}
