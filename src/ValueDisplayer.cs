/*
 * Shows a sibling ValueChanger's current value on a UILabel with a number format, prefix and
 * postfix. It reacts to the changer's messages. On start it polls every updateFrequency seconds
 * until done, on reset it shows the start value, and on finish it stops polling and shows the
 * final value.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[RequireComponent(typeof(ValueChanger))]
public class ValueDisplayer : MonoBehaviour
{
	public float updateFrequency = 0.2f;
	/// <summary>
	/// Custom numeric format: "0.00" shows 12.5 as 12.50.
	/// </summary>
	public string valueFormat = "0.00";
	public string prefix = string.Empty;
	public string postfix = string.Empty;
	
	private UILabel valueLabel;
	private ValueChanger vChanger;
	private bool done;
	
	UILabel ValueLabel {
		get {
			if (valueLabel == null) {
				valueLabel = GetComponent<UILabel>();
			}
			return valueLabel;
		}
	}
	
	ValueChanger ValueChanger{
		get {
			if (vChanger == null) {
				vChanger = GetComponent<ValueChanger>();
			}
			return vChanger;
		}
	}
	
	private void Start()
	{
		UpdateLabel();
	}
	
	private void StartUpdating()
	{
		StartCoroutine(StartUpdatingCoroutine());
	}
	
	private IEnumerator StartUpdatingCoroutine()
	{
		while(!done)
		{
			UpdateLabel();
			yield return new WaitForSeconds(updateFrequency);
		}
	}
	
	private void UpdateLabel()
	{
		SetValue(ValueChanger.ActualValue);
	}
	
	private void SetValue(float value)
	{
		ValueLabel.text = prefix + value.ToString(valueFormat) + postfix;
	}
	
	private void ValueChangerStarted()
	{
		done = false;
		StartUpdating();
	}
	
	private void ValueChangerDone()
	{
		// Ends the polling loop at its next check and writes the exact end value, which the last
		// poll may have missed.
		done = true;
		UpdateLabel();
	}
	
	private void ValueChangerReset()
	{
		UpdateLabel();
	}
}
