/*
 * Two-finger probe that sends OnPinchZoom, at most once per accepted collider. Each LateUpdate
 * centres the probe between the two fingers and measures their separation scaled by Framework.dpi.
 * TriggerEnter compares that separation with the value stored at Initialize. A growth beyond 0.55
 * sends true, a shrink beyond 0.55 sends false, and either message carries the probe position and
 * the screen midpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InputObjectZoom : InputObject
{
    public UserInput InputA;
    public UserInput InputB;

    float initial;
    float current;
    bool isActive = true;

    public override void Initialize()
    {
        // Initialize must run before TriggerEnter, because it sets the baseline that later
        // separations are compared against.
        initial = (InputB.position - InputA.position).magnitude / Framework.dpi;
        current = initial;
    }

    public override IEnumerator TriggerEnter(Collider2D other, int objectSortingMain)
	{
        bool hasFired = false;

        while (isActive && !hasFired)
        {
            float distance = current - initial;
            Debug.Log(distance);
            // For example, an initial separation of 1.0 and a current one of 1.6 give 0.6 and send
            // true.
            if (distance > 0.55f)
            {
                hasFired = true;
                other.SendMessage("OnPinchZoom", new PinchZoomData(true, this.transform.position, (InputB.position + InputA.position) / 2f), SendMessageOptions.DontRequireReceiver);
            }
            else if (distance < -0.55f)
            {
                hasFired = true;
                other.SendMessage("OnPinchZoom", new PinchZoomData(false, this.transform.position, (InputB.position + InputA.position) / 2f), SendMessageOptions.DontRequireReceiver);
            }

            yield return new WaitForEndOfFrame();
        }

        yield return null;
	}
    
	public override void TriggerExit(Collider2D other)
	{
	}

	public override void OnFinish()
	{
	}

    public override void LateUpdate()
	{
		base.LateUpdate();
		this.transform.position = Viewer.ScreenToWorldPoint((InputB.position + InputA.position) / 2f);
        current = (InputB.position - InputA.position).magnitude / Framework.dpi;
    }
}
