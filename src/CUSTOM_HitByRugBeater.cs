/*
 * Swings the object back and forth between minAngle and maxAngle while it is held. The press and
 * release gestures, or StartExternal and ReleaseExternal, set isRotating. Update ping-pongs the z
 * rotation while that flag is set. Once released, if snapToStartPosition is set, it zeroes the
 * rotation and restores the position recorded in Start.
 */
using UnityEngine;


public class CUSTOM_HitByRugBeater : MonoBehaviour
{

    public bool snapToStartPosition;

    Vector3 startPosition;

    bool isRotating;

    public float minAngle = -50f;
    public float maxAngle = 50f;
    public float speed = 1f;

    void Start()
    {
        startPosition = transform.position;
    }
    void OnEnable()
    {
        // Handlers are subscribed here and removed in OnDisable, so they don't pile up when the
        // object is toggled. Either gesture component is optional.
        if (GetComponent<TouchScript.Gestures.PressGesture>() != null)
        {
            GetComponent<TouchScript.Gestures.PressGesture>().Pressed += startHandler;
        }

        if (GetComponent<TouchScript.Gestures.ReleaseGesture>() != null)
        {
            GetComponent<TouchScript.Gestures.ReleaseGesture>().Released += releasedHandler;
        }
    }

    void OnDisable()
    {
        if (GetComponent<TouchScript.Gestures.PressGesture>() != null)
        {
            GetComponent<TouchScript.Gestures.PressGesture>().Pressed -= startHandler;
        }

        if (GetComponent<TouchScript.Gestures.ReleaseGesture>() != null)
        {
            GetComponent<TouchScript.Gestures.ReleaseGesture>().Released -= releasedHandler;
        }
    }

    public void StartExternal()
    {
        startHandler(null, null);
    }

    public void ReleaseExternal()
    {
        releasedHandler(null, null);
    }

    private void startHandler(object sender, System.EventArgs e)
    {
        isRotating = true;
    }

    private void releasedHandler(object sender, System.EventArgs e)
    {
        isRotating = false;
    }

	void Update ()
	{
	    if (isRotating) {
            // PingPong runs from 0 to 1 and back over speed seconds each way. With speed 1 and the
            // default angles, the angle is -50 at t=0, 50 at t=1 and -50 at t=2.
            float lerp = Mathf.PingPong(Time.time / speed, 1);
            float ang = Mathf.LerpAngle(minAngle, maxAngle, lerp);
            transform.eulerAngles = new Vector3(0, 0, ang);
		} else if (snapToStartPosition) {
            transform.eulerAngles = new Vector3(0, 0, 0);
            transform.position = startPosition;
        }
	}
}
