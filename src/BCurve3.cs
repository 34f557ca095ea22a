/*
 * Evaluates a cubic Bezier curve from four scene transforms and, in the gizmo pass, draws the
 * sampled curve, the two control arms and small spheres on all four points.
 */
using UnityEngine;

public class BCurve3 : AbstractBCurve {
	
	public Transform p0;
	public Transform p1;
	public Transform p2;
	public Transform p3;
	
	public override Transform P0 {
		get {
			return p0;	
		}
	}
	
	public override Vector3 GetCurvePoint(float t) {
	    // At t = 0 only p0 counts and at t = 1 only p3 counts; at t = 0.5 the weights are 0.125,
	    // 0.375, 0.375 and 0.125.
	    return (1-t) * (1-t) * (1-t) * p0.position +
                    3 * t * (1-t) * (1-t) * p1.position +
                    3 * t * t * (1-t) * p2.position +
                    t * t * t * p3.position;
	}
	
	private void OnDrawGizmos() {
		Gizmos.color = Color.magenta;
		DrawBezier();
		
		Gizmos.color = Color.black;
		// Each arm joins an end point to its neighbouring control point.
		Gizmos.DrawLine(p0.position, p1.position);
		Gizmos.DrawLine(p3.position, p2.position);
		
		DrawCPs();
	}
	
	private void DrawCPs() {
		Gizmos.color = Color.green;
		DrawCP(p0.position);
		DrawCP(p3.position);
		
		Gizmos.color = Color.yellow;
		DrawCP(p1.position);
		DrawCP(p2.position);
	}
	
	private void DrawCP(Vector3 position) {
		Gizmos.DrawWireSphere(position, 0.01f);
	}
}
