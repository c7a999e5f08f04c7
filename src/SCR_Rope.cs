using System.Collections.Generic;
using UnityEngine;

// [Attach: Empty GameObject]
// This script renders and animates a rope with a series of point masses in an MSD system.
// It is built on physics and MSD, but LineRenderer links it all together.
//
// All the points automatically become in-game objects, meaning you can grab the ropes and move them around.
public class SCR_Rope : MonoBehaviour
{
    private const int LineRendererTessellation = 3;

    private const float JointFrequency = 3.0f;
    private const float JointDampingRatio = 0.8f;
    private const float PointRadius = 0.3f;
    private const float PointMass = 0.2f;
    private const int MinNumberPoints = 4;
    private const int MaxNumberPoints = 12;

    private const string RopeMaterial = "Material_Rope";

    public Rigidbody2D StartAttach;
    public Rigidbody2D EndAttach;
    /// <summary>
    /// Gets or sets the width of this rope.
    /// </summary>
    public float Width = 1.0f;

    public string SortingLayerName = "Interior";
    public int SortingLayerID;

    /// <summary>
    /// Gets the collection of internal rope physics points. It is HideinInspector, since we don't want to add in the random points manually.
    /// </summary>
    [HideInInspector]
    public List<Transform> Points;

    private LineRenderer lineRenderer;
    private float initalLength;

    private Vector3 StartPoint { get { return this.StartAttach != null ? this.StartAttach.transform.position : this.transform.position; } }
    private Vector3 EndPoint { get { return this.EndAttach != null ? this.EndAttach.transform.position : this.transform.position + new Vector3(6, 0, 0); } }
    private float Length
    {
        get
        {
            float sum = 0;
            Vector3? last = null;
            foreach (var item in this.Points)
            {
                if (last.HasValue)
                {
                    sum += (last.Value - item.position).magnitude;
                }

                last = item.position;
            }

            return sum;
        }
    }

    private Vector3[] bezierCaculate;

	// Use this for initialization
	public void Awake ()
	{
        this.Points = new List<Transform>();

        if (this.StartAttach != null)
        {
            this.Points.Add(this.StartAttach.transform);
        }

        for (int i = 0; i < MinNumberPoints; ++i)
        {
            GameObject point = new GameObject();
            point.name = "Rope Point " + i + "(Generated)";
            CircleCollider2D collider = point.AddComponent<CircleCollider2D>();
            collider.radius = PointRadius;
            Rigidbody2D rigidbody = point.AddComponent<Rigidbody2D>();
            rigidbody.mass = PointMass;
            SCR_InGameObject inGameObject = point.AddComponent<SCR_InGameObject>();
            this.Points.Add(point.transform);
        }

        if (this.EndAttach != null)
        {
            this.Points.Add(this.EndAttach.transform);
        }

        Transform previous = null;
        for (int i = 0; i < this.Points.Count; ++i)
        {
            Transform next = this.Points[i];
            next.position = Vector3.Lerp(this.StartPoint, this.EndPoint, (float)i / this.Points.Count);

            if (previous != null)
            {
                SpringJoint2D joint = previous.gameObject.AddComponent<SpringJoint2D>();
                joint.connectedBody = next.GetComponent<Rigidbody2D>();
                joint.distance = (previous.position - next.transform.position).magnitude;
                joint.frequency = JointFrequency;
                joint.dampingRatio = JointDampingRatio;
            }

            previous = next;
        }

        this.lineRenderer = this.gameObject.AddComponent<LineRenderer>();
        this.lineRenderer.castShadows = false;
        this.lineRenderer.receiveShadows = false;
        this.lineRenderer.SetVertexCount(this.Points.Count * LineRendererTessellation);
        this.lineRenderer.sortingLayerName = this.SortingLayerName;
        if (this.SortingLayerID != 0)
        {
            this.lineRenderer.sortingLayerID = this.SortingLayerID;
        }
        this.lineRenderer.material = Resources.Load(RopeMaterial) as Material;
	}

    public void Start()
    {
        this.initalLength = this.Length;
    }
    
	// Update is called once per frame
	public void Update ()
    {
        // Our length is the initialLength divided by our length * width. To make
        // it so ropes don't get super skinny, we take the max of the length and the width (thus width is now a max).
        float length = initalLength / this.Length * this.Width;
        length = Mathf.Min(length, this.Width);

        lineRenderer.SetWidth(length, length);

        if (this.bezierCaculate == null || this.bezierCaculate.Length != this.Points.Count)
        {
            this.bezierCaculate = new Vector3[this.Points.Count];
        }

        for (int i = 0; i < this.Points.Count * LineRendererTessellation; ++i)
        {
            float alpha = (float)i / (this.Points.Count * LineRendererTessellation);

            for (int j = 0; j < this.Points.Count; ++j)
            {
                this.bezierCaculate[j] = this.Points[j].transform.position;
            }

            for (int j = 0; j < this.Points.Count; ++j)
            {
                for (int k = 0; k < this.bezierCaculate.Length - j - 1; ++k)
                {
                    this.bezierCaculate[k] = Vector3.Lerp(this.bezierCaculate[k], this.bezierCaculate[k + 1], alpha);
                }
            }
            
            lineRenderer.SetPosition(i, this.bezierCaculate[0]);
        }
	}
}
