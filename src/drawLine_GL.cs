/*
 * Records mouse drags as line segments and draws them with GL after the attached camera renders,
 * so this component must sit on a Camera object. While the left button is held, Update clamps each
 * new point to the bound rectangle and joins it to the previous point. It also randomly adds faint
 * segments to nearby earlier points for a sketchy look. Points are stored in the local space of a
 * helper object, and OnPostRender draws them through that object's transform. Pressing C clears
 * both point arrays and resets the helper's rotation.
 */
using UnityEngine;

public class drawLine_GL : MonoBehaviour {

	public Shader shader;
	public float topBound;
	public float leftBound;
	public float rightBound;
	public float bottomBound;
	private Camera cam;

	static Material m;
	
	GameObject g;
	/// <summary>
	/// Vertices in pairs: indices i and i+1 form one segment, which is the layout GL.LINES expects.
	/// </summary>
	Vector3[] lp;
	Vector3[] sp;
	/// <summary>
	/// Previous point of the current stroke; Vector3.zero means no previous point, so the next
	/// point starts a new stroke.
	/// </summary>
	Vector3 s;

	void Start()
	{
		// Make material with supplied shader
		m = new Material(shader);
        g = new GameObject("g");
        lp = new Vector3[0];
        sp = new Vector3[0];
        cam = GetComponent<Camera>();
	}

	void processInput()
	{
		if (Input.GetKeyDown(KeyCode.C))
		{
			g.transform.rotation = Quaternion.identity;
			lp = new Vector3[0];
			sp = new Vector3[0];	
		}
	}
	void Update()
	{
		processInput();

        if (Input.GetMouseButton(0))
        {
            Vector3 e = GetNewPoint();
            print("new point is  " + e);
            e = FilterNewPoint(e);
            if (s != Vector3.zero)
            {
                // Stepping by 2 tests only the first point of each earlier segment; about one in
                // ten within 1 unit gets a faint segment to the new point.
                for (int i = 0; i < lp.Length; i += 2)
                {
                    float dist = Vector3.Distance(lp[i], e);
                    if (dist < 1f && Random.value > 0.9f) sp = AddLine(sp, lp[i], e, false);
                }
                // Appended before s is updated, so points A, B, C on successive frames give
                // segments A-B and B-C.
                lp = AddLine(lp, s, e, false);
            }
            s = e;
        }
        else
        {
            s = Vector3.zero;
        }
	}

    void Update1()
	{
		processInput();

        if (Input.GetMouseButtonDown(0))
        {
            s = GetNewPoint();
        }
        Vector3 e;
        if (Input.GetMouseButton(0))
        {
            e = GetNewPoint();
            lp = AddLine(lp, s, e, true);
        }
        if (Input.GetMouseButtonUp(0))
        {
            e = GetNewPoint();
            lp = AddLine(lp, s, e, false);
        }
	}

	/// <summary>
	/// With tmp set and a non-empty array, the last pair is overwritten instead of grown. Example:
	/// length 4 with tmp true writes indices 2 and 3; with tmp false it resizes to 6 and writes 4
	/// and 5.
	/// </summary>
	private Vector3[] AddLine(Vector3[] l, Vector3 s, Vector3 e, bool tmp)
	{
		int l2 = l.Length;
		if (tmp && l2 != 0)
		{
			l2 -= 2;
		}
		else
		{
			l = resizeVertices(l, 2);
		}
		l[l2] = s;
		l[l2+1] = e;
		return l;
		
	}
	/// <summary>
	/// Every added segment allocates and copies a new array one pair longer.
	/// </summary>
	private Vector3[] resizeVertices(Vector3[] ovs, int ns)
	{
		Vector3[] nvs = new Vector3[ovs.Length + ns];
		for (int i=0; i<ovs.Length; i++) nvs[i] = ovs[i];
		return nvs;
	}

	private Vector3 GetNewPoint()
	{
		// The depth passed is minus the camera's z, so with the camera at z -10 the point lands on
		// world z 0 before being converted into the helper's local space.
		Vector3 ret = g.transform.InverseTransformPoint(cam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, (cam.transform.position.z * (-1)))));
		return ret;
	}

	/// <summary>
	/// X and y are clamped independently; with rightBound 5, a point at x 7 becomes x 5 and keeps
	/// its y.
	/// </summary>
	private Vector3 FilterNewPoint(Vector3 newPt)
	{
		if (newPt.x > rightBound)
		{
			newPt = new Vector3 (rightBound, newPt.y, newPt.z);
		}
		else if (newPt.x < leftBound)
		{
			newPt = new Vector3 (leftBound, newPt.y, newPt.z);
		}

		if (newPt.y < bottomBound)
		{
			newPt = new Vector3 (newPt.x, bottomBound, newPt.z);
		}
		else if (newPt.y > topBound)
		{
			newPt = new Vector3 (newPt.x, topBound, newPt.z);
		}
		return newPt;
	}
	
	void OnPostRender()
	{
        m.SetPass(0);
        GL.PushMatrix();
        // Applying the helper's matrix turns the stored local points back into world space, so
        // rotating the helper rotates the whole drawing.
        GL.MultMatrix(g.transform.transform.localToWorldMatrix);

        GL.Begin(GL.LINES);

        // Main strokes use alpha 0.4, and the faint segments drawn next use 0.1.
        GL.Color(new Color(0, 0, 0, 0.4f));
        for (int i = 0; i < lp.Length; i++)
        {
            GL.Vertex3(lp[i].x, lp[i].y, lp[i].z);
        }
        GL.Color(new Color(0, 0, 0, 0.1f));
        for (int i = 0; i < sp.Length; i++)
        {
            GL.Vertex3(sp[i].x, sp[i].y, sp[i].z);
        }
        GL.End();
        GL.PopMatrix();
	}
}
