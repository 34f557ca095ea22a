/*
 * Runs the shop scene. It starts the shop music and, on back, either returns to the map or sends
 * the player into a level, depending on ShopSceneInfo.BackToLevel.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
	private static ShopManager instance;
	public static ShopManager Instance { 
		get{ return instance; } 
	}

	public string mapSceneName = "Map";
	public string loadingLevelName = "LoadingLevel";
	public string outroSceneName = "Outro";

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else {
			Debug.LogWarning ("Only one instance of ShopManager is acceptable!");
		}
	}

	void OnDestroy ()
	{
		instance = null;
	}

	void Start () {
		AudioController.Play ("ShopMusic");
	}

	public void BackTapped ()
	{
		if (ShopSceneInfo.Instance.BackToLevel)
			LaunchNextLevel ();
		else
			SceneService.Instance.LoadSceneWithFadeStandard (mapSceneName);
	}

	void LaunchNextLevel ()
	{
		// Marks that this level launch does not come from the map.
		LevelLoadingInfo.Instance.fromMapToLvl = false;

		// A finished stage 20 goes to the outro. Another finished stage advances, e.g. 5 becomes
		// 6, and stage 6 is replayed if it is already done. An unfinished stage reloads as it is.
		if (PlayerManager.Instance.Player.GetCurrentStageResult ().CurrentlyDone) {
			if (PlayerManager.Instance.Player.CurrentStageIndex == 20) {
				SceneService.Instance.LoadSceneWithFadeStandard (outroSceneName);
			} else {
				PlayerManager.Instance.Player.CurrentStageIndex++;

				if(PlayerManager.Instance.Player.GetCurrentStageResult ().CurrentlyDone)
					PlayerManager.Instance.Player.GetCurrentStageResult().Replay();
		
				SceneService.Instance.LoadSceneWithFadeStandard (loadingLevelName);
			}
		} else { 
			SceneService.Instance.LoadSceneWithFadeStandard (loadingLevelName);
		}
	}
}
