using UnityEngine;
using System;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class ModifyVerticesOnPan : PlayAudioOnceOnPan {

	public float strength;
	public float radius;

	private SimplePanGesture gesture;
	private Mesh mesh;
	private Vector3 touchPos;
	private bool isPanning;


	protected override void Start () {

		base.Start();

		gesture = GetComponent<SimplePanGesture>();
		mesh = GetComponentInChildren<MeshFilter>().mesh;
	}

	protected override void Update(){

		if(isPanning){
			float d = strength * Time.deltaTime;
			DeformMesh(mesh, touchPos, d, radius);
		}
		
	}

    //what to do when the gesture is performed
    protected override void HandlePanned (object sender, System.EventArgs e)
    {
		base.HandlePanned(sender, e);
        
		touchPos = gesture.WorldTransformCenter;
		isPanning = true;
    }
    
    protected override void HandlePanCompleted (object sender, System.EventArgs e)
    {
		base.HandlePanCompleted(sender, e);

		isPanning = false;

    }

	private void DeformMesh(Mesh mesh, Vector3 position, float power, float radius){

		Vector3[] vertices = mesh.vertices;
		Vector3[] normals = mesh.normals;

		float sqrRadius = radius * radius;
		Vector3 displacement = Vector3.zero;

		for(int i=0;i<vertices.Length; i++){
			Vector3 v = vertices[i] - position;
			float sqrMagnitude = v.sqrMagnitude;

			// Ensure point is within vicitnity
			if(sqrMagnitude > sqrRadius) continue;

			float distance = Mathf.Sqrt(sqrMagnitude); // apparently sqrt is taxing
			float understeer = LinearFallOff(distance, radius);

		}

		mesh.vertices = vertices;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
	}

		// Clamps down the values of the probability to its bounds
		float LinearFallOff( float distance, float radius){
			// Probability declines as it gets farther away from radius
			return Mathf.Clamp01 (1.0f - distance/radius);
			// Bounds it at 0 and 1
		}

		float GaussFallOff( float distance, float radius ){
			// Probability is 360 to the negative power of the distance
			return Mathf.Clamp01( Mathf.Pow(360.0f, -Mathf.Pow( distance/ radius, 2.5f) - 0.01f));
		}
}
