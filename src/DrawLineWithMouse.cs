/*
 * Lets the user draw with the mouse as one Vectrosity line, storing points in this object's local
 * space. Awake builds the line over a fixed point array. Update maps the cursor to world space,
 * checks it against an optional 2D collider and appends points while the left button is held, and
 * LateUpdate draws the result. Every stroke shares the one line, with transparent segments
 * bridging strokes, and colour and width come from static fields that UpdateColor changes. A
 * looping sound plays while points are being added.
 */
using UnityEngine;
using Vectrosity;
using GlobalsExtensions;

[RequireComponent(typeof(AudioSource))]
public class DrawLineWithMouse : MonoBehaviour
{
	const int drawingLayer = 7;
	/// <summary>
	/// Awake squares this to 16, and hasMovedEnough compares that against the plain pixel distance.
	/// </summary>
	const int minPixelMovement = 4;
        
	public int maxPoints = 500;
    /// <summary>
    /// Once lineIndex passes this count, drawingFinishReceiver is messaged on every further
    /// accepted point, not just once.
    /// </summary>
    public int numPointsCompleteDrawing = 200;
	public Material[] lineMaterials;
    public float lineWidth = 2.0f;
    public float eraserLineWidth = 20.0f;
    public bool onPaper = false;
	
	public Color customColor;
	public bool useCustomLinecolor;
	public Color eraserColor = Color.white;
	public bool canDraw;
	public string BoundsObject;
	public AudioClip[] drawSounds;

	public GameObject drawingFinishReceiver;
	public string drawFinishCall = "DynamicCall";

    public string sortingLayerName = string.Empty;
    public int orderInLayer = 7;
	
	/// <summary>
	/// Static, so a colour set by UpdateColor or useCustomLinecolor is shared by every instance and
	/// applies only to segments added afterwards.
	/// </summary>
	public static Color lineColor = StringToColor.GetColorFromString("yellow");
	private static float currentLineWidth = 2.0f;
	Vector3[] linePoints;
	int lineIndex;
	Material curMaterial;
	int sqMinPixelMvmt;
	Vector3 previousMouse;
	bool lineStarted;
    /// <summary>
    /// White with zero alpha; it hides the segment that joins the end of one stroke to the start of
    /// the next.
    /// </summary>
    Color invisColor = new Color(1, 1, 1, 0);
	AudioSource audioSource;

	public VectorLine line;
	Camera cam;
	private Collider2D bounds;
	private bool isDrawing = false;

	private Vector3 lastPointOnPaper;

	public void Start()
	{
		// Bounds is resolved here, after Awake; until then, or if no object or collider is found,
		// withinBounds accepts every point.
		GameObject boundsObj = GameObject.Find (BoundsObject);
		
		if (boundsObj != null) {
			bounds = boundsObj.GetComponent<Collider2D>();		
		}
	}

	void Awake()
	{
		// Fixed capacity: with maxPoints 500 the valid indices are 0 to 499, which is why every
		// append first checks lineIndex < maxPoints - 1.
		linePoints = new Vector3[maxPoints];
		if(lineMaterials.Length > 0)
			curMaterial = lineMaterials[0];
        
        currentLineWidth = lineWidth;
        line = new VectorLine("DrawnLine", linePoints, curMaterial, currentLineWidth, LineType.Continuous, Joins.Weld);
        line.sortingOrder = orderInLayer;
        line.layer = LayerMask.NameToLayer("RevealForeground");
        if (sortingLayerName != null && sortingLayerName != string.Empty)
        {
            line.sortingLayerID = SortingLayer.NameToID(sortingLayerName);
        }

		cam = this.GetComponent<Camera> ();

		if (cam != null) {
			VectorLine.SetCamera3D(cam);
		} 
		else{
			VectorLine.SetCamera3D(Camera.main);
		}

		VectorLine.vectorLayer3D = drawingLayer;//otherwise the drawing appears on all three layers

		sqMinPixelMvmt = (int)Mathf.Pow(minPixelMovement, 2);

		audioSource = this.gameObject.GetComponent<AudioSource>();
		if (audioSource == null)
			audioSource = this.gameObject.AddComponent<AudioSource>();
		audioSource.loop = true;

        if(onPaper)
        {
            // With drawTransform set, the locally stored points are drawn relative to this object,
            // so the drawing follows it.
            line.drawTransform = this.gameObject.transform;
        }

        
		if (useCustomLinecolor)
		{
			lineColor = customColor;
		}

        line.SetColor(lineColor, lineIndex - 1, lineIndex);
        line.SetWidth(lineWidth, lineIndex);
	}
    
    void Update()
	{
        if (canDraw == true && line != null)
        {
            Vector3 pointOnFace;
            if (cam != null)
            {
                // The negated camera z is used as the depth, which reaches the z = 0 plane for a
                // camera on the negative z side looking along +z.
                pointOnFace = cam.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, cam.transform.position.z * -1));
            } 
            else
            {
                pointOnFace = Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, Camera.main.transform.position.z * -1));
            }

            line.minDrawIndex = lineIndex - 1;

            //If touching the bounding box
            if (withinBounds (pointOnFace)) 
            {				
                //If mouse button down, record point on paper
                if (Input.GetMouseButton (0))  // Mouse is dragging
                {
                    lastPointOnPaper = pointOnFace;
					if (!isDrawing)
					{
						isDrawing = true;
						// The first press fills index 0; each later press starts a new stroke in
						// the same array.
						if (!lineStarted)
						{
							lineStarted = true;				
							linePoints[0] = this.gameObject.transform.InverseTransformPoint(pointOnFace);
							lineIndex = 0;
						}
						else if (lineIndex < (maxPoints - 1))
						{
							// The segment at the old lineIndex runs from the previous stroke's
							// last point to the new start, so it is made invisible before the
							// index advances.
							line.SetColor (invisColor, lineIndex, lineIndex);
							line.SetWidth (0);
							linePoints[++lineIndex] = this.gameObject.transform.InverseTransformPoint(pointOnFace);
						}
					}
					else if(hasMovedEnough(Input.mousePosition)) //does not register pixel movements of 16 or less
					{
                        // previousMouse advances only when a point is accepted, so slow drags
                        // accumulate until they pass the threshold.
                        previousMouse = Input.mousePosition;
						
                        //Max number of points in a line
                        if (lineIndex < (maxPoints - 1))
                        {
							AddPointToLine(pointOnFace);
							StartAudio();

                            //tell codeblocksystem we have started drawing
                            if (lineIndex > numPointsCompleteDrawing && drawingFinishReceiver != null)
                            {
                                drawingFinishReceiver.SendMessage(drawFinishCall, SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        else
                        {
                            Debug.Log ("exceeding max points in line to draw");
                        }
					}
					else
					{
						StopAudio();
					}
				}
                else //mouse button not down and mouse on the drawing face
                {
					isDrawing = false;
					StopAudio();
				}
			}
            else
			{ //Pointer not over drawing surface
				if (isDrawing)
				{
					if (lineIndex < maxPoints - 1) {
						// Leaving the bounds mid-stroke appends the latest in-bounds position, so
						// the stroke ends at the edge instead of following the cursor out.
						AddPointToLine (lastPointOnPaper);
					}
				}
				isDrawing = false;
				StopAudio();
			}
		}
		else
		{
			StopAudio();
		}
	}

	void LateUpdate() {
		// At least two points, that is one segment, are needed before drawing.
		if (lineIndex > 0 && line != null)
		{
			line.Draw3D ();		
		}
    }

	private void AddPointToLine(Vector3 point)
	{
		// Pre-increment puts the new point one past the current last index; maxDrawIndex then
		// covers the segment from the old point to this one.
		linePoints[++lineIndex] = this.gameObject.transform.InverseTransformPoint(point);
        line.maxDrawIndex = lineIndex - 1;
        
        line.material = curMaterial;
		line.SetColor(lineColor, lineIndex - 1, lineIndex);
        line.SetWidth(currentLineWidth, lineIndex);
	}

	private void StartAudio()
	{
		// A clip is picked only when nothing is playing, so the looping sound keeps the same clip
		// for the whole drag.
		if (drawSounds.Length > 0 && audioSource.isPlaying == false)
		{
			this.gameObject.GetComponent<AudioSource>().clip = drawSounds.RandomlySelectValue();
			this.GetComponent<AudioSource>().Play();
		}
	}
	
	public void UpdateColor(string colorString)
	{
		// Unknown names give white from StringToColor; "eraser" then switches to eraserColor and
		// the eraser width, and any other name restores lineWidth.
		lineColor = StringToColor.GetColorFromString (colorString);
		
		if (colorString == "eraser")
		{
            currentLineWidth = eraserLineWidth;
			lineColor = eraserColor;	
		}
        else
        {
            currentLineWidth = lineWidth;
        }
	}
	
	//HELPER FUNCTIONS
	
	private bool hasMovedEnough(Vector2 pt)
	{
		// For example, a move of 10 pixels fails and one of 17 passes, since the limit is 16.
		float distance = Vector2.Distance(pt, previousMouse);
		if (distance > sqMinPixelMvmt)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private bool withinBounds(Vector3 pt)
	{
		if (bounds != null) { 
			return bounds.OverlapPoint(pt);
		} else {
			return true;		
		}
	}

	private void StopAudio()
	{
		if (audioSource.isPlaying == true)
			this.gameObject.GetComponent<AudioSource>().Stop();
	}

	public void Clear()
	{
		// Passes this GameObject to Vectrosity's Destroy along with the line, whereas
		// ClearLinesOnly removes just the line.
		VectorLine.Destroy(ref line, this.gameObject);
	}

	public void ClearLinesOnly()
	{
		VectorLine.Destroy (ref line);	
	}
	
}//END CLASS
