using UnityEngine;


public class LinesGL : MonoBehaviour
{
    //shader for the lines
    public Shader shader;
    //camera ti get main mouse position
    public Camera cam;

    //lines and..
    private static Material m;
    private GameObject g;
    private Vector3[] lp, sp;
    private Vector3 s;

    //mouse rotation
    private float speed = 100.0f;
    private GUIStyle labelStyle, linkStyle;

    //create line material and start gameobject
    private void Start()
    {

        labelStyle = new GUIStyle();
        labelStyle.normal.textColor = Color.black;

        linkStyle = new GUIStyle();
        linkStyle.normal.textColor = Color.blue;


        m = new Material(shader);
        g = new GameObject("g");

        lp = new Vector3[0];
        sp = new Vector3[0];
    }

    //rotate the drawing
    private void processInput()
    {
        float v = speed * Time.deltaTime;
        if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
            v *= 0.1f;

        if (Input.GetKey(KeyCode.UpArrow))
            g.transform.Rotate(-v, 0, 0);

        if (Input.GetKey(KeyCode.DownArrow))
            g.transform.Rotate(v, 0, 0);

        if (Input.GetKey(KeyCode.LeftArrow))
            g.transform.Rotate(0, -v, 0);

        if (Input.GetKey(KeyCode.RightArrow))
            g.transform.Rotate(0, v, 0);

        //reset rotation
        if (Input.GetKeyDown(KeyCode.C))
        {
            g.transform.rotation = Quaternion.identity;
            lp = new Vector3[0];
            sp = new Vector3[0];
        }
    }

    //with dust randomizer
    private void Update()
    {
        processInput();

        //if we are clicking
        if (Input.GetMouseButton(0))
        {
            //get what mouse position is in 3D
            Vector3 p = GetNewPoint();

            //if s isn't equal to 0 we are making points
            if (s != Vector3.zero)
            {
                //then we go through the current list making random dots of particles (keep color between particles of 0.4 bc is grey)
                for (int i = 0; i < lp.Length; i += 2)
                {
                    //distance between points
                    float d = Vector3.Distance(lp[i], p);
                    //if points are close together must be main character
                    if (d < 1 && Random.value > 0.9f)
                    {
                        //we make particle go between the current point and the one we used it to check distance between
                        sp = AddLine(sp, lp[i], p, false);
                    }
                }

                //add to main line
                lp = AddLine(lp, s, p, false);
            }

            //update last clicked point
            s = p;
        }
        else
        {
            //if we are not clicking
            s = Vector3.zero;
        }
    }

    //drawin lines
    private Vector3[] AddLine(Vector3[] l, Vector3 s, Vector3 e, bool tmp)
    {
        int v = l.Length;

        if (!tmp || v == 0)
        {
            //if not temp resize it so 2 points are in there
            l = resizeVertices(l, 2);
        }
        else
        {
            //if temp we subtract 2 so we overwrite the last temporary line
            v -= 2;
        }

        //we make last 2 points take on last values so when mouse moves we move in different directions
        l[v] = s;
        l[v + 1] = e;
        return l;
    }

    //resize array length
    private Vector3[] resizeVertices(Vector3[] ovs, int ns)
    {
        Vector3[] nvs = new Vector3[ovs.Length + ns];

        for (int i = 0; i < ovs.Length; i++)
            nvs[i] = ovs[i];

        return nvs;
    }

    //get where mouse is in 3D space
    private Vector3 GetNewPoint()
    {
        return g.transform.InverseTransformPoint(
                   cam.ScreenToWorldPoint(
                        new Vector3(
                            Input.mousePosition.x,
                            Input.mousePosition.y,
                            cam.transform.position.z * -1)));
    }


    //draw the lines with the current points
    private void OnPostRender()
    {
        m.SetPass(0);
        GL.PushMatrix();
        GL.MultMatrix(g.transform.transform.localToWorldMatrix);
        GL.Begin(GL.LINES);
        GL.Color(new Color(0f, 0f, 0f, 0.4f));

        for (int i = 0; i < lp.Length; i++)
        {
            GL.Vertex3(lp[i].x, lp[i].y, lp[i].z);
        }

        GL.Color(new Color(0f, 0f, 0f, 0.1f));
        for (int i = 0; i < sp.Length; i++)
        {
            GL.Vertex3(sp[i].x, sp[i].y, sp[i].z);
        }

        GL.End();
        GL.PopMatrix();
    }

    //label stuff
    private void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 300, 24), "GL. Cursor keys to rotate (with Shift for slow)", labelStyle);

        int n = lp.Length + sp.Length;

        GUI.Label(new Rect(10, 26, 300, 24), "Pushing " + n + " vertices. 'C' to clear", labelStyle);
        GUI.Label(new Rect(10, Screen.height - 20, 250, 24), ".Inspired by a demo from ", labelStyle);

        if (GUI.Button(new Rect(150, Screen.height - 20, 300, 24), "sketchlab", linkStyle))
        {
            Application.OpenURL("http://sketchlab.example/lab/javascript/harmony/");
        }
    }
}
