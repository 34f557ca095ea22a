/*
 * Shows queued tutorial prefabs one at a time, placing each instance under the TutorialPosition
 * anchor. RequestTutorial enqueues the prefab and shows it at once if nothing is up. HideTutorial
 * removes the current tutorial and, half a second later, pulls the next one from the queue.
 * IsShowingTutorial guards the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialManager : MonoBehaviour
{
	private static TutorialManager instance;
	public static TutorialManager Instance { 
		get{ return instance; } 
	}

	void Awake ()
	{
		if (instance == null) {
			instance = this;
		} else {
			Debug.LogWarning ("Only one instance of TutorialManager is acceptable!");
		}
	}

	void OnDestroy ()
	{
		instance = null;
	}

	bool isShowingTutorial;
	public bool IsShowingTutorial { 
		get{ return isShowingTutorial; }
		set { isShowingTutorial = value; } 
	}

	GameObject actualTutorial;
	Queue<GameObject> tutorials = new Queue<GameObject> ();

	public void RequestTutorial (GameObject tutorial)
	{
		tutorials.Enqueue (tutorial);
		ShowEnqueuedTutorial ();
	}

	void ShowEnqueuedTutorial ()
	{
		if (IsShowingTutorial)
			return;

		if (tutorials.Count > 0) {
			IsShowingTutorial = true;
			MakeTutorial (tutorials.Dequeue ());
		}
	}

	public void HideTutorial ()
	{
		StartCoroutine (HideTutorialCoroutine ());
	}

	IEnumerator HideTutorialCoroutine ()
	{
		yield return new WaitForSeconds (0.05f);
		DestroyTutorial ();
		IsShowingTutorial = false;
		// During this pause the flag is already false, so a new request shows immediately instead
		// of waiting in line.
		yield return new WaitForSeconds (0.5f);
		ShowEnqueuedTutorial ();
	}

	void MakeTutorial (GameObject tutorial)
	{
		DestroyTutorial ();
		
		// The copy is parented with zeroed local position and rotation and unit scale, so it sits
		// exactly at the anchor.
		actualTutorial = (GameObject)Instantiate (tutorial);
		
		actualTutorial.transform.parent = TutorialPosition.Instance.transform;
		
		actualTutorial.transform.localPosition = Vector3.zero;
		
		actualTutorial.transform.localRotation = Quaternion.identity;
		
		actualTutorial.transform.localScale = Vector3.one;
	}

	void DestroyTutorial ()
	{
		if (actualTutorial != null)
			Destroy (actualTutorial);
		actualTutorial = null;
	}
}
