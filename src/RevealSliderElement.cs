/*
 * Drives one draggable reveal slider. Initialize limits the joint's travel to the camera area.
 * Each release logs the drag distance to Amplitude and decides whether the slider counts as open.
 * Each physics step ties a sliding sound's volume and pitch to the body's speed. Drag distance is
 * measured from where the slider stood at Start.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(SliderJoint2D))]
[RequireComponent(typeof(SCR_InGameObject))]
public class RevealSliderElement : MonoBehaviour, IOnRelease
{
    public GameObject Anchor;

    private float startPosX;
    //About widget's left and right sides. Total is 2.8, so move by 1.4.
    private const float DistanceFromEdge = 1.4f;
    private const float maxSliderDragDistance = 50f;
    public bool isOpened = false;
    public string stateEventName = string.Empty;
    public bool reportEventState = true;

    public void Start()
    {
        startPosX = gameObject.transform.position.x;
    }
	public void Initialize (SCR_CameraTargetArea main)
	{
		JointTranslationLimits2D limits = GetComponent<SliderJoint2D>().limits;
	    // Example: at x = 0 with the area spanning -5 to 5, the limits become -3.6 and 3.6,
	    // keeping the 2.8-wide widget inside the edges.
	    limits.min = this.transform.position.x - main.Bounds.max.x + DistanceFromEdge;
		limits.max = this.transform.position.x - main.Bounds.min.x - DistanceFromEdge;
		GetComponent<SliderJoint2D>().limits = limits;
	    // The anchor is re-parented beside this object so it is not carried along when the slider
	    // moves.
	    Anchor.transform.parent = transform.parent;
	}
	
	public float GetPosition () {
		return transform.position.x;
	}

    public void OnRelease()
    {
        // Distance is scaled against 50 units. Example: a 20-unit drag gives 40, which is above 35
        // and opens the slider; 17.5 units or less stays closed.
        int percentageScreen = Mathf.RoundToInt(Mathf.Abs(GetPosition() - startPosX) / maxSliderDragDistance * 100f);
        Dictionary<string, object> dictionary = new Dictionary<string, object>()
        {
            {"Percentage Of Screen", percentageScreen}
        };
        Amplitude.Instance.logEvent("Slider Release", dictionary);

        if (percentageScreen > 35)
        {
            // State events go out only when the open state changes, so repeated releases on the
            // same side report nothing beyond the log entry.
            if (isOpened == false)
            {
                isOpened = true;
                SCR_RevealSliderData revealData = gameObject.GetComponentInChildren<SCR_RevealSliderData>();
                string sliderId = revealData.uniqueId.Length > 0 ? "_" + revealData.uniqueId : string.Empty;
                // Example: scene "Farm Day" with uniqueId "2" gives Farm_Day_2_SliderOpen; an
                // empty id gives Farm_Day_SliderOpen.
                stateEventName = SceneManager.GetActiveScene().name.Replace(" ", "_") + sliderId + "_SliderOpen";
                if (reportEventState)
                {
                    BrareNexController.stateChangeEvent(stateEventName);
                }
            }
        }
        else {
            if (isOpened == true)
            {
                isOpened = false;
                if (reportEventState)
                {
                    // Closing re-sends BrareNexController.lastStateEvent rather than a name of its
                    // own.
                    BrareNexController.stateChangeEvent(BrareNexController.lastStateEvent);
                }
            }
        }
    }
	
    public void FixedUpdate() 
	{
        // The sound runs while the body is awake and stops once it sleeps.
        if (!GetComponent<AudioSource>().isPlaying && !GetComponent<Rigidbody2D>().IsSleeping())
        {
            GetComponent<AudioSource>().Play();
        }
        else if (GetComponent<AudioSource>().isPlaying && GetComponent<Rigidbody2D>().IsSleeping())
        {
            GetComponent<AudioSource>().Stop();
        }

        if (GetComponent<AudioSource>() != null)
        {
            // Example: a speed of 25 gives volume 0.5 and pitch 0.7 + 0.125 × 0.3 ≈ 0.74. Volume
            // saturates at speed 50 and pitch at 200.
            GetComponent<AudioSource>().volume = (0f) + Mathf.Clamp01(GetComponent<Rigidbody2D>().velocity.magnitude / maxSliderDragDistance) * (1f);
            GetComponent<AudioSource>().pitch = 0.7f + Mathf.Clamp01(GetComponent<Rigidbody2D>().velocity.magnitude / 200f) * (0.3f);
        }
    }
}
