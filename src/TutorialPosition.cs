/*
 * Singleton anchor whose transform TutorialManager uses as the parent of each spawned tutorial
 * instance.
 */
using UnityEngine;

public class TutorialPosition : MonoBehaviour
{
	private static TutorialPosition instance;
	public static TutorialPosition Instance { 
		get{ return instance; } 
	}

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else {
			Debug.LogWarning ("Only one instance of TutorialPosition is acceptable!");
		}
	}

	void OnDestroy ()
	{
		instance = null;
	}
}
