/*
 * Passes taps on this object to the linked dumpling's manager while that dumpling's counter is
 * below MAX_STATE. Unlike Dumpling's own handler, this route also works at counter 0.
 */
using UnityEngine;

public class StateDumpling : MonoBehaviour {

    public Dumpling dump;

    public bool shouldAnimate;

    public int MAX_STATE;


    //---------------------------------------listen to touch events-------
    private void OnEnable()
    {

        GetComponent<TouchScript.Gestures.TapGesture>().Tapped += dumplingHandler;

    }

    private void OnDisable()
    {
        GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= dumplingHandler;
    }

    private void dumplingHandler(object sender, System.EventArgs e)
    {
        //call manager and animated the dumpling
        if (dump.dumplingState < MAX_STATE)
        {
            dump.manager.SetDumplingStatus(dump);
        }

    }


    //----------->

    private void FixedUpdate()
    {
        if (shouldAnimate)
        {
        }
    }
}
