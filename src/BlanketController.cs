/*
 * Turns a 3x3 grid of physics-driven control points into a deformable textured mesh. Initialize
 * places the nine points by calling a caller-supplied function at grid coordinates -1..1, and then
 * lets each point set up its springs. Update copies the point positions into dataPoints every
 * frame. It rebuilds the BezierMesh from those positions and the fixed UVs only while at least one
 * point's Rigidbody2D is awake. Awake must run before Update because it creates the lists that
 * Update writes into by index.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class BlanketController : MonoBehaviour
{
    BezierMesh mesh;
    List<Vector2> dataUV;
    List<Vector3> dataPoints;

    /// <summary>
    /// Must hold nine points in row-major order from the top-left, so that Points[i] pairs with
    /// dataUV[i] and dataPoints[i].
    /// </summary>
    public BlanketControllerPoint[] Points = new BlanketControllerPoint[9];

    /// <summary>
    /// Maps grid coordinates x and y, each in -1..1 with y = 1 as the top row, to a world position.
    /// </summary>
    public delegate Vector3 ProcessPoint(int x, int y);

    public void Awake()
    {
        mesh = new BezierMesh();
        // The offset and the negative V scale make row 0 (grid y = 1) get v = 1 and the bottom row
        // get v = 0; for example, index 6 gives (0, 1 + -1 * 1) = (0, 0).
        Vector2 offset = new Vector2(0.0f, 1.0f);
        Vector2 scale = new Vector2(1.0f, -1.0f);

        dataUV = new List<Vector2>(9);
        dataUV.Add(offset + new Vector2(scale.x * 0.0f, scale.y * 0.0f));
        dataUV.Add(offset + new Vector2(scale.x * 0.5f, scale.y * 0.0f));
        dataUV.Add(offset + new Vector2(scale.x, scale.y * 0.0f));
        dataUV.Add(offset + new Vector2(scale.x * 0.0f, scale.y * 0.5f));
        dataUV.Add(offset + new Vector2(scale.x * 0.5f, scale.y * 0.5f));
        dataUV.Add(offset + new Vector2(scale.x, scale.y * 0.5f));
        dataUV.Add(offset + new Vector2(scale.x * 0.0f, scale.y * 1.0f));
        dataUV.Add(offset + new Vector2(scale.x * 0.5f, scale.y * 1.0f));
        dataUV.Add(offset + new Vector2(scale.x * 1.0f, scale.y * 1.0f));

        // Nine placeholders, so that Update can assign by index without adding.
        dataPoints = new List<Vector3>(9);
        dataPoints.Add(Vector3.zero);
        dataPoints.Add(Vector3.zero);
        dataPoints.Add(Vector3.zero);
        dataPoints.Add(Vector3.zero);
        dataPoints.Add(Vector3.zero);
        dataPoints.Add(Vector3.zero);
        dataPoints.Add(Vector3.zero);
        dataPoints.Add(Vector3.zero);
        dataPoints.Add(Vector3.zero);
    }

    public void Start()
    {
        transform.position = Vector2.zero;
        transform.rotation = Quaternion.identity;
    }

    public void Initialize(Texture texture, ProcessPoint point, string sortingLayer, int orderInLayer)
    {
        // Initialize components
        GetComponent<MeshRenderer>().material.mainTexture = texture;
        // With an empty layer name, the renderer keeps its current sorting layer and order, and
        // orderInLayer is ignored.
        if (sortingLayer != string.Empty)
        {
            GetComponent<MeshRenderer>().sortingLayerName = sortingLayer;
            GetComponent<MeshRenderer>().sortingOrder = orderInLayer;
        }

        // Initialize points
        Points[0].transform.position = point(-1, 1);
        Points[1].transform.position = point(0, 1);
        Points[2].transform.position = point(1, 1);
        Points[3].transform.position = point(-1, 0);
        Points[4].transform.position = point(0, 0);
        Points[5].transform.position = point(1, 0);
        Points[6].transform.position = point(-1, -1);
        Points[7].transform.position = point(0, -1);
        Points[8].transform.position = point(1, -1);
        // This runs after every position is set, because each point measures its spring distances
        // from the current positions of the bodies it is connected to.
        foreach (BlanketControllerPoint p in Points)
        {
            p.Initialize();
        }
    }

    private void Update()
    {
        bool control = false;
        for (int i = 0; i < 9; i++)
        {
            dataPoints[i] = Points[i].transform.position;
            // One awake body is enough to mark the grid as moving; once control is true, the
            // short-circuit skips the remaining GetComponent calls.
            if (!control && !Points[i].GetComponent<Rigidbody2D>().IsSleeping())
            {
                control = true;
            }
        }
		
		// Will only generate grid if things are moving
        if (control)
        {
            mesh.Generate(5, dataPoints, dataUV);
            GetComponent<MeshFilter>().mesh = mesh.mesh;
        }
    }
}
