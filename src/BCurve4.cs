/*
 * Quartic Bezier curve over five control transforms, evaluated from their current world positions
 * on every call, and drawn in the editor as a magenta curve with a black control polygon and its
 * control points.
 */
using UnityEngine;

public class BCurve4 : AbstractBCurve {
	public Transform p0;
	public Transform p1;
	public Transform p2;
	public Transform p3;
	public Transform p4;

    public override Transform P0 { get { return p0; } }

    /// <summary>
    /// Bernstein form with weights 1, 4, 6, 4, 1: t = 0 gives p0, t = 1 gives p4, and t = 0.5
    /// weights the points 1/16, 4/16, 6/16, 4/16, 1/16. t is not clamped.
    /// </summary>
    public override Vector3 GetCurvePoint(float t) {
        return (1 - t) * (1 - t) * (1 - t) * (1 - t) * p0.position
             + 4 * t * (1 - t) * (1 - t) * (1 - t) * p1.position
             + 6 * t * t * (1 - t) * (1 - t) * p2.position
             + 4 * t * t * t * (1 - t) * p3.position
             + t * t * t * t * p4.position;
    }
    
    private void OnDrawGizmos() {
        Gizmos.color = Color.magenta;
        DrawBezier();
        Gizmos.color = Color.black;
        Gizmos.DrawLine(p0.position, p1.position);
        Gizmos.DrawLine(p1.position, p2.position);
        Gizmos.DrawLine(p2.position, p3.position);
        Gizmos.DrawLine(p3.position, p4.position);
        DrawCPs();
    }
    
    /// <summary>
    /// Endpoints, which the curve passes through, are green; the three inner points, which only
    /// pull the curve, are yellow.
    /// </summary>
    private void DrawCPs() {
        Gizmos.color = Color.green;
        DrawCP(p0.position);
        DrawCP(p4.position);
        Gizmos.color = Color.yellow;
        DrawCP(p1.position);
        DrawCP(p2.position);
        DrawCP(p3.position);
    }
    
    private void DrawCP(Vector3 position) {
        Gizmos.DrawWireSphere(position, 0.01f);
    }
}
