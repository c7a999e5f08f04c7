/*
 * Each point eases toward a spot on the parent's box collider, given by TargetOffset in half-size
 * units so that (1,1) is a corner, and moves faster the farther away it is; SetToBox snaps it
 * there at once.
 */
using UnityEngine;

public class ClothControllerPoint : MonoBehaviour 
{
	private const float LerpSpeed = 0.066f;
	private const float MagnitudeToEase = 0.4f;
	private const float MinEase = 0.01f;
	private const float MaxEase = 2f;
	private const float AddEaseScalar = 0.12f;
	private const float EasePower = 1.5f;

	public Vector3 TargetOffset;

	public SCR_Cloth Parent;
	private Vector3 velocity = Vector3.zero;

	public void Start()
	{

	}

	public void SetToBox(Transform target, Vector2 center, Vector2 size)
	{
		Vector3 Center = new Vector3(center.x, center.y);
		Vector3 Size = new Vector3(size.x / 2f, size.y / 2f, 1f);
		Vector3 dest = target.TransformPoint(new Vector3( Center.x + TargetOffset.x * Size.x, Center.y + TargetOffset.y * Size.y, TargetOffset.z));
		transform.position = dest;
	}
    
	public void Update()
	{
		Vector3 Center = new Vector3(Parent.Box.offset.x, Parent.Box.offset.y);
		Vector3 Size = new Vector3(Parent.Box.size.x / 2f, Parent.Box.size.y / 2f, 1f);
		Vector3 dest = Parent.transform.TransformPoint(new Vector3( Center.x + TargetOffset.x * Size.x, Center.y + TargetOffset.y * Size.y, TargetOffset.z));

		// Speed grows with distance: e.g. distance 2 gives ease 0.8, then 0.8^1.5 ≈ 0.716, so
		// speed is 0.066 + 0.716*0.12 ≈ 0.152 of the gap per frame; ease is clamped to 0.01..2
		// before the power.
		float magnitude = (dest - transform.position).magnitude;
		float ease = magnitude * MagnitudeToEase;
		ease = Mathf.Clamp(ease, MinEase, MaxEase);
		ease = Mathf.Pow(ease, EasePower);

		float speed = LerpSpeed + ease * AddEaseScalar;
		transform.position = Vector3.Lerp(transform.position, dest, speed);
	}
}
