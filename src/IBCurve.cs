using UnityEngine;

/// <summary>
/// A Bezier curve whose first control point can be moved; t runs from 0 to 1.
/// </summary>
public interface IBCurve {
	
	Transform P0 { get; }
	Vector3 GetCurvePoint(float t);
}
