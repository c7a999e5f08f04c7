/*
 * Presents a localized label as hanging text that can be knocked loose into physics. Its settings
 * come from the parent LocalizedLabel. When that label is attached to a transform, the text
 * follows the transform at a fixed offset, and the line's end follows a pin offset that turns and
 * scales with it. SetDynamic switches between a kinematic trigger and a simulated body and toggles
 * the HangableArea. FixedUpdate watches whether that area overlaps this label to swap its physics
 * layer, straighten it, replay line anims and settle it back to static. Fade and line anims drive
 * visibility, and the object deactivates itself once all of them are closed.
 */
using System;
using GlobalsExtensions;
using UnityEngine;

[RequireComponent(typeof(SCR_KeepUpright))]
[RequireComponent(typeof(SCR_Hangable))]
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(SCR_InGameObject))]
public class SCR_TextGraphic : MonoBehaviour, IAction, IActionTrigger
{
	public SCR_HangableArea HangableArea;
	public GameObject LineEndGraphic;
	public SysFontText[]	TextGraphics;
	public Anim[]			FadeAnims;
	public Anim[]			LineAnims;
	public SimpleLineRenderer Line;

	/// <summary>
	/// The label's offset from its AttachTo target, captured at Start; HangPosition adds it to the
	/// target's current position.
	/// </summary>
	private Vector3 AttachToOffset;
	/// <summary>
	/// The line end's offset from the AttachTo target at Start, later rotated and scaled with the
	/// target in UpdateTransforms.
	/// </summary>
	private Vector3 AttachToPinOffset;
	/// <summary>
	/// The target's scale and inverse rotation at Start are the baseline for later scale ratios and
	/// rotation changes.
	/// </summary>
	private Vector3 AttachToBaseScale;
	private Quaternion AttachToBaseRotationInv;

	/// <summary>
	/// The world position the label should hang at, or zero when it isn't attached.
	/// </summary>
	private Vector3 HangPosition
	{
		get
		{
			Vector3 pos = Vector3.zero;
			if(Data.AttachTo != null)
			{
				pos = Data.AttachTo.position + AttachToOffset;
			}
			return pos;
		}
	}

	/// <summary>
	/// AngularDrag goes to the HangableArea; the two stiffness values go to SCR_KeepUpright, with
	/// the firmer one used while the area overlaps this label.
	/// </summary>
	private const float AngularDrag = 15f;
	private const float DetachedStiffness = 0.1f;
	private const float AttachedStiffness = 1f;

	/// <summary>
	/// Resets the label to the hang position with no rotation and refreshes the line and area
	/// positions. When attached, it then moves the label onto the HangableArea, which
	/// UpdateTransforms has just placed at the hang position.
	/// </summary>
	void ZeroOutTransform()
	{
		transform.localPosition = HangPosition;
		transform.localRotation = Quaternion.identity;
		UpdateTransforms();
		if(Data.AttachTo != null)
		{
			transform.position = HangableArea.transform.position;
		}
	}

	void SetupShadow()
	{
		// Needs at least two text graphics. Without a shadow, the second is destroyed and dropped
		// from the array, so later loops touch only the main text.
		if( ! Data.GetIsDisplayShadow())
		{
			Destroy(TextGraphics[1].gameObject);
			TextGraphics = new SysFontText[]{ TextGraphics[0] };
		}
	}

	// Use this for initialization
	public void Start () 
	{
		// The shadow is set up first so that every later text loop sees the final array.
		SetupShadow();
		if(IsAttached)
		{
			// An attached label gives the HangableArea fixed frequency and drag values and records
			// its offsets from the target before anything moves.
			HangableArea.Frequency = 6f;
			HangableArea.LinearDrag = 20f;
			HangableArea.AngularDrag = AngularDrag;
			AttachToOffset = Data.transform.position - Data.AttachTo.transform.position;
			AttachToBaseScale = Data.AttachTo.transform.localScale;
			AttachToBaseRotationInv = Quaternion.Inverse(Data.AttachTo.transform.rotation);
			if(LineEnd != null)
			{
				AttachToPinOffset = LineEnd.transform.position - Data.AttachTo.transform.position;
			}
		}
		// The area becomes a sibling, so it no longer inherits this label's transform.
		HangableArea.transform.parent = transform.parent;
		string newName = name + " " + Data.Text;
		gameObject.name = newName;
		// The area's name filter is set to this label's new name, which includes the label text.
		HangableArea.NameContainsFilter = newName;
		// The anims are pre-warmed before SetVisible first plays them.
		FadeAnims.ForEach (a => {a.PreWarm();});
		LineAnims.ForEach (a => {a.PreWarm();});
		// Only labels shown all the time start visible; the others are deactivated at once because
		// this call doesn't animate.
		var makeVisible = (Data.Display == LocalizedLabel.DisplayType.AllTime ? true : false);

		SetVisible (makeVisible, false);

		// A label whose data has no line end drops its line anims after that first SetVisible has
		// played them.
		if( ! HasLine)
		{
			LineAnims = new Anim[]{};
		}
	}

	/// <summary>
	/// Showing activates the object, makes an attached label static without animation and resets
	/// its transform. Hiding with animation leaves the object active so the fade-outs can play, and
	/// UpdateIsDisabled deactivates it once all anims are closed.
	/// </summary>
	public void SetVisible(bool visible, bool animate = true)
	{
		if(visible)
		{
			gameObject.SetActive (true);
			if(IsAttached)
			{
				SetDynamic(false, false);
			}
			ZeroOutTransform ();
		}
		else if( ! animate || ! gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}

		FadeAnims.Select(a=>a.gameObject.activeInHierarchy).ForEach(a=>a.Play(visible));
		LineAnims.Select(a=>a.gameObject.activeInHierarchy).ForEach(a=>a.Play(visible));
	}

	/// <summary>
	/// Keeps the end graphic on the line's end. For an attached label, it moves the line end by the
	/// pin offset, turned by the target's rotation since Start and scaled by its x scale ratio;
	/// e.g. a target scaled from 1 to 2 doubles the offset.
	/// </summary>
	void UpdateTransforms()
	{	
		if (Line.End != null) 
		{
			LineEndGraphic.transform.position = Line.End.transform.position;
		}

		if(Data.AttachTo != null)
		{
			if(LineEnd != null)
			{
				float scale = Data.AttachTo.transform.localScale.x / AttachToBaseScale.x;
				Vector3 offsetPosition = Data.AttachTo.transform.rotation * AttachToBaseRotationInv * AttachToPinOffset * scale;
				LineEnd.transform.position = Data.AttachTo.position + offsetPosition;
			}

			// A dynamic label is left to physics; only the area keeps following the target.
			if( ! IsDynamic && Data.transform.position != HangPosition)
			{
				Data.transform.position = HangPosition;
			}
			HangableArea.transform.position = HangPosition;
		}

	}

	public void Update () 
	{
		UpdateTransforms();
	}

	void UpdateIsDisabled()
	{
		// The line is drawn only when both ends are set, and the end graphic also needs the label
		// data to have a line end.
		var drawLine = Line.Start != null && Line.End != null;

		Line.SetVisible(drawLine);
		LineEndGraphic.SetActive(HasLine ? drawLine : false);

		// Once no fade or line anim is in any state but Closed, the object deactivates itself,
		// which finishes an animated hide; with both arrays empty this happens at once.
		bool noVisibleFadeAnims = FadeAnims.FirstOrDefault(a=>a.State != AnimationState.Closed) == null;
		bool noVisibleLineAnims = LineAnims.FirstOrDefault(a=>a.State != AnimationState.Closed) == null;

		if(noVisibleFadeAnims && noVisibleLineAnims)
		{
			gameObject.SetActive(false);
		}
	}

	private void UpdateColliders()
	{
		// The collider is resized only when the label size changed, and the label is then clamped
		// again because its bounds changed.
		if(Data.LabelSize != GetComponent<BoxCollider2D>().size)
		{
			GetComponent<BoxCollider2D>().size = Data.LabelSize;
			ClampToCameraTargetMain();
		}
	}

	/// <summary>
	/// Starts true, so a first step without overlap removes this label's physics data, while a
	/// first step with overlap adds none.
	/// </summary>
	bool prevOverlap = true;
	public void FixedUpdate () 
	{
		UpdateIsDisabled();
		UpdateColliders();

		// Overlap means the HangableArea reports this label's SCR_InGameObject as what it
		// overlaps.
		bool overlap = (HangableArea.Overlap == GetComponent<SCR_InGameObject>());

		if(prevOverlap != overlap)
		{
			if(overlap == true)
			{
				// Entering the area registers physics data with the OnlyCollideWithBorder layer
				// for this label; leaving removes that entry.
				GetComponent<SCR_InGameObject>().AddPhysicsData(this, null, null, LayerMask.NameToLayer("OnlyCollideWithBorder"), null);
			}
			else
			{
				GetComponent<SCR_InGameObject>().RemovePhysicsData(this);
			}
		}

		// A sleeping dynamic label that has come to rest inside its area and isn't attached is
		// made static again, with its line anim.
		if(GetComponent<Rigidbody2D>().IsSleeping())
		{
			if(IsDynamic)
			{
				if(overlap && ! IsAttached)
				{
					SetDynamic(false, true);
				}
			}
		}
		else
		{
			// While moving, the upright spring is stiff inside the area and loose outside it.
			GetComponent<SCR_KeepUpright>().Stiffness = overlap ? AttachedStiffness : DetachedStiffness;
			if(IsDynamic)
			{
				// Each line anim is cast to InterruptibleToggleAnim and used unchecked. When one
				// is idle with its direction matching its target, all line anims replay toward
				// open inside the area and toward closed outside it.
				foreach (var anim in LineAnims)
				{
					var toggleAnim = anim as InterruptibleToggleAnim;
					if (! anim.State.IsAnimating() && toggleAnim.IsTargetOpen == toggleAnim.State.GetDirection() && gameObject.activeInHierarchy)
					{
						LineAnims.ForEach(a=>a.Play(overlap));
					}

				}

				if(overlap)
				{
					// Inside the area the text is eased back upright by 6.5% of the remaining
					// rotation per physics step, until its z euler angle is 0.05 or less.
					if(Mathf.Abs (transform.rotation.eulerAngles.z) > 0.05f)
					{
						transform.localRotation = Quaternion.Lerp(transform.localRotation, Quaternion.identity, 0.065f);
					}
				}
			}
		}
		prevOverlap = overlap;
	}

	public void OnEvent()
	{
		// Being triggered knocks the label loose into physics.
		SetDynamic(true, true);
	}

	public bool IsAttached
	{
		get { return Data.AttachTo != null; }
	}

	/// <summary>
	/// Dynamic means a simulated, rotating, interpolated solid body; static means a kinematic,
	/// fixed-angle trigger. Going dynamic wakes the body and drops this label's physics data. Going
	/// static can replay the line anims toward open and clamps the label into the camera area. The
	/// HangableArea is active only while the label is dynamic.
	/// </summary>
	public void SetDynamic(bool isDynamic, bool playAnim = true)
	{
		GetComponent<Rigidbody2D>().isKinematic = !isDynamic;
		GetComponent<Rigidbody2D>().fixedAngle = !isDynamic;
		GetComponent<Rigidbody2D>().interpolation = (isDynamic ? RigidbodyInterpolation2D.Interpolate : RigidbodyInterpolation2D.None);
		GetComponent<Collider2D>().isTrigger = !isDynamic;
		GetComponent<SCR_InGameObject>().Initialize();

		if(isDynamic)
		{
			GetComponent<SCR_InGameObject>().ForceWakeUp();
			GetComponent<SCR_InGameObject>().RemovePhysicsData(this);
		}
		else
		{
			if(playAnim)
			{
				LineAnims.ForEach(a=>a.Play(true));
			}

			ClampToCameraTargetMain();

		}

		HangableArea.gameObject.SetActive(isDynamic);
	}

	/// <summary>
	/// Pushes the label inside the collider bounds of the main camera target, axis by axis, using
	/// bounds read once before any correction; e.g. a label 2 wide whose max x is 11, against a
	/// camera max x of 10, is centred at 9.
	/// </summary>
	void ClampToCameraTargetMain()
	{
		var camTarget = FindObjectOfType<SetupData>().CameraTargetMain;
		Bounds objBounds = GetComponent<Collider2D>().bounds;
		Bounds camBounds = camTarget.GetComponent<Collider2D>().bounds;
		if(objBounds.max.x > camBounds.max.x)
		{
			transform.SetPositionX(camBounds.max.x - objBounds.size.x / 2f);
		}
		if(objBounds.min.x < camBounds.min.x)
		{
			transform.SetPositionX(camBounds.min.x + objBounds.size.x / 2f);
		}
		if(objBounds.max.y > camBounds.max.y)
		{
			transform.SetPositionY(camBounds.max.y - objBounds.size.y / 2f);
		}
		if(objBounds.min.y < camBounds.min.y)
		{
			transform.SetPositionY(camBounds.min.y + objBounds.size.y / 2f);
		}
	}

	public Transform LineStart { get{ return Line.Start; } set{ Line.Start = value; } }
	public Transform LineEnd { get{ return Line.End; } set{ Line.End = value; } }
	/// <summary>
	/// Every text graphic gets three times the given size.
	/// </summary>
	public int FontSize { set { TextGraphics.ForEach(a=>a.FontSize = value * 3); } }

	/// <summary>
	/// Only the main text takes the given colour; shadows keep theirs. Alpha defaults to the main
	/// text's current alpha, and shadows get zero alpha when hidden.
	/// </summary>
	public void SetFontColor(float r, float g, float b, float? a = null, bool displayShadow = true)
	{
		for (int i = 0; i < TextGraphics.Length; i++) 
		{
			var text = TextGraphics[i];
			var alpha = a.HasValue ? a.Value : TextGraphics[0].FontColor.a;
			if( ! displayShadow && i > 0)
			{
				alpha = 0f;
			}

			if(i == 0)
			{
				text.FontColor = new Color(r, g, b, alpha);
			}
			else
			{
				text.FontColor = new Color(text.FontColor.r, text.FontColor.g, text.FontColor.b, alpha);
			}
		}

	}
	/// <summary>
	/// Setting the same text again does nothing. A new text is copied to every graphic, and a loose
	/// label is made static and reset to its hang position.
	/// </summary>
	public string Text 
	{
		set 
		{
			if(TextGraphics[0].Text == value)
			{
				return;
			}
			TextGraphics.ForEach(a=>a.Text = value);
			if(IsDynamic)
			{
				SetDynamic(false);
				ZeroOutTransform();
			}
		}
	}

	/// <summary>
	/// The main text's world width: its mesh width times its own x scale and its parent's x scale.
	/// </summary>
	public float TextWidth 
	{
		get 
		{ 
			var textMeshFilter = TextGraphics[0].GetComponent<MeshFilter>();
			return 	textMeshFilter.mesh.bounds.size.x * 
					TextGraphics[0].transform.localScale.x * 
					TextGraphics[0].transform.parent.localScale.x; 
		}
	}

	public bool IsDynamic 
	{
		// Matches SetDynamic, which makes the rigidbody non-kinematic only when the label is
		// dynamic.
		get { return ! GetComponent<Rigidbody2D>().isKinematic; }
	}

	protected bool HasLine
	{
		get { return Data.LineEnd != null; }
	}

	/// <summary>
	/// The label settings are looked up through GetParent on every access.
	/// </summary>
	protected LocalizedLabel Data
	{
		get { return this.GetParent<LocalizedLabel>(); }
	}
}
