/*
 * A yes-or-no dialog that opens on request. When either button is tapped, it hides itself and then
 * raises SkillConfirmed or SkillReconsidered for any subscriber.
 */
using System;
using UnityEngine;

public class ConfirmSkillChoicePanel : MonoBehaviour {

	private static ConfirmSkillChoicePanel instance;
	public static ConfirmSkillChoicePanel Instance {
		get { return instance; }
	}

	public UIPanel panel;
	
	void Awake () {
		
		if (instance == null)
			instance = this;
		else
			Debug.LogWarning("Only one instance of ConfirmSkillChoicePanel is acceptable!");
	}
	
	void OnDestroy () {
		
		instance = null;
	}
	
	public void Show () {
		panel.gameObject.SetActive(true);
	}

	private void Hide () {
		panel.gameObject.SetActive(false);
	}

	void ConfirmTapped () {

		// Hiding first means subscribers run with the dialog already closed.
		Hide();

		if (SkillConfirmed != null)
			SkillConfirmed();
	}
	
	void ReconsiderTapped () {
		
		Hide();
		
		if (SkillReconsidered != null)
			SkillReconsidered();
	}
	
	public event Action SkillConfirmed;
	public event Action SkillReconsidered;
}
