/*
 * Toggles the tent top's visibility on tap, starting from tentTopOn in the time controller's
 * TimeOfDayData and writing each new state back there. At night, a separate light-out sprite is
 * shown whenever the tent top is hidden and hidden whenever the tent top is shown.
 */
using UnityEngine;

public class ModifyTentTop : MonoBehaviour {


    public GameObject timeController;

	public GameObject lightOut;

    private bool isVisible;

    private TimeOfDayData serializedData;

	// Use this for initialization
	void Awake () {

        serializedData = timeController.GetComponent<TimeOfDayData>();

        // Without the data component, the initial visibility is not applied.
        if (serializedData == null)
        {
            Debug.Log(" time of day script not found ");
        }
        else
        {

            
            isVisible = serializedData.data.tentTopOn;
            modifyVisibility(isVisible);
            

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


        isVisible = !isVisible;

        
        modifyVisibility(isVisible);

        

        serializedData.data.tentTopOn = isVisible;
    }




    //----------------------------------- utility -----------------------

    private void modifyVisibility(bool isVisible)
    {
        // If this object has no Renderer, nothing changes, including the light-out sprite.
        if (GetComponent<Renderer>() != null)
        {
            GetComponent<Renderer>().enabled = isVisible;

            //the light is toggled only during the night-----
			if (lightOut != null && lightOut.GetComponent<Renderer>() != null && !serializedData.data.isDayTime) 
			{
				// During the day the light-out sprite keeps whatever state it already had.
				lightOut.GetComponent<Renderer>().enabled = !isVisible;
			}
        }
    }

}
