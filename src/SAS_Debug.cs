/*
 * Script action that logs message at the chosen level and finishes at once.
 */
using UnityEngine;

public class SAS_Debug : Abstract_SAS_ScriptAction {
	#region public properties & data types

	public enum DEBUG_LEVEL { INFO, WARNING, ERROR };
	public DEBUG_LEVEL level = DEBUG_LEVEL.INFO;
	public string message = "debug message";

	#endregion

	#region methods

	protected override void OnLaunch() {
		switch(level) {
			case DEBUG_LEVEL.INFO : Debug.Log(message); break;
			case DEBUG_LEVEL.WARNING : Debug.LogWarning(message); break;
			case DEBUG_LEVEL.ERROR : Debug.LogError(message); break;
			// Reached only if level holds a value outside the three named ones, such as a cast
			// integer.
			default : Debug.LogWarning("Unknown DEBUG_LEVEL: " + level + ". Message: " + message); break;
		}
		Done();
	}

	#endregion
}
