/*
 * Device queries whose flags are all hard-coded to false, so DeviceName returns the generic
 * iDevice name and iOS is false.
 */
using UnityEngine;

public class GameUtils {
	public static bool IsOnIPhone { get { return false; } }
	
	public static bool IsOnIPad { get { return false; } }
	
	public static bool IsOnIPodTouch { get { return false; } }
	
	public static bool IsOldDevice { get { return false; } }
	
	/// <summary>
	/// Checks run iPhone, iPad, iPod touch in that order, with iDevice as the fallback.
	/// </summary>
	public static string DeviceName {
		get {
			if (IsOnIPhone) {
				return "iPhone";
			}else if (IsOnIPad) {
				return "iPad";
			}else if (IsOnIPodTouch) {
				return "iPodTouch";
			}
			return "iDevice";
		}
	}

	public static bool iOS {  get  {

		return false; } }
}
