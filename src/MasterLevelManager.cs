/*
 * Runs one level scene. A PlayTapped notification starts a level after 0.1 s: it deals a new deck,
 * sizes and resets undo, and posts LevelStarted. Each CardTaken notification recounts valid card
 * positions. At zero it saves the finished level and posts LevelEnded. Public methods then route
 * to the next table, the next stage, the outro, the shop or the main menu. The handlers are
 * private and carry the observed notification names.
 */
using UnityEngine;
using System.Collections;

public class MasterLevelManager : MonoBehaviour
{
	private static MasterLevelManager instance;
	/// <summary>
	/// Cleared at every level start so the next CardPositions access searches the scene again.
	/// </summary>
	private CardPosition[] cardPositions;
	private FinishedLevelSaver finishedLevelSaver = new FinishedLevelSaver();
	
	public GameObject mmReallyPanel;
	
	public string loadingLevelName = "LoadingLevel";
	public string shopName = "Shop";
	public string outroSceneName = "Outro";
	public string mmName = "MM";
	
	public static MasterLevelManager Instance
	{
		get { return instance; }
	}
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else
		{
			Debug.LogWarning("Only one instance of MasterLevelManager is acceptable!");
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public CardPosition[] CardPositions
	{
		get
		{
			// An empty result is also searched again, so a scene with no positions calls
			// FindObjectsOfType on every access.
			if (cardPositions == null || cardPositions.Length == 0)
			{
				cardPositions = FindObjectsOfType(typeof(CardPosition)) as CardPosition[];
			}
			
			return cardPositions;
		}
	}
	
	void OnEnable()
	{
		// Registered in OnEnable and removed in OnDisable, so a disabled manager receives neither
		// notification.
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardTaken");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "PlayTapped");
	}
	
	void OnDisable()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardTaken");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "PlayTapped");
	}
	
	void Start()
	{
		ContentLoader.Instance.CallAfterContentLoaded(PlayNextMusic);
	}
	
	private void PlayTapped()
	{
		Reset();
	}
	
	private void PlayNextMusic()
	{
		AudioController.Stop("IngameLoops");
		AudioController.Play("IngameLoops");
	}
	
	//-------------Level Handle-------------
	private void Reset()
	{
		mmReallyPanel.SetActive(false);
		
		StartLevel();
	}
	
	private void StartLevel()
	{
		StartCoroutine(StartLevelCoroutine());
	}
	
	private IEnumerator StartLevelCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		cardPositions = null;
		Croupier.Instance.NewDeck();
		// One undo step, plus moreUndoStepsAmount when that equipment applies: an amount of 2
		// gives MaxUses 3.
		UndoManager.Instance.MaxUses = 1 + (EquipManager.Instance.CanApply_MoreUndo() ? EquipManager.Instance.moreUndoStepsAmount : 0);
		UndoManager.Instance.Reset();
		NotificationCenter.DefaultCenter.PostNotification(gameObject, "LevelStarted");
	}
	
	private void EndLevel()
	{
		StartCoroutine(EndLevelCoroutine());
	}
	
	private IEnumerator EndLevelCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		finishedLevelSaver.Save();
		NotificationCenter.DefaultCenter.PostNotification(gameObject, "LevelEnded");
	}
	
	private void CardTaken()
	{
		if (AreAllCardTaken())
		{
			EndLevel();
		}
	}
	
	private bool AreAllCardTaken()
	{
		// CardsLeft counts positions whose Valid is true, and zero ends the level.
		return CardsLeft() == 0;
	}
	
	public int CardsLeft()
	{
		int result = 0;
		foreach (CardPosition cp in CardPositions)
		{
			if (cp.Valid)
			{
				result++;
			}
		}
		
		return result;
	}
	
	public void LaunchNextLevel()
	{
		// Three paths follow. A finished stage at index 20 loads the outro. Any other finished
		// stage advances the index, replays the new stage if already done, saves, and loads the
		// loading scene. An unfinished stage restarts a table in this scene and restarts the
		// music.
		if (PlayerManager.Instance.Player.GetCurrentStageResult().CurrentlyDone)
		{
			if (PlayerManager.Instance.Player.CurrentStageIndex == 20)
			{
				SceneService.Instance.LoadSceneWithFadeStandard(outroSceneName);
			}
			else
			{
				PlayerManager.Instance.Player.CurrentStageIndex++;
				
				if (PlayerManager.Instance.Player.GetCurrentStageResult().CurrentlyDone)
				{
					PlayerManager.Instance.Player.GetCurrentStageResult().Replay();
				}
				// Saved before the scene load, as the map and replay do.
				PlayerManager.Instance.SaveCurrentPlayer();
				
				SceneService.Instance.LoadSceneWithFadeStandard(loadingLevelName);
			}
		}
		else
		{
			Reset();
			PlayNextMusic();
		}
	}
	
	public void ReplayCurrentStage()
	{
		PlayerManager.Instance.Player.GetCurrentStageResult().Replay();
		PlayerManager.Instance.SaveCurrentPlayer();
		SceneService.Instance.LoadSceneWithFadeStandard(loadingLevelName);
	}
	
	public void ReplayLastLevel()
	{
		// Steps back only while LastTableIndex is above 1, so it never drops below 1. Otherwise
		// nothing happens.
		if (PlayerManager.Instance.Player.GetCurrentStageResult().LastTableIndex > 1)
		{
			PlayerManager.Instance.Player.GetCurrentStageResult().LastTableIndex--;
			Reset();
			PlayNextMusic();
		}
	}
	
	public void LaunchShop()
	{
		// Set before the shop scene loads.
		ShopSceneInfo.Instance.BackToLevel = true;
		SceneService.Instance.LoadSceneWithFadeStandard(shopName);
	}
	
	public void CheatEndLevel()
	{
		EndLevel();
	}
	
	private void MenuTapped()
	{
		mmReallyPanel.SetActive(true);
	}
	
	private void ContinuePlaying()
	{
		mmReallyPanel.SetActive(false);
	}
	
	private void BackToMenu()
	{
		StartCoroutine(BackToMenuCoroutine());
	}
	
	private IEnumerator BackToMenuCoroutine()
	{
		mmReallyPanel.SetActive(false);		
		// Posts LevelExiting and waits 0.1 s before the menu scene load begins.
		NotificationCenter.DefaultCenter.PostNotification(gameObject, "LevelExiting");
		yield return new WaitForSeconds(0.1f);
		SceneService.Instance.LoadSceneWithFadeStandard(mmName);
	}
}
