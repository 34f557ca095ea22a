/*
 * Drives one skill slot tied to skillLvl, showing it as an owned spell, an available level-up or
 * locked. A level-up tap opens ChooseSkillPanel with two options and subscribes to its events. The
 * chosen option is stored for skillLvl, the dragon level rises and the player is saved. Experience
 * and hatching notifications re-evaluate the slot.
 */
using UnityEngine;

public class SkillButton : MonoBehaviour
{
		public UISprite sprite;

		public string lvlUpSpriteName;
		public string lockedSpriteName;

		public GameObject arrow;

		public int skillLvl = 1;

		public int windowHeight = 400;

		public Player.SPELL_TYPE spellOption_A;
		public Player.SPELL_TYPE spellOption_B;

		Wizard.SpellDefinition spellDefinition;

		Wizard.SpellDefinition SpellDefinition {
				get {
						return spellDefinition;
				}
				set {
						spellDefinition = value;
						Refresh ();
				}
		}

		void OnEnable ()
		{
				NotificationCenter.DefaultCenter.AddObserver (gameObject, "ExpChangeDone");
				NotificationCenter.DefaultCenter.AddObserver (gameObject, "DragonHatchedChanged");
		}

		void OnDisable ()
		{	
				NotificationCenter.DefaultCenter.RemoveObserver (gameObject, "ExpChangeDone");
				NotificationCenter.DefaultCenter.RemoveObserver (gameObject, "DragonHatchedChanged");
		}

		void DragonHatchedChanged ()
		{
				Refresh ();
		}

		void ExpChangeDone ()
		{
				Refresh ();
		}

		void Start ()
		{
				// Refresh runs here as well because the SpellDefinition setter, which also
				// refreshes, is only reached when the slot already holds a spell.
				LoadSpellFromPlayer ();
				Refresh ();
		}

		void LoadSpellFromPlayer ()
		{
				if (IsSpell ()) {
						SpellDefinition = Wizard.Instance.GetSpellDefinitionBySpellType (PlayerManager.Instance.Player.GetSpellTypeByLevel (skillLvl));
				}
		}

		void Refresh ()
		{
				// Collider and arrow are reset first, and only the spell and level-up states
				// switch them back on, so a locked slot ignores taps.
				collider.enabled = false;
				arrow.SetActive (false);
		
				// Spell wins over level-up. With skillLvl 3, dragon level 3 or more shows the
				// spell, and level 2 with full experience after hatching offers the level-up.
				// Anything else is locked.
				if (IsSpell ()) {
						sprite.spriteName = SpellDefinition.spellProgressForegroundSpriteName;
						collider.enabled = true;
				} else if (IsLevelUp ()) {
						sprite.spriteName = lvlUpSpriteName;
						collider.enabled = true;
						arrow.SetActive (true);
				} else {
						sprite.spriteName = lockedSpriteName;
				}
		}

		void OnTap ()
		{
				if (IsLevelUp ()) {
						if (TutorialManager.Instance.IsShowingTutorial) {
								TutorialManager.Instance.HideTutorial ();
						}
			
						// Subscriptions stay until a choice or a dismissal arrives.
						RegisterOnChooseSkillPanel ();
						ChooseSkillPanel.Instance.Show (
						Wizard.Instance.GetSpellDefinitionBySpellType (spellOption_A),
						Wizard.Instance.GetSpellDefinitionBySpellType (spellOption_B), 
						windowHeight);
				} else if (IsSpell ()) {
						SpellInfoPanel.Instance.Show (SpellDefinition.spellType);
				}
		}

		bool IsSpell ()
		{
				return PlayerManager.Instance.Player.DragonLvl >= skillLvl;
		}

		bool IsLevelUp ()
		{
				return PlayerManager.Instance.Player.DragonHatched &&
						PlayerManager.Instance.Player.DragonLvl == skillLvl - 1 &&
						PlayerManager.Instance.Player.Exp == PlayerManager.Instance.Player.CurrentExpCap;
		}

		// Level Up

		void Skill_Not_Chosen ()
		{
				UnregisterFromChooseSkillPanel ();
		}

		void Skill_A_Chosen ()
		{
				SkillChosen (spellOption_A);
		}

		void Skill_B_Chosen ()
		{
				SkillChosen (spellOption_B);
		}

		void SkillChosen (Player.SPELL_TYPE spellType)
		{
				// Unsubscribing first keeps later panel choices from reaching this button.
				UnregisterFromChooseSkillPanel ();
		
				PlayerManager.Instance.Player.SetSpellTypeByLevel (skillLvl, spellType);
				PlayerManager.Instance.Player.DragonLvl++;
				PlayerManager.Instance.Player.Exp = PlayerManager.Instance.Player.Exp;
				PlayerManager.Instance.SaveCurrentPlayer ();

				// Setting the property also refreshes the slot into its spell state.
				SpellDefinition = Wizard.Instance.GetSpellDefinitionBySpellType (spellType);
		}

		void RegisterOnChooseSkillPanel ()
		{
				ChooseSkillPanel.Instance.Skill_A_Chosen += Skill_A_Chosen;
				ChooseSkillPanel.Instance.Skill_B_Chosen += Skill_B_Chosen;
				ChooseSkillPanel.Instance.Skill_Not_Chosen += Skill_Not_Chosen;
		}
	
		void UnregisterFromChooseSkillPanel ()
		{
				ChooseSkillPanel.Instance.Skill_A_Chosen -= Skill_A_Chosen;
				ChooseSkillPanel.Instance.Skill_B_Chosen -= Skill_B_Chosen;
				ChooseSkillPanel.Instance.Skill_Not_Chosen -= Skill_Not_Chosen;
		}
}
