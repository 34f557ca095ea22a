/*
 * Presents two spells side by side and routes the pick through the confirmation dialog. Show fills
 * in the titles, descriptions and sprites and subscribes to the dialog's reconsider event. Tapping
 * a spell subscribes that spell's confirm handler and then opens the dialog. On confirm, the
 * handler unsubscribes itself, hides this panel and raises the matching chosen event; cancel hides
 * the panel and raises Skill_Not_Chosen.
 */
using System;
using UnityEngine;

public class ChooseSkillPanel : MonoBehaviour {

	private static ChooseSkillPanel instance;
	public static ChooseSkillPanel Instance {
		get { return instance; }
	}

	public UIPanel panel;
	public UISprite windowBackground;
	
	public UILabel titleSkill_A;
	public UILabel descriptionSkill_A;
	public UISprite spriteSkill_A;
	
	public UILabel titleSkill_B;
	public UILabel descriptionSkill_B;
	public UISprite spriteSkill_B;
	
	void Awake () {
		
		if (instance == null)
			instance = this;
		else
			Debug.LogWarning("Only one instance of ChooseSkillPanel is acceptable!");
	}
	
	void OnDestroy () {
		
		instance = null;
	}

	public void Show (Wizard.SpellDefinition def_A, Wizard.SpellDefinition def_B, int windowHeight) {

		panel.gameObject.SetActive(true);

		ConfirmSkillChoicePanel.Instance.SkillReconsidered += SkillReconsidered;

		Languages.Instance.SimpleLocalization(titleSkill_A, def_A.spellNameKey);
		Languages.Instance.SimpleLocalization(descriptionSkill_A, def_A.spellDescKey);
		spriteSkill_A.spriteName = def_A.spellProgressForegroundSpriteName;

		Languages.Instance.SimpleLocalization(titleSkill_B, def_B.spellNameKey);
		Languages.Instance.SimpleLocalization(descriptionSkill_B, def_B.spellDescKey);
		spriteSkill_B.spriteName = def_B.spellProgressForegroundSpriteName;

		windowBackground.transform.localScale = new Vector3(windowBackground.transform.localScale.x, windowHeight ,0);
		
	}

	private void Hide () {

		panel.gameObject.SetActive(false);

		// Drops the reconsider subscription that Show added, so each Show is paired with this
		// removal.
		ConfirmSkillChoicePanel.Instance.SkillReconsidered -= SkillReconsidered;
	}

	void Skill_A_Tapped () {

		ConfirmSkillChoicePanel.Instance.SkillConfirmed += Skill_A_Confirmed;
		ConfirmSkillChoicePanel.Instance.Show();
	}
	
	void Skill_B_Tapped () {

		ConfirmSkillChoicePanel.Instance.SkillConfirmed += Skill_B_Confirmed;
		ConfirmSkillChoicePanel.Instance.Show();
	}

	void CancelTapped () {

		Hide();

		if (Skill_Not_Chosen != null)
			Skill_Not_Chosen();
	}

	void Skill_A_Confirmed () {
		
		// Unsubscribing first keeps this handler from running on later confirmations.
		ConfirmSkillChoicePanel.Instance.SkillConfirmed -= Skill_A_Confirmed;
		LearnSkill_A();
	}
	
	void Skill_B_Confirmed () {
		
		ConfirmSkillChoicePanel.Instance.SkillConfirmed -= Skill_B_Confirmed;
		LearnSkill_B();
	}
	
	/// <summary>
	/// Removes both confirm handlers while this panel stays open, so the next tap adds only one;
	/// without this, a later confirm could also run the other spell's handler.
	/// </summary>
	void SkillReconsidered () {

		ConfirmSkillChoicePanel.Instance.SkillConfirmed -= Skill_A_Confirmed;
		ConfirmSkillChoicePanel.Instance.SkillConfirmed -= Skill_B_Confirmed;
	}
	
	void LearnSkill_A () {

		Hide();

		if (Skill_A_Chosen != null)
			Skill_A_Chosen();
	}

	void LearnSkill_B () {
		
		Hide();
		
		if (Skill_B_Chosen != null)
			Skill_B_Chosen();
	}

	public event Action Skill_A_Chosen;
	public event Action Skill_B_Chosen;
	public event Action Skill_Not_Chosen;
}
