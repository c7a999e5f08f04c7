/*
 * Moves a transform to one of nine screen anchors, offset by a pixel amount, while keeping its
 * distance from the camera along z. Every public overload, for GameObject or Transform, passes
 * through to DoScreenPlacement, filling in Camera.main, a zero offset and no lerp when those are
 * left out. The screen point is turned into a world point with the camera's ScreenToWorldPoint at
 * a depth of target z minus camera z, so a camera facing along +z keeps the object in its own z
 * plane.
 */
using UnityEngine;

/// <summary>
/// Rows run top, centre and bottom; within each row the columns run left, centre and right.
/// </summary>
public enum ScreenPosition
{
	UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight
}

/// <summary>
/// Screen placement extension.
/// </summary>
public static class ScreenPlacementExtension
{
	public static void ScreenPlacement (this GameObject target, ScreenPosition position)
	{
		DoScreenPlacement (target.transform, position, Vector2.zero,Camera.main,false);
	}
	
	public static void ScreenPlacement (this GameObject target, ScreenPosition position, Camera renderingCamera)
	{
		DoScreenPlacement (target.transform, position, Vector2.zero, renderingCamera,false);
	}
	
	public static void ScreenPlacement (this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		DoScreenPlacement (target.transform, position, pixelsFromEdge,Camera.main,false);
	}
	
	public static void ScreenPlacement (this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		DoScreenPlacement (target.transform, position, pixelsFromEdge, renderingCamera, false);
	}
	
	public static void ScreenPlacement (this Transform target, ScreenPosition position)
	{
		DoScreenPlacement (target.transform, position, Vector2.zero,Camera.main,false);
	}
	
	public static void ScreenPlacement (this Transform target, ScreenPosition position, Camera renderingCamera)
	{
		DoScreenPlacement (target.transform, position, Vector2.zero, renderingCamera,false);
	}
	
	public static void ScreenPlacement (this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
	{
		DoScreenPlacement (target.transform, position, pixelsFromEdge,Camera.main,false);
	}
	
	public static void ScreenPlacement (this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, bool lerp)
	{
		DoScreenPlacement (target.transform, position, pixelsFromEdge,Camera.main,lerp);
	}
	
	public static void ScreenPlacement (this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
	{
		DoScreenPlacement (target.transform, position, pixelsFromEdge, renderingCamera, false);
	}
	
	/// <summary>
	/// A position value outside the nine named cases matches no branch, so worldPositionInPlane
	/// stays at zero and the target goes to the world origin.
	/// </summary>
	private static void DoScreenPlacement (this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera,bool lerp)
	{
		Vector3 worldPositionInPlane = Vector3.zero;
		// Example: a camera at z = -10 and a target at z = 0 give a depth of 10 for the
		// conversion; a target level with or behind the camera's z gives a zero or negative depth.
		float distanceFromCameraToTargetPlaneToPlace = -renderingCamera.transform.position.z + target.position.z;
		switch (position) {
		case ScreenPosition.UpperLeft:
			// Offsets point inward from the edges named: x from the left and y down from the top.
			// With a screen height of 1080 and an offset of (20, 30), the screen point is (20,
			// 1050).
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		case ScreenPosition.UpperMiddle:
			// Middle columns add x to half the width, so a positive x moves right of centre rather
			// than inward. Screen.width / 2 is integer division, so an odd width rounds down.
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		case ScreenPosition.UpperRight:
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		case ScreenPosition.Left:
			// Centre rows subtract y from half the height, so a positive y moves the point below
			// the middle.
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		case ScreenPosition.Middle:
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		case ScreenPosition.Right:
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		case ScreenPosition.LowerLeft:
			// Bottom rows add y, measuring upward from the lower edge.
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		case ScreenPosition.LowerMiddle:
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		case ScreenPosition.LowerRight:
			worldPositionInPlane = renderingCamera.ScreenToWorldPoint (new Vector3 (Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, distanceFromCameraToTargetPlaneToPlace));
			break;
		}
		// With lerp, each call closes only 6% of the remaining gap, so the call must repeat every
		// frame. A 100-unit gap becomes 94, then about 88.4, and approaches the anchor without
		// ever reaching it.
		if (lerp) {
			target.transform.position = Vector3.Lerp (target.transform.position, worldPositionInPlane, .06f);
		} else {
			target.transform.position = worldPositionInPlane;	
		}
	}
}
