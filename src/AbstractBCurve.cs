/*
 * Draws a curve preview as gizmo lines between points sampled at evenly spaced t from 0 to 1,
 * while subclasses supply the point formula and the first control transform.
 */
using UnityEngine;

public abstract class AbstractBCurve : MonoBehaviour, IBCurve {
	
	private int previewSegments = 20;
	
	protected void DrawBezier() {
		float t0 = 0;
		float t1 = 0;
		for (int i = 0; i < previewSegments; i++) {
			// With 20 segments each step adds 0.05 to t, so the last segment ends at t = 1.
			t1 = t0 + 1f / previewSegments;
			DrawBezierSegment(t0, t1);
			t0 = t1;
		}
	}
	
	private void DrawBezierSegment(float t0, float t1) {
		Gizmos.DrawLine(GetCurvePoint(t0), GetCurvePoint(t1));
	}
	
	public abstract Transform P0 { get; }
	public abstract Vector3 GetCurvePoint(float t);
}
