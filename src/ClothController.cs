/*
 * Draws a cloth-like mesh for a parent sprite. Initialize copies the sprite's material, texture,
 * sorting and atlas rectangle onto the MeshRenderer, and each frame nine control positions, each a
 * transform or the midpoint of two, are turned into local space and fed with fixed UVs to
 * BezierMesh. Rebuilding stops once the parent's body has been still for a second, and Parent must
 * be set before FixedUpdate reads it.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer))]
public class ClothController : MonoBehaviour 
{
	public SCR_Cloth Parent;
	public Transform Reparent;

	public List<ClothControllerPoint> Points;
	public ClothControllerData[] Data = new ClothControllerData[9];

	private BezierMesh mesh;
	private List<Vector2> dataUV;

	private const float NotMoveStopUpdateDelay = 1f;
	private float lastMoving;

	public void Awake()
	{
		mesh = new BezierMesh();
		// Rows here run in the opposite order to BezierMeshController: the first entry is (0,1)
		// and the last is (1,0), so Data entries go left to right starting at the v = 1 row.
		var center = new Vector2(0f, 1f);
		var dimens = new Vector2(1f, -1f);
		this.dataUV = new List<Vector2>(9);
		this.dataUV.Add(center + new Vector2(dimens.x * 0f, dimens.y * 0f)); // uv bottomLeft
		this.dataUV.Add(center + new Vector2(dimens.x * 0.5f, dimens.y * 0f)); // uv bottom
		this.dataUV.Add(center + new Vector2(dimens.x * 1f, dimens.y * 0f)); // uv bottomRight
		this.dataUV.Add(center + new Vector2(dimens.x * 0f, dimens.y * 0.5f)); // uv middleLeft
		this.dataUV.Add(center + new Vector2(dimens.x * 0.5f, dimens.y * 0.5f)); // uv middle
		this.dataUV.Add(center + new Vector2(dimens.x * 1f, dimens.y * 0.5f)); // uv middleRight
		this.dataUV.Add(center + new Vector2(dimens.x * 0f, dimens.y * 1f)); // uv topLeft
		this.dataUV.Add(center + new Vector2(dimens.x * 0.5f, dimens.y * 1f)); // uv top
		this.dataUV.Add(center + new Vector2(dimens.x * 1f, dimens.y * 1f)); // uv topRight
	}

	public void SetToBox(Transform target, Vector2 center, Vector2 size)
	{
		Points.ForEach(a => a.SetToBox(target, center, size));
	}
	
	public void Start()
	{
		// Detaches Reparent from the hierarchy, so it no longer goes away with this object;
		// OnDestroy removes it instead.
		Reparent.parent = null;
		GenerateMesh();
	}

	public void OnDestroy()
	{
		if(Reparent != null)
		{
			Destroy(Reparent.gameObject);
		}
	}

	public void Initialize( SCR_Cloth parent )
	{
		this.Parent = parent;

		this.Points.ForEach(a => a.Parent = parent);
		GetComponent<MeshRenderer>().materials = Parent.GetComponent<SpriteRenderer>().materials;
		GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Parent.GetComponent<SpriteRenderer>().sprite.texture);
		GetComponent<MeshRenderer>().sortingLayerName = Parent.GetComponent<SpriteRenderer>().sortingLayerName;
		GetComponent<MeshRenderer>().sortingOrder = Parent.GetComponent<SpriteRenderer>().sortingOrder;

		// Cloth things.
		Sprite spr = Parent.GetComponent<SpriteRenderer>().sprite;
		// Scale and offset give the sprite's rectangle as fractions of its atlas; e.g. a 64x32
		// rect at (128,0) in a 256x256 texture gives scale (0.25,0.125) and offset (0.5,0), so the
		// mesh's 0..1 UVs sample only that sprite.
		Vector2 texScale = new Vector2(spr.textureRect.width / (float)spr.texture.width, spr.textureRect.height / (float)spr.texture.height);
		Vector2 texOffset = new Vector2(spr.textureRect.x / (float)spr.texture.width, spr.textureRect.y / (float)spr.texture.height);

		// Cloth things.
		GetComponent<MeshRenderer>().material.SetTextureOffset("_MainTex", texOffset);
		GetComponent<MeshRenderer>().material.SetTextureScale("_MainTex", texScale);
	}

	public void FixedUpdate()
	{
		if(IsMoving())
		{
			lastMoving = Time.fixedTime;
		}
	}

	private bool IsMoving()
	{
		// Squared speed above 0.001 means a speed over about 0.032 units per second.
		return Parent.GetComponent<Rigidbody2D>().velocity.sqrMagnitude > 0.001f || Parent.GetComponent<Rigidbody2D>().angularVelocity > 0.001f;
	}

	public void Update()
	{
		GenerateMesh();
	}

	public void GenerateMesh()
	{
		// Keeps rebuilding for NotMoveStopUpdateDelay seconds after the last moving physics step;
		// e.g. last moving at 4.2 s means rebuilding stops after 5.2 s until the body moves again.
		if(Time.fixedTime - lastMoving < NotMoveStopUpdateDelay || IsMoving())
		{
			List<Vector3> data = new List<Vector3>(9);
			var worldToLocal = transform.worldToLocalMatrix;
			foreach(var point in Data)
			{
				Vector3 position = Vector3.zero;
				if(point.A == null)
				{
					position = transform.position; // some default position
				} else
				{
					position = point.A.position;
				}

				// With B set, the control point is the midpoint of A and B; e.g. A at (0,0) and B
				// at (2,4) give (1,2).
				if(point.B != null)
				{
					position += point.B.position;
					position /= 2f;
				}

				// The mesh is drawn in this object's local space, so world positions are converted
				// here.
				data.Add(worldToLocal.MultiplyPoint(position));
			}

			this.mesh.Generate(1, data, this.dataUV);
			var meshFilter = GetComponent<MeshFilter>();
			meshFilter.mesh = this.mesh.mesh;
		}
	}
}

[System.Serializable]
public class ClothControllerData
{
	public Transform A;
	public Transform B;
}
