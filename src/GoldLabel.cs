/*
 * Animates a gold counter from the last shown amount to the player's current gold, one frame after
 * Start and on each GoldChanged notification.
 */
using System.Collections;
using UnityEngine;

public class GoldLabel : MonoBehaviour
{
	public ValueChanger valueChanger;

	private float oldValue = 0f;
	
	private void OnEnable()
	{
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "GoldChanged");
	}
	
	private void OnDisable()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "GoldChanged");
	}
	
	IEnumerator Start()
	{
		yield return null;
		Refresh();
	}
	
	private void GoldChanged()
	{
		Refresh();
	}
	
	private void Refresh()
	{
		valueChanger.startValue = oldValue;
		valueChanger.endValue = PlayerManager.Instance.Player.Gold;
		valueChanger.Reset();
		valueChanger.StartComputing();
		
		// The next animation starts from this amount; since it begins at 0, the first refresh
		// counts up from zero.
		oldValue = valueChanger.endValue;
	}
}
