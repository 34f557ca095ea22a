/*
 * Listens for combo activation and deactivation and fires on either one, depending on the two
 * flags. With the default values it fires only when a combo is activated.
 */
using UnityEngine;

public class SAS_Trigger_ComboActive : Abstract_SAS_Trigger 
{
	public bool onComboActivated = true;
	public bool onComboDeactivated = false;
	
	private void OnEnable()
	{
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "ComboActivated");
		NotificationCenter.DefaultCenter.AddObserver(gameObject, "ComboDeactivated");
	}
	
	private void OnDisable()
	{
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ComboActivated");
		NotificationCenter.DefaultCenter.RemoveObserver(gameObject, "ComboDeactivated");
	}
	
	private void ComboActivated()
	{
		if (onComboActivated)
		{
			TriggerAction();
		}
	}
	
	private void ComboDeactivated()
	{
		if (onComboDeactivated)
		{
			TriggerAction();
		}
	}
}
