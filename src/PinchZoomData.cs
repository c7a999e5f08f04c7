/*
 * Holds one pinch-zoom step: whether it zooms in, plus a point in world and screen coordinates.
 */
using UnityEngine;

public class PinchZoomData 
{
	public bool IsZoomIn;
	public Vector2 World;
	public Vector2 Screen;

	public PinchZoomData(bool isZoomIn, Vector2 world, Vector2 screen)
	{
		IsZoomIn = isZoomIn;
		World = world;
		Screen = screen;
	}
}
