/*
 * Plays the game automatically as a chain of coroutines: from MM it opens the map, starts stage
 * firstStageToPlay, plays levels until Eye reports none left, then goes through outro and gratz
 * back to MM and repeats. Hand performs the taps and loads, while Eye is polled once a second to
 * confirm each scene change before the next step. Each level is played by an IngamePlayStrategy
 * that shares the same Hand and Eye. Hand and Eye must be assigned and Start must have run before
 * StartPlaying is launched.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RobotHead : MonoBehaviour
{
	public RobotHand Hand
	{
		get;
		set;
	}
	
	public RobotEye Eye
	{
		get;
		set;
	}
	
	/// <summary>
	/// Created in Start and reused for every level, with PlayLevel reassigning its Hand and Eye
	/// before each run.
	/// </summary>
	private IngamePlayStrategy ingamePlayStrat;
	public int firstStageToPlay = 1;

	private void Start()
	{
		ingamePlayStrat = new IngamePlayStrategy();
	}
	
	/// <summary>
	/// Each pass ends in ReturnToMM, which waits until Eye sees MM again, so the condition holds
	/// and another full run starts at firstStageToPlay; the closing logs are reached only when a
	/// check finds the robot outside MM.
	/// </summary>
	public IEnumerator StartPlaying()
	{
		while (Eye.IsInMM())
		{
			Debug.Log("I'm in MM, proceeding... ");

			yield return StartCoroutine(GoToLevelOnMap(firstStageToPlay));			

			Debug.Log("Stage " + firstStageToPlay + " loaded. Playing all levels...");

			yield return StartCoroutine(PlayAllLevels());

			Debug.Log("All levels played.");

			yield return StartCoroutine(ReturnToMM());
		}

		Debug.Log("Can not start from any other scene than MM.");
		Debug.Log("Robot terminated.");
	}

	private IEnumerator GoToLevelOnMap(int stageIndex)
	{
		yield return StartCoroutine(GoToMap());
		yield return StartCoroutine(LoadLevelOnMap(stageIndex));
		yield return StartCoroutine(StartLevel());
	}

	private IEnumerator GoToMap()
	{
		yield return new WaitForSeconds(1f);

		Debug.Log("Loading Map...");

		Hand.GoToMapFromMM();

		// There is no time limit, so the whole sequence stays here until Eye reports the map.
		while (!Eye.IsInMap())
		{
			Debug.Log("Map is NOT loaded yet. Waiting...");
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator LoadLevelOnMap(int stageIndex)
	{		
		yield return new WaitForSeconds(1f);

		Hand.SelectLevelOnMap(stageIndex);
		Debug.Log("Stage " + stageIndex + " selected");

		yield return new WaitForSeconds(1f);
		
		Hand.PlaySelectedLevel();
		Debug.Log("Selected level started");

		while (!Eye.IsLevelLoaded())
		{
			Debug.Log("Level is NOT loaded yet. Waiting...");
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator StartLevel()
	{
		yield return new WaitForSeconds(1f);

		Debug.Log("Starting level..");
		Hand.StartLevel();
	}

	/// <summary>
	/// The first level is played directly after StartLevel and every later one goes through
	/// LoadNextLevel; the check comes after each play, so at least one level is always played.
	/// </summary>
	private IEnumerator PlayAllLevels()
	{
		yield return StartCoroutine(PlayLevel());

		while (MoreLevelsToPlay())
		{
			yield return StartCoroutine(LoadNextLevel());
			yield return StartCoroutine(PlayLevel());
		}
	}

	private IEnumerator PlayLevel()
	{
		ingamePlayStrat.Hand = Hand;
		ingamePlayStrat.Eye = Eye;

		yield return new WaitForSeconds(1f);

		Debug.Log("Starting ingame play strategy...");

		yield return StartCoroutine(ingamePlayStrat.StartPlayIngame());

		yield return new WaitForSeconds(.2f);

		Debug.Log("Saving results...");
		
		// The indices are read from the player's current stage result after play, with the level
		// taken as LastTableIndex minus one; the log below prints the same values.
		Hand.SaveUsedDeckCards(
			PlayerManager.Instance.Player.CurrentStageIndex,
			PlayerManager.Instance.Player.GetCurrentStageResult().LastTableIndex - 1,
			ingamePlayStrat.DeckCardsUsed);

		Debug.Log("Results saved. Level " + PlayerManager.Instance.Player.CurrentStageIndex
				 + "-" + (PlayerManager.Instance.Player.GetCurrentStageResult().LastTableIndex - 1)
				 + " : " + ingamePlayStrat.DeckCardsUsed + " used deck cards");

		yield return new WaitForSeconds(.5f);
	}

	private IEnumerator LoadNextLevel()
	{
		yield return new WaitForSeconds(1f);

		// A finished stage takes the longer StartNextStage path, which waits for loading and
		// starts the level, while a level inside the stage needs only the tap.
		if (Eye.IsCurrentStageDone())
		{
			yield return StartCoroutine(StartNextStage());
		}
		else
		{
			yield return StartCoroutine(StartNextLevel());
		}

		yield return new WaitForSeconds(.5f);
	}

	private IEnumerator StartNextLevel()
	{
		Hand.TapNextLevel();
		Debug.Log("Next level tapped..");

		yield return new WaitForSeconds(.5f);
	}

	/// <summary>
	/// Uses the same tap as StartNextLevel, then repeats the load-wait and StartLevel steps that
	/// GoToLevelOnMap performs for the first stage.
	/// </summary>
	private IEnumerator StartNextStage()
	{
		Hand.TapNextLevel();
		Debug.Log("Next stage tapped..");

		yield return new WaitForSeconds(3f);

		while (!Eye.IsLevelLoaded())
		{
			Debug.Log("Level is NOT loaded yet. Waiting...");
			yield return new WaitForSeconds(1f);
		}

		yield return new WaitForSeconds(1f);

		Debug.Log("Starting level..");
		Hand.StartLevel();

		yield return new WaitForSeconds(1f);
	}
		
	private bool MoreLevelsToPlay()
	{
		return Eye.MoreLevelsToPlay();
	}

	private IEnumerator ReturnToMM()
	{
		yield return StartCoroutine(StartOutro());
		yield return StartCoroutine(StartGratz());
		yield return StartCoroutine(StartMM());
	}

	private IEnumerator StartOutro()
	{
		yield return new WaitForSeconds(1f);
		
		Debug.Log("Starting outro..");
		Hand.TapNextLevel();

		while (!Eye.IsInOutro())
		{
			Debug.Log("Still not in the Outro. Waiting...");
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator StartGratz()
	{
		yield return new WaitForSeconds(1f);
		
		Debug.Log("Starting gratz..");
		Hand.LoadGratz();

		while (!Eye.IsInGratz())
		{
			Debug.Log("Still not in the Gratz. Waiting...");
			yield return new WaitForSeconds(1f);
		}
	}

	private IEnumerator StartMM()
	{
		yield return new WaitForSeconds(1f);
		
		Debug.Log("Starting MM..");
		Hand.LoadMM();

		while (!Eye.IsInMM())
		{
			Debug.Log("Still not in the MM. Waiting...");
			yield return new WaitForSeconds(1f);
		}
	}
}
