/*
 * Evaluates quadratic Bezier curves one component at a time. Control builds a control point so
 * that the curve at t = 0.5 lies as far from the from–to line as a given point.
 */
using UnityEngine;

public static class Bezier {

	public static float Curve (float from, float control, float to, float t){
		return from * (1 - t)  * (1 - t) + control * 2f * (1 - t) * t + to * t * t;
	}

	public static Vector3 Curve (Vector3 from, Vector3 control, Vector3 to, float t){
		from.x = Curve(from.x, control.x, to.x, t);
		from.y = Curve(from.y, control.y, to.y, t);
		from.z = Curve(from.z, control.z, to.z, t);
		return from;
	}

	public static Vector3 Control (Vector3 from, Vector3 to, Vector3 curve){
		Vector3 direction = (to - from).normalized;
		float nearest = Vector3.Dot(direction, curve - from);
		Vector3 nearestPoint = from + direction * nearest;
		// The given point's perpendicular offset from the line is doubled, because the quadratic's
		// midpoint carries half the control point's offset.
		return nearestPoint + (curve - nearestPoint) * 2;
	}
}
