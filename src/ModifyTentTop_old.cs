/*
 * Manages one of two tent-top objects, day or night, as chosen by isDayTentTop. Each physics step,
 * its collider is enabled only during its own time of day. A tap flips isTentOn, saves it to the
 * time handler's tentTopOn, and shows or hides the top's renderer to match.
 */
using UnityEngine;

public class ModifyTentTop_old : MonoBehaviour {

    public TimeOfDay timeHandler;

    public GameObject currentTentTop;

    public bool isTentOn = true;
    public bool isDayTentTop = true;

    // Use this for initialization
    void Awake () {

        // The night top starts hidden and without a collider. FixedUpdate re-enables the collider
        // at night, but the renderer only returns after a tap.
        if (!isDayTentTop)
        {
            currentTentTop.GetComponent<Renderer>().enabled = false;
            currentTentTop.GetComponent<Collider>().enabled = false;
        }

	}
	
	void FixedUpdate () {


        

        //make sure that the collider is enabled only during the appropriate time of the day
        if (isDayTentTop)
        {
            currentTentTop.GetComponent<Collider>().enabled = timeHandler.timeData.data.isDayTime;
        }
        else
        {
            currentTentTop.GetComponent<Collider>().enabled = !timeHandler.timeData.data.isDayTime;
        }
    }

    //------------------------------ event manager stuff -------------
    protected virtual void OnEnable()
    {
        GetComponent<TouchScript.Gestures.TapGesture>().Tapped += tentHandler;
    }

    protected void OnDisable()
    {
        GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= tentHandler;
    }

    protected void tentHandler(object sender, System.EventArgs e)
    {
        isTentOn = !isTentOn;
        print(" Changing the tent top " + isTentOn);

        //save to data
        timeHandler.timeData.data.tentTopOn = isTentOn;

        ChangeTentTop();

    }

    //----------------------------- Utility

    private void ChangeTentTop()
    {

        currentTentTop.GetComponent<Renderer>().enabled = isTentOn;

    }

}
