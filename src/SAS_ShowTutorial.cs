/*
 * Shows the tutorial panel for the configured type only if it has not been seen, marks it as seen,
 * and completes right away in both cases.
 */
using UnityEngine;

public class SAS_ShowTutorial : Abstract_SAS_ScriptAction
{
	public GameObject tutorialPanelPrefab;
	public Player.TUTORIAL_TYPE type = Player.TUTORIAL_TYPE.LEARN;
	
	protected override void OnLaunch()
	{
		if (!PlayerManager.Instance.Player.SeenTutorial(type))
		{
			TutorialManager.Instance.RequestTutorial(tutorialPanelPrefab);	
			PlayerManager.Instance.Player.SetTutorialSeen(type);
		}		
		
		Done();
	}
}
