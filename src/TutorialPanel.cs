/*
 * Lets a tutorial close itself by handing off to TutorialManager's delayed hide.
 */
using UnityEngine;

public class TutorialPanel : MonoBehaviour
{
		void Close ()
		{
				TutorialManager.Instance.HideTutorial ();
		}
}
