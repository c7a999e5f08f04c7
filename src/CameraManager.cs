/*
 * Moves the main orthographic camera toward the current SCR_CameraTargetArea and keeps the slave
 * cameras aligned with it. ClampBounds widens or heightens the target box to the camera's aspect.
 * It then shifts the box back inside any edge the area forbids showing past. AnimateCamera snaps
 * to that box in Start and eases toward it on each LateUpdate. SetTarget fires exit on the old
 * area and enter on the new one.
 */
using UnityEngine;
using System.Collections.Generic;
using GlobalsExtensions;

[RequireComponent(typeof(Camera))]
public class CameraManager : MonoBehaviour
{
	public SCR_CameraTargetArea Target;
	public List<Camera> SlaveCameras = new List<Camera>();
	public Camera OverlayCamera;
	public SetupData Data;

	private Vector2 minExtent;
	private Vector2 maxExtent;

	/// <summary>
	/// The culling mask is captured in Awake, so the camera's starting mask stays readable through
	/// OriginalMask.
	/// </summary>
	private LayerMask originalMask;
	public LayerMask OriginalMask { get { return originalMask; } }

	private const float extentLerpSpeed = .1f;

	public void SetTarget(SCR_CameraTargetArea target)
	{
		// Either target may be null; the old area exits before the new one enters.
		if (Target != null)
		{
			Target.ActivateExit();
		}

		Target = target;
		if (Target != null)
		{
			Target.ActivateEnter();
		}
	}

	public void Awake()
	{
		originalMask = GetComponent<Camera>().cullingMask;
		Application.targetFrameRate = 60;
	}

	public void Start()
	{
		SetTarget(Data.CameraTargetMain);

		if (Target != null)
		{
			AnimateCamera(true);
		}
	}

	private void LateUpdate()
	{
		if (Target != null)
		{
			AnimateCamera(false);
		}
	}

	private Bounds ClampBounds(SCR_CameraTargetArea target, float aspect)
	{
		Bounds targetBounds = target.Bounds;

		// The box grows on one axis to match the aspect; e.g. a height of 10 at aspect 1.6 becomes
		// 16 wide around the same centre.
		if (targetBounds.Aspect() < aspect)
		{
			float width = targetBounds.size.y * aspect;
			targetBounds = new Bounds(targetBounds.center, new Vector3(width, targetBounds.size.y, targetBounds.size.z));
		}
		else
		{
			float height = targetBounds.size.x / aspect;
			targetBounds = new Bounds(targetBounds.center, new Vector3(targetBounds.size.x, height, targetBounds.size.z));
		}

		//horizontal min clamp, check if value is under min horizontal bound
		if (targetBounds.min.x < target.Bounds.min.x && target.HorizontalViewLimit == CameraClamp.NeverShowPastMinimum)
		{
			// The difference is negative here, so subtracting it moves the box right; e.g. min.x
			// -3 against a bound of 0 shifts the centre by +3.
			float difference = targetBounds.min.x - target.Bounds.min.x;
			targetBounds = new Bounds(targetBounds.center - new Vector3(difference, 0f, 0f), targetBounds.size);
		}

		//vertical min clamp, check if value is under min vertical bound
		if (targetBounds.min.y < target.Bounds.min.y && target.VerticalViewLimit == CameraClamp.NeverShowPastMinimum)
		{
			float difference = targetBounds.min.y - target.Bounds.min.y;
			targetBounds = new Bounds(targetBounds.center - new Vector3(0f, difference, 0f), targetBounds.size);
		}

		//vertical max clamp, check if value is over max vertical bound
		if (targetBounds.max.y > target.Bounds.max.y && target.VerticalViewLimit == CameraClamp.NeverShowPastMaximum)
		{
			float difference = targetBounds.max.y - target.Bounds.max.y;
			targetBounds = new Bounds(targetBounds.center - new Vector3(0f, difference, 0f), targetBounds.size);
		}

		//horizontal max clamp, check if value is over max horizontal bound
		if (targetBounds.max.x > target.Bounds.max.x && target.HorizontalViewLimit == CameraClamp.NeverShowPastMaximum)
		{
			float difference = targetBounds.max.x - target.Bounds.max.x;
			targetBounds = new Bounds(targetBounds.center - new Vector3(difference, 0f, 0f), targetBounds.size);
		}

		return targetBounds;
	}

	private void AnimateCamera(bool animate)
	{
		Bounds targetBounds = ClampBounds(Target, GetComponent<Camera>().aspect);

		// True snaps straight to the target; false closes 10% of the gap each frame, so the speed
		// of approach depends on frame rate.
		float lerpSpeed = animate? 1f : extentLerpSpeed;

		Vector3 midPoint = Vector3.Lerp(transform.position, targetBounds.center, lerpSpeed);
		// Orthographic size is half the view height, so it is doubled here and halved again below.
		float lerpSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize * 2f, targetBounds.size.y, lerpSpeed);

		// The camera keeps its own depth, so only x and y follow the target.
		midPoint.z = transform.position.z;
		transform.position = midPoint;
		
		GetComponent<Camera>().orthographicSize = lerpSize / 2f;
		
		foreach (Camera camera in SlaveCameras)
		{
			if (camera.GetComponent<RevealScissor>() != null)
			{
				// Cameras with a RevealScissor keep its offset from the main camera, and every
				// slave takes the main camera's size.
				camera.transform.position = transform.position + (Vector3)camera.GetComponent<RevealScissor>().Offset;
			}
			else
			{
				camera.transform.position = transform.position;
			}

			camera.orthographicSize = GetComponent<Camera>().orthographicSize;
		}
	}
}
