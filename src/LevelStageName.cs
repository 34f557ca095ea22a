/*
 * Sets its label to the stage and level numbers followed by the localized stage title whenever a
 * LevelStarted notification arrives.
 */
using UnityEngine;

public class LevelStageName : MonoBehaviour
{
	UILabel label;
	
	/// <summary>
	/// The label is looked up on first use and cached.
	/// </summary>
	UILabel Label {
		get {
			if (label == null) {
				label = GetComponent<UILabel>();
			}
			return label;
		}
	}
	
	private void OnEnable()
	{
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
	}
	
	private void OnDisable()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
	}
	
	private void LevelStarted()
	{
		UpdateName();
	}
	
	private void UpdateName()
	{
		int stageIndex = PlayerManager.Instance.Player.CurrentStageIndex;
		int levelIndex = PlayerManager.Instance.Player.GetCurrentStageResult().LastTableIndex;
		string stageTitle = Languages.Instance.GetLocalizedValue(LevelLoadingInfo.Instance.GetActualLevelLoadingConfig().stageTitleKey);
		
		Languages.Instance.ApplyProperties(Label, LevelLoadingInfo.Instance.GetActualLevelLoadingConfig().stageTitleKey);
		
		// Stage 2 with last table index 3 gives "2-3 " followed by the title.
		Label.text = string.Empty + stageIndex + "-" + levelIndex + " " + stageTitle;
	}
}
