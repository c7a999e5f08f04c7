/*
 * Mirrors the mesh's texture coordinates left to right once at start, so any texture on it appears
 * flipped.
 */
using UnityEngine;

public class SphereMirror : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector2[] meshUVs =  this.transform.GetComponent<MeshFilter>().mesh.uv;

		for(int i=0;i< meshUVs.Length;i++)
		{
			meshUVs[i] = new Vector2(1-meshUVs[i].x,meshUVs[i].y);	
		}

		// The flipped array must be assigned back, because uv hands out a copy.
		this.transform.GetComponent<MeshFilter>().mesh.uv = meshUVs;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
