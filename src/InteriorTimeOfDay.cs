/*
 * Sets up the interior view from the saved time-of-day data and keeps the data's interiorLightOn
 * flag matched to the interior light's renderer. Awake caches the spotlight's starting intensity
 * and the two skylight renderers and hides both skylights. Start then picks one layout: day
 * interior, night interior, or closed by the tent top. Each layout enables the matching tent-top,
 * skylight and background sprites and sets the spotlight intensity. Only Start applies a layout,
 * so later data changes are not reflected here.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;

public class InteriorTimeOfDay : MonoBehaviour
{

    //---------- access the data serializer
    public TimeOfDayData timeData;


    //-------> change the spot light intensity
    public Light interiorSpotLight;
    public GameObject interiorLight;

    public GameObject tentSpotlight;

   
    public GameObject dayInteriorSkyLight;
    public GameObject nightInteriorSkylight;
    

    private SpriteRenderer dayInteriorRenderer;
    private SpriteRenderer nightInteriorRenderer;


    public GameObject dayTentTop;
    public GameObject nightTentTop;

    
    public GameObject dayBG;
    public GameObject nightBG;

    private float indoorIntesity;

    public float dayIntensity = 0.8f;

    void Awake(){

        // Captured before any layout changes it, so this is the value the night and closed layouts
        // restore.
        indoorIntesity = interiorSpotLight.intensity;

        dayInteriorRenderer = dayInteriorSkyLight.GetComponent<Renderer>() as SpriteRenderer;

        //make both skylights invisible for the beginning

        dayInteriorRenderer.GetComponent<Renderer>().enabled = false;

        nightInteriorRenderer = nightInteriorSkylight.GetComponent<Renderer>() as SpriteRenderer;
        nightInteriorRenderer.GetComponent<Renderer>().enabled = false;

        // Replaces any Inspector value with this object's own TimeOfDayData, which Start and
        // FixedUpdate depend on.
        timeData = GetComponent<TimeOfDayData>();



    }

	// Use this for initialization
	void Start ()
    {

        //Initially - determine if tent top should be turned off
        if (timeData.data.isDayTime)
        {
            //tent spotlight shows when tent top is off

            tentSpotlight.GetComponent<Renderer>().enabled = !timeData.data.tentTopOn;
            
        }

        // Exactly one branch runs for each combination: tent top on takes precedence; otherwise
        // day or night decides.
        if(timeData.data.isDayTime && !timeData.data.tentTopOn)
        {
            TurnOnDayInterior();
        }
        else if(!timeData.data.isDayTime && !timeData.data.tentTopOn)
        {
            TurnOnNightInterior();
        }
        else if(timeData.data.tentTopOn)
        {
            TurnOffInterior();
        }

	}




	
	void FixedUpdate ()
    {


        if (interiorLight.GetComponent<Renderer>() != null)
        {
            // Copied every physics step so readers of interiorLightOn see the renderer's current
            // state.
            timeData.data.interiorLightOn = interiorLight.GetComponent<Renderer>().enabled;
        }
		
	}

    private void TurnOnDayInterior()
    {
        dayTentTop.GetComponent<Renderer>().enabled = true;
        // Both tent-top sprites are shown only in the day layout.
        nightTentTop.GetComponent<Renderer>().enabled = true;

        //make the dayind night interior lights visible
        dayInteriorRenderer.GetComponent<Renderer>().enabled = true;
        nightInteriorRenderer.GetComponent<Renderer>().enabled = false;

        //change sprite renderers
        dayBG.GetComponent<Renderer>().enabled = true;
        nightBG.GetComponent<Renderer>().enabled = false;

        //change light
        interiorSpotLight.intensity = dayIntensity;

        print(" turn on day intensity " + dayIntensity);

    }



    private void TurnOnNightInterior()
    {
        dayTentTop.GetComponent<Renderer>().enabled = true;
        nightTentTop.GetComponent<Renderer>().enabled = false;

        dayInteriorRenderer.GetComponent<Renderer>().enabled = false;
        nightInteriorRenderer.GetComponent<Renderer>().enabled = true;

        //change sprite renderers
        dayBG.GetComponent<Renderer>().enabled = false;
        nightBG.GetComponent<Renderer>().enabled = true;


        //change light
        interiorSpotLight.intensity = indoorIntesity;

    }

    private void TurnOffInterior()
    {

        dayTentTop.GetComponent<Renderer>().enabled = true;
        nightTentTop.GetComponent<Renderer>().enabled = false;

        dayInteriorRenderer.GetComponent<Renderer>().enabled = false;
        nightInteriorRenderer.GetComponent<Renderer>().enabled = false;

        //change sprite renderers
        dayBG.GetComponent<Renderer>().enabled = false;
        // The closed layout uses the night background with neither skylight.
        nightBG.GetComponent<Renderer>().enabled = true;

        //change light
        interiorSpotLight.intensity = indoorIntesity;
    }
}
