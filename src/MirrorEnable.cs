/*
 * Makes an object act as a mirror by showing the front camera's live image on mirrorLocation's
 * material, after checking camera access through External.DashboardVideoCameraAllowed. Start
 * remembers the material's original texture, creates the camera texture and starts it. Each tap,
 * or ExternalToggle, swaps between the camera feed and the original texture. Every frame,
 * checkForFlip reorients the image for landscape left or right, either by rebuilding the PolyMesh
 * UVs or by switching between the normal and z-flipped scale. OnDisable stops the camera texture
 * and OnDestroy destroys it.
 */
using UnityEngine;
using TouchScript.Gestures;

public class MirrorEnable : MonoBehaviour {

  public bool isMirrorOn = true;
  public GameObject mirrorLocation;

   private string frontCamName;
   private string backCamName;
   private WebCamTexture frontTex;
   private Texture originalTexture;

   private PolyMesh _polyMesh;
  private bool _isUpsideDown = false;
  private float _zValue;

  private Vector3 _originalScale;
  private float _zScale;
  private Vector3 _flippedScale;


  protected void OnEnable() {
      GetComponent<TapGesture>().Tapped += tappedHandler;
      if (frontTex != null && isMirrorOn && mirrorLocation.GetComponent<Renderer>().material.mainTexture == frontTex) frontTex.Play();

  }

  protected void OnDisable() {
    GetComponent<TapGesture>().Tapped -= tappedHandler;
    if (frontTex != null) frontTex.Stop();
  }

  protected void OnDestroy() {
    if (frontTex != null) Object.Destroy(frontTex);
  }

  // Use this for initialization
  public void Awake()
  {
    _originalScale = mirrorLocation.transform.localScale;
    _zScale = mirrorLocation.transform.localScale.z;
    // Only z is negated, so a scale of (1, 1, 2) becomes (1, 1, -2).
    _flippedScale = new Vector3(mirrorLocation.transform.localScale.x, mirrorLocation.transform.localScale.y, -1.0f * _zScale);
  }

   // Use this for initialization
   void Start ()
   {
    originalTexture = mirrorLocation.GetComponent<Renderer>().material.mainTexture;
    setupCamera();
   }

   private void setupCamera()
   {
   WebCamDevice[] devices = WebCamTexture.devices;
    // The loop does not stop at the first match, so with several front-facing devices the last one
    // found is used.
    for(int i = 0; i < devices.Length; i++)
    {
      if(devices[i].isFrontFacing)
      {
        frontCamName = devices[i].name;
      }
    }
    // Requests a texture size of 16 by 16.
    frontTex = new WebCamTexture(frontCamName, 16, 16);

    _polyMesh = GetComponent<PolyMesh>();
    _zValue = transform.localScale.z;

    playCameraAtStart();
   }

   private void playCameraAtStart()
   {
    // Any non-zero result means access is allowed; otherwise an alert is shown with the message
    // key and an OK button, and the mirror keeps its original texture.
    if(External.DashboardVideoCameraAllowed() != 0)
   {
      mirrorLocation.GetComponent<Renderer>().material.mainTexture = frontTex;
      frontTex.Play();
   }
     else
    {
      string errorMessage = "Camera_Off_Error_Message";
      External.DashboardShowAlertAndSettings(string.Empty, errorMessage, "OK");
    }
   }

   private void checkAccessOnTap()
   {
    if(External.DashboardVideoCameraAllowed() != 0)
    {
      // isMirrorOn flips only when access is allowed, so a denied tap leaves it unchanged.
      isMirrorOn = !isMirrorOn;
      if(!isMirrorOn)
      {
        mirrorLocation.GetComponent<Renderer>().material.mainTexture = originalTexture;
        frontTex.Stop();
      }
      else
      {
        mirrorLocation.GetComponent<Renderer>().material.mainTexture = frontTex;
        frontTex.Play();
      }
    }
    else
    {
      string errorMessage = "Camera_Off_Error_Message";
      External.DashboardShowAlertAndSettings(string.Empty, errorMessage, "OK");
    }
   }

   private void checkForFlip()
   {
     // Orientations other than the two landscape ones, such as portrait or face up, keep the last
     // setting.
     if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
     {
      if(_polyMesh != null)
       {
         _polyMesh.uvRotation = 0.0f;
        _polyMesh.uvPosition = new Vector2( -0.5f, -0.3f);
        _polyMesh.BuildMesh();
       }
       else
       {
         this.transform.localScale = _originalScale;
       }
     
     }
     else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
     {
       if(_polyMesh != null)
       {
        // Landscape right rotates the UVs by 180 degrees and shifts them to -0.7 on y instead of
        // -0.3.
        _polyMesh.uvRotation = 180.0f;
        _polyMesh.uvPosition = new Vector2( -0.5f, -0.7f);
        _polyMesh.BuildMesh();
       }
       else
       {
        this.transform.localScale = _flippedScale;
       }
     
     }
   }

   /// <summary>
   /// Lets other scripts toggle the mirror exactly as a tap would.
   /// </summary>
   public void ExternalToggle(){
    tappedHandler(null, System.EventArgs.Empty);
   }

   protected void tappedHandler(object sender, System.EventArgs e) {
    checkAccessOnTap();
   }
	
	// Update is called once per frame
	void Update () {
    checkForFlip();
	}
}
