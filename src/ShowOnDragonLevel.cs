/*
 * Shows target only while the player's dragon level equals dragonLevel exactly. It also runs an
 * optional action when a DragonLvlChanged notification arrives at that level.
 */
using UnityEngine;

public class ShowOnDragonLevel : MonoBehaviour
{
		public GameObject target;
		public int dragonLevel = 1;

		public Abstract_SAS_ScriptAction dragonLeveledUpAction;

		void OnEnable ()
		{
				NotificationCenter.DefaultCenter.AddObserver (gameObject, "DragonLvlChanged");
		}
	
		void OnDisable ()
		{
				NotificationCenter.DefaultCenter.RemoveObserver (gameObject, "DragonLvlChanged");
		}

		void Start ()
		{
				Refresh ();
		}

		/// <summary>
		/// Named after the notification it observes.
		/// </summary>
		void DragonLvlChanged ()
		{
				Refresh ();

				if (PlayerManager.Instance.Player.DragonLvl == dragonLevel && dragonLeveledUpAction != null)
						dragonLeveledUpAction.Launch ();
		}

		void Refresh ()
		{
				target.SetActive (PlayerManager.Instance.Player.DragonLvl == dragonLevel);
		}
}
