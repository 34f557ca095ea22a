/*
 * Singleton panel that, for a given spell type, becomes visible and fills its title and
 * description labels with localized text from that spell's definition keys.
 */
using UnityEngine;

public class SpellInfoPanel : MonoBehaviour
{
		private static SpellInfoPanel instance;
		public static SpellInfoPanel Instance {
				get {
						return instance;
				}
		}

		public UIPanel panel;
		public UILabel title;
		public UILabel desc;

		void Awake ()
		{
				if (instance == null) {
						instance = this;
				} else {
						Debug.LogWarning ("Only one instance of SpellInfoPanel is acceptable!");
				}
		}

		void OnDestroy ()
		{
				instance = null;
		}

		public void Show (Player.SPELL_TYPE type)
		{
				panel.gameObject.SetActive (true);

				Languages.Instance.SimpleLocalization (title, Wizard.Instance.GetSpellDefinitionBySpellType (type).spellNameKey);
				Languages.Instance.SimpleLocalization (desc, Wizard.Instance.GetSpellDefinitionBySpellType (type).spellDescKey);
		}

		/// <summary>
		/// Hides the panel again; its labels keep the last spell's text until the next Show.
		/// </summary>
		void Close ()
		{
				panel.gameObject.SetActive (false);
		}
}
