/*
 * Narrows its camera's viewport to a horizontal span of world x, measured against the edges of the
 * master camera's orthographic view. It also stores how far the span's centre sits from the view's
 * centre.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RevealScissor : MonoBehaviour
{
	public Camera MasterCamera;
	public Vector2 Offset;

	public void Set(Vector2 scissor)
	{
		float minX = MasterCamera.transform.position.x - MasterCamera.orthographicSize * MasterCamera.aspect;
		float maxX = MasterCamera.transform.position.x + MasterCamera.orthographicSize * MasterCamera.aspect;

		scissor.x = Mathf.Max(scissor.x, minX);
		scissor.y = Mathf.Min(scissor.y, maxX);

		// Example: view edges -7.5 and 7.5 with a span of -7.5 to 1 give a rect starting at 0 with
		// width about 0.567, and an Offset x of -3.25.
		float xLeft = (scissor.x - minX) / (maxX - minX);
		float xRight = (scissor.y - minX) / (maxX - minX);

		GetComponent<Camera>().rect = new Rect (Mathf.Clamp(xLeft, 0f, 0.999f), 0, Mathf.Clamp(xRight - xLeft, 0.001f, 0.999f), 1);
		Offset = new Vector2 ((scissor.x - minX) * 0.5f + (scissor.y - maxX) * 0.5f, 0);
	}
}
