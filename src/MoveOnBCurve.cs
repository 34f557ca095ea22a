/*
 * Moves the object along bCurve once, advancing t by speed per second, then snaps to the end point
 * and disables itself.
 */
using UnityEngine;

public class MoveOnBCurve : MonoBehaviour {
	public AbstractBCurve bCurve;
	public float speed = 1;
	public bool automaticallyStart = true;

	private float t;

	private Transform myTr;

	// Use this for initialization
	void Start() {
		myTr = transform;
		Reset();
		this.enabled = automaticallyStart;
	}

	void Update() {
		t += Time.deltaTime * speed;
		myTr.position = bCurve.GetCurvePoint(t);
		// With speed 2 the trip takes about half a second; t is set back to 0 so enabling the
		// component again replays the path from the start.
		if (t > 1) {
			myTr.position = bCurve.GetCurvePoint(1);
			t = 0;
			this.enabled = false;
		}
	}

	void Reset() {
		t = 0;
	}
}
