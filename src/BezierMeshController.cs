/*
 * Drives a 3x3 grid mesh from nine child transforms. Awake builds fixed UVs once, and at Start and
 * then every frame while AutoGenerateMesh is on, the points' local positions are reordered and
 * passed with those UVs to BezierMesh.Generate, whose mesh is assigned to the MeshFilter.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class BezierMeshController : MonoBehaviour 
{
	/// <summary>
	/// Each point should be parented to the this gameobject.
	/// </summary>
	public Transform[] Points;
	public bool AutoGenerateMesh = true;

	private BezierMesh mesh;
	private List<Vector2> dataUV;

	public void Awake()
	{
		mesh = new BezierMesh();
		// v runs downward from 1: center (0,1) plus dimens (1,-1) scaled by fractions; e.g.
		// bottomRight is (0,1)+(1,-1) = (1,0), so the first row has v = 1 and u falls from 1 to 0.
		var center = new Vector2(0f, 1f);
		var dimens = new Vector2(1f, -1f);
		this.dataUV = new List<Vector2>(9);
		this.dataUV.Add(center + new Vector2(dimens.x * 1f, dimens.y * 0f)); // uv topRight
		this.dataUV.Add(center + new Vector2(dimens.x * 0.5f, dimens.y * 0f)); // uv top
		this.dataUV.Add(center + new Vector2(dimens.x * 0f, dimens.y * 0f)); // uv topLeft
		this.dataUV.Add(center + new Vector2(dimens.x * 1f, dimens.y * 0.5f)); // uv middleRight
		this.dataUV.Add(center + new Vector2(dimens.x * 0.5f, dimens.y * 0.5f)); // uv middle
		this.dataUV.Add(center + new Vector2(dimens.x * 0f, dimens.y * 0.5f)); // uv middleLeft
		this.dataUV.Add(center + new Vector2(dimens.x * 1f, dimens.y * 1f)); // uv bottomRight
		this.dataUV.Add(center + new Vector2(dimens.x * 0.5f, dimens.y * 1f)); // uv bottom
		this.dataUV.Add(center + new Vector2(dimens.x * 0f, dimens.y * 1f)); // uv bottomLeft
	}

	public void Start()
	{
		GenerateMesh();
	}

	public void Update()
	{
		if(AutoGenerateMesh)
		{
			GenerateMesh();
		}
	}

	public void GenerateMesh()
	{
		// Points are indexed left to right by rows from the top (0 topLeft, 2 topRight, 6
		// bottomLeft), but each row is emitted right to left to match the UV order; fewer than
		// nine Points throws.
		List<Vector3> dataPoints = new List<Vector3>()
		{
			// this list must be in sequence. top Down -> topRight moving left.
			Points[2].transform.localPosition, // topRight
			Points[1].transform.localPosition, // top
			Points[0].transform.localPosition, // topLeft
			Points[5].transform.localPosition, // middleRight
			Points[4].transform.localPosition, // middle
			Points[3].transform.localPosition,
			Points[8].transform.localPosition,
			Points[7].transform.localPosition,
			Points[6].transform.localPosition
		};

		this.mesh.Generate(8, dataPoints, this.dataUV);
		var meshFilter = GetComponent<MeshFilter>();
		meshFilter.mesh = this.mesh.mesh;
	}
}
