/*
 * Turns off looping on the movie texture of the object named Movie and starts it playing once.
 */
using UnityEngine;

public class PlayMovie : MonoBehaviour {

	// Use this for initialization
	void Start () {

		((MovieTexture)GameObject.Find ("Movie").renderer.material.mainTexture).loop = false;
		((MovieTexture)GameObject.Find ("Movie").renderer.material.mainTexture).Play();
	}
	
	void Update () {
	
	}
}
