/*
 * Singleton holding the BackToLevel flag that ShopManager reads when the shop's back button is
 * tapped.
 */
using UnityEngine;

public class ShopSceneInfo : MonoBehaviour
{
	private static ShopSceneInfo instance;
	private bool backToLevel;

	public static ShopSceneInfo Instance { 
		get{ return instance; } 
	}

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else {
			Debug.LogWarning ("Only one instance of ShopSceneInfo may exist");
			Destroy (gameObject);
		}
	}
	
	void OnDestroy ()
	{
		// Only the live instance clears the reference, so a destroyed duplicate leaves it intact.
		if (instance == this) {
			instance = null;
		}
	}

	public bool BackToLevel {
		get {
			return backToLevel;
		}
		set {
			backToLevel = value;
		}
	}
}
