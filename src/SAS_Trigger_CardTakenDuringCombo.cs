/*
 * Fires the trigger on each CardTaken notification that arrives while CardManager reports an
 * active combo.
 */
using UnityEngine;

public class SAS_Trigger_CardTakenDuringCombo : Abstract_SAS_Trigger 
{
	private void OnEnable()
	{
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "CardTaken");
	}
	
	private void OnDisable()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "CardTaken");
	}
	
	private void CardTaken()
	{
		if (CardManager.Instance.ComboActive)
		{
			TriggerAction();
		}
	}
}
