/*
 * Holds one dumpling's progress counter and passes taps on it to the manager, but only once the
 * counter is above zero, so a dumpling must first be advanced another way before a direct tap does
 * anything.
 */
using UnityEngine;

public class Dumpling : MonoBehaviour {

    public DumplingManager manager;

    /// <summary>
    /// Indexes the manager's sprite array; ResetDumpling sets it back to 0.
    /// </summary>
    public int dumplingState;
    public int dumplingID;


    private enum  DumplingState {


        StartState = 0,
        DumplingFilledWMeat = 1,
        FoldDumpling = 2
    };

    

    public void ResetDumpling() {
        dumplingState = 0;
    }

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

        if(dumplingState > 0)
        {
            print(" Set the dumpling status " + dumplingState);
            manager.SetDumplingStatus(this);

        }

        
    }
     
}
