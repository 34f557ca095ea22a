/*
 * Plays the end-of-level summary. LevelStarted records the player's gold, exp and best combo;
 * LevelEnded shows the panel and runs one coroutine that reveals each result line in turn,
 * counting its ValueChanger up to a value from CardManager. It then counts gold and exp from the
 * recorded values to their new totals and updates the best combo. A tap shortens the remaining
 * waits, and each exit button hides the panel before asking MasterLevelManager for the next
 * screen.
 */
using UnityEngine;
using System.Collections;

public class SummaryManager : MonoBehaviour {
	public GameObject model;
	
	public float countingDuration = 1.0f;
	public float delayBetweenLines = 1.0f;
	public float delayBeforeCompute = 0.5f;
	public float delayBetweenSections = 1.5f;
	
	/// <summary>
	/// These copies of the delays apply to the run in progress; SummaryTapped shortens them, and
	/// each new run restores them from the public settings.
	/// </summary>
	private float countingDurationNow;
	private float delayBetweenLinesNow;
	private float delayBeforeComputeNow;
	private float delayBetweenSectionsNow;

	public GameObject lvlScoreLine;
	public ValueChanger lvlScore;
	
	public GameObject bonusLine;
	public ValueChanger bonus;
	public UILabel bonusNote;
	
	public GameObject multiplierLine;
	public ValueChanger multiplier;
	public UILabel multiplierNote;
	
	public GameObject lvlTotalLine;
	public ValueChanger lvlTotal;
	public UILabel lvlTotalNote;
	
	public GameObject columnsDoneLine;
	public ValueChanger columnsDone;
	public UILabel columnsDoneNote;
	
	public GameObject spellsExpLine;
	public ValueChanger spellsExp;
	public UILabel spellsExpNote;
	
	public GameObject lvlExpLine;
	public ValueChanger lvlExp;
	public UILabel lvlExpNote;
	
	public ValueChanger yourGold;
	public ValueChanger yourExp;
	public UILabel biggestCombo;
	public GameObject yourExpNote;
	
	public GameObject shopButton;
	public GameObject nextButton;
	public GameObject replayButton;
	public GameObject replayLevelButton;
	
	/// <summary>
	/// Pre-level values that the summary counts up from, recorded on LevelStarted.
	/// </summary>
	private int playersOrigGold;
	private int playersOrigExp;
	private int playersOrigBiggestCombo;
	
	public HandManager handManager;
	
	void OnEnable() {
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelStarted");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "LevelEnded");
	}
	
	void OnDisable() {
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelStarted");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "LevelEnded");
	}
	
	private void LevelStarted() {
		playersOrigGold = PlayerManager.Instance.Player.Gold;
		playersOrigExp = PlayerManager.Instance.Player.Exp;
		playersOrigBiggestCombo = PlayerManager.Instance.Player.BiggestCombo;
	}
	
	private void LevelEnded() {
		model.SetActive(true);
		FireSummary();
	}
	
	public void FireSummary() {
		// Started by name so that HideSummary can stop it with StopCoroutine, which in Unity stops
		// only coroutines started by name.
		StartCoroutine("FireSummaryCoroutine");
	}

	private IEnumerator FireSummaryCoroutine() {
		AudioController.Play("SummaryShow");
		
		// Restores the full delays in case an earlier summary was tapped through.
		countingDurationNow = countingDuration;
		delayBetweenLinesNow = delayBetweenLines;
		delayBeforeComputeNow = delayBeforeCompute;
		delayBetweenSectionsNow = delayBetweenSections;
		
		// The hands must be refreshed before their flags are read below. A failed stage offers
		// only replay; otherwise shop and next are shown, plus level replay when the last hand was
		// not perfect.
		handManager.Refresh();
		
		shopButton.SetActive(!handManager.HasStageFailed());
		nextButton.SetActive(!handManager.HasStageFailed());
		replayButton.SetActive(handManager.HasStageFailed());
		replayLevelButton.SetActive(!handManager.LastLevelPerfect && !handManager.HasStageFailed());
		
		yield return new WaitForSeconds(0.1f);

		Languages.Instance.ApplyProperties(biggestCombo, "gui_summary_biggestComboEver");
		// Shows the best combo from before this level; it is raised at the end only if this level
		// beat it.
		biggestCombo.text = Languages.Instance.GetLocalizedValue("gui_summary_biggestComboEver") + ": " + playersOrigBiggestCombo;
		
		// Gold and exp show their pre-level values before any line counts.
		yourGold.startValue = playersOrigGold;
		yourGold.Reset();
		
		yourExp.startValue = playersOrigExp;
		yourExp.Reset();
		
		// Each wait reads the current delay field, so a tap shortens every later wait but not the
		// one already running.
		yield return new WaitForSeconds(delayBetweenLinesNow);
		
		// Level Score
		PlaySummaryItemShow();
		lvlScoreLine.SetActive(true);
		// Each line follows the same steps: show it, set the counter's range and counting
		// duration, wait delayBeforeCompute, then start counting.
		lvlScore.startValue = 0;
		lvlScore.endValue = CardManager.Instance.Gold;
		lvlScore.duration = countingDurationNow;
		lvlScore.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		lvlScore.StartComputing();
		
		yield return new WaitForSeconds(delayBetweenLinesNow);
		
		// Bonus
		PlaySummaryItemShow();
		bonusLine.SetActive(true);
		Languages.Instance.ApplyProperties(bonusNote, "gui_summary_bonusNote");
		bonusNote.text = "(" + Languages.Instance.GetLocalizedValue("gui_summary_bonusNote") + ": " + MasterLevelManager.Instance.CardsLeft() + ")";
		bonus.startValue = 0;
		bonus.endValue = CardManager.Instance.Bonus;
		bonus.duration = countingDurationNow;
		bonus.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		bonus.StartComputing();
		
		yield return new WaitForSeconds(delayBetweenLinesNow);
		
		// Multiplier
		PlaySummaryItemShow();
		multiplierLine.SetActive(true);
		Languages.Instance.ApplyProperties(multiplierNote, "gui_summary_multiplierNote");
		multiplierNote.text = "(" + Languages.Instance.GetLocalizedValue("gui_summary_multiplierNote") + ": " + CardManager.Instance.MaxCardStreak + ")";
		// Counts from 1 rather than 0; the note shows the longest card streak of the level.
		multiplier.startValue = 1;
		multiplier.endValue = CardManager.Instance.Multiplier;
		multiplier.duration = countingDurationNow;
		multiplier.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		multiplier.StartComputing();
		
		yield return new WaitForSeconds(delayBetweenLinesNow);
		
		// Level Total
		PlaySummaryItemShow();
		lvlTotalLine.SetActive(true);
		Languages.Instance.ApplyProperties(lvlTotalNote, "shop_item_shield_title");
		lvlTotalNote.text = "(+10% " + Languages.Instance.GetLocalizedValue("shop_item_shield_title") + ")";
		// The bonus gold note shows only when the equipment check allows the bonus, and its +10%
		// text is fixed here.
		lvlTotalNote.enabled = EquipManager.Instance.CanApply_BonusGold();
		lvlTotal.startValue = 0;
		lvlTotal.endValue = CardManager.Instance.LevelTotal;
		lvlTotal.duration = countingDurationNow;
		lvlTotal.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		lvlTotal.StartComputing();
		
		// A longer pause separates the gold section from the exp section.
		yield return new WaitForSeconds(delayBetweenSectionsNow);
		
		// Exp Columns
		PlaySummaryItemShow();
		columnsDoneLine.SetActive(true);
		Languages.Instance.ApplyProperties(columnsDoneNote, "gui_summary_expColumnsNote");
		columnsDoneNote.text = "(" + Languages.Instance.GetLocalizedValue("gui_summary_expColumnsNote") + ": " + CardManager.Instance.ColumnsCleared + ")";
		columnsDone.startValue = 0;
		columnsDone.endValue = CardManager.Instance.ExpColumns;
		columnsDone.duration = countingDurationNow;
		columnsDone.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		columnsDone.StartComputing();
		
		yield return new WaitForSeconds(delayBetweenLinesNow);

		// Exp Spells
		PlaySummaryItemShow();
		spellsExpLine.SetActive(true);
		Languages.Instance.ApplyProperties(spellsExpNote, "gui_summary_expSpellsNote");
		spellsExpNote.text = "(" + Languages.Instance.GetLocalizedValue("gui_summary_expSpellsNote") + ": " + CardManager.Instance.SpellsUsed + ")";
		spellsExp.startValue = 0;
		spellsExp.endValue = CardManager.Instance.ExpSpells;
		spellsExp.duration = countingDurationNow;
		spellsExp.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		spellsExp.StartComputing();
		
		yield return new WaitForSeconds(delayBetweenLinesNow);

		// Level Exp
		PlaySummaryItemShow();
		lvlExpLine.SetActive(true);
		Languages.Instance.ApplyProperties(lvlExpNote, "shop_item_belt_title");
		lvlExpNote.text = "(+10% " + Languages.Instance.GetLocalizedValue("shop_item_belt_title") + ")";
		lvlExpNote.enabled = EquipManager.Instance.CanApply_BonusExp();
		lvlExp.startValue = 0;
		lvlExp.endValue = CardManager.Instance.LevelExp;
		lvlExp.duration = countingDurationNow;
		lvlExp.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		lvlExp.StartComputing();
		
		yield return new WaitForSeconds(delayBetweenSectionsNow);

		// Final Gold
		yourGold.startValue = playersOrigGold;
		// Final gold is the recorded gold plus this level's total.
		yourGold.endValue = playersOrigGold + CardManager.Instance.LevelTotal;
		yourGold.duration = countingDurationNow;
		yourGold.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		yourGold.StartComputing();
		
		yield return new WaitForSeconds(delayBetweenLinesNow);
		
		// Final Exp
		bool newLevel = PlayerManager.Instance.Player.CanDragonBeHatched && (playersOrigExp + CardManager.Instance.LevelExp >= PlayerManager.Instance.Player.CurrentExpCap) && PlayerManager.Instance.Player.DragonLvl < 4;
		yourExpNote.SetActive(newLevel);
		
		yourExp.startValue = playersOrigExp;
		// The bar stops at the cap, so the example above counts from 80 to 100, not to 110.
		yourExp.endValue = Mathf.Min(playersOrigExp + CardManager.Instance.LevelExp, PlayerManager.Instance.Player.CurrentExpCap);
		yourExp.duration = countingDurationNow;
		yourExp.Reset();
		
		yield return new WaitForSeconds(delayBeforeComputeNow);
		
		PlaySummaryCounting();
		yourExp.StartComputing();
		
		yield return new WaitForSeconds(delayBetweenLinesNow);
		
		// Biggest Combo
		if(CardManager.Instance.MaxCardStreak > playersOrigBiggestCombo) {
			biggestCombo.text = Languages.Instance.GetLocalizedValue("gui_summary_biggestComboEver") + ": " + CardManager.Instance.MaxCardStreak;
		}
	}
	
	private void HideSummary() {
		// Stops the summary mid-run, then despawns hand results and hides every line so the next
		// summary starts from a blank panel.
		StopCoroutine("FireSummaryCoroutine");
		
		handManager.ClearAllHands();
		
		lvlScoreLine.SetActive(false);
		bonusLine.SetActive(false);
		multiplierLine.SetActive(false);
		lvlTotalLine.SetActive(false);
		columnsDoneLine.SetActive(false);
		spellsExpLine.SetActive(false);
		lvlExpLine.SetActive(false);
		
		yourExpNote.SetActive(false);
		
		model.SetActive(false);
	}
	
	private void NextTapped() {
		// Each exit hides the summary first, which stops the coroutine before the next screen
		// launches.
		HideSummary();
		MasterLevelManager.Instance.LaunchNextLevel();
	}
	
	private void ReplayTapped() {
		HideSummary();
		MasterLevelManager.Instance.ReplayCurrentStage();
	}
	
	private void ReplayLevelTapped() {
		HideSummary();
		MasterLevelManager.Instance.ReplayLastLevel();
	}
	
	private void ShopTapped() {
		HideSummary();
		MasterLevelManager.Instance.LaunchShop();
	}
	
	private void SummaryTapped() {
		// Speeds up the rest of the current summary: later counts finish at once, and waits drop
		// to 0.05 s between lines, 0 s before counting and 0.1 s between sections.
		delayBetweenLinesNow = 0.05f;
		delayBeforeComputeNow = 0f;
		delayBetweenSectionsNow = 0.1f;
		countingDurationNow = 0.0f;
	}
	
	private void PlaySummaryItemShow() {
		AudioController.Play("SummaryItemShow");
	}
	
	private void PlaySummaryCounting() {
		AudioController.Play("Cash");
	}
	
	private IEnumerator PlaySummaryCountingCoroutine() {
		// Plays the cash sound four times, a quarter second apart.
		AudioController.Play("Cash");
		yield return new WaitForSeconds(0.25f);
		
		AudioController.Play("Cash");
		yield return new WaitForSeconds(0.25f);
		
		AudioController.Play("Cash");
		yield return new WaitForSeconds(0.25f);
		
		AudioController.Play("Cash");
	}
}
