/*
 * Keeps an experience bar and a counting label in step with the player's experience, refreshing
 * one frame after Start and on each ExpChanged notification. A refresh computes progress within
 * the current level, animates the bar from the last progress to the new one and the label from the
 * last shown value to the current experience. ExpChangeDone is posted when the label animation
 * finishes. The stored old values let each animation start where the previous one ended.
 */
using System.Collections;
using UnityEngine;

public class ExpLabel : MonoBehaviour
{
	public UILabel expLabel;
	public ValueChanger valueChanger;
	public ValueDisplayer valueDisplayer;
	public ProgressDisplayer progressDisplayer;
	
	private float oldProgressValue = 0f;
	private float oldLabelValue = 0f;
	
	private void OnEnable()
	{
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "ExpChanged");
	}
	
	private void OnDisable()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ExpChanged");
	}
	
	IEnumerator Start()
	{
		yield return null;
		valueChanger.Done += ExpChangeDone;
		Refresh();
	}
	
	private void ExpChanged()
	{
		Refresh();
	}
	
	private void Refresh()
	{
		// Experience span of the current level; a zero span shows an empty bar and no text at
		// level 0, and a full bar labelled MAX otherwise.
		float expCapDiff = PlayerManager.Instance.Player.CurrentExpCap - PlayerManager.Instance.Player.CurrentLvlExpStart; 
		
		if (expCapDiff == 0) {
			if (PlayerManager.Instance.Player.DragonLvl == 0) {
				progressDisplayer.startValue = 0;
				progressDisplayer.endValue = 0;
				progressDisplayer.StartProgress();
				expLabel.text = string.Empty;	
			} else {
				progressDisplayer.startValue = 1;
				progressDisplayer.endValue = 1;
				progressDisplayer.StartProgress();
				expLabel.text = "MAX";
			}
			// The stored old values are left unchanged here, so the next normal refresh animates
			// from the values set before this branch.
			return;
		}
		
		// Fraction of the level span earned: with level start 100, cap 200 and experience 150 this
		// gives 0.5.
		float newProgressValue = (PlayerManager.Instance.Player.Exp - PlayerManager.Instance.Player.CurrentLvlExpStart) / expCapDiff;
		
		progressDisplayer.startValue = oldProgressValue;
		progressDisplayer.endValue = newProgressValue;
		progressDisplayer.StartProgress();
		
		valueChanger.startValue = oldLabelValue;
		valueChanger.endValue = PlayerManager.Instance.Player.Exp;
		// The label animation lasts 4 seconds per full bar, so a 0.25 gain takes 1 second; a drop
		// (a level up) takes as long as the same rise.
		valueChanger.duration = Mathf.Abs(newProgressValue - oldProgressValue) * 4f;
		
		valueDisplayer.postfix = "/" + PlayerManager.Instance.Player.CurrentExpCap;
		
		valueChanger.Reset();
		valueChanger.StartComputing();
		
		oldProgressValue = newProgressValue;
		oldLabelValue = valueChanger.endValue;
	}
	
	private void ExpChangeDone()
	{
		NotificationCenter.DefaultCenter.PostNotification(gameObject, "ExpChangeDone");
	}
}
