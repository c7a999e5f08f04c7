using UnityEngine;

public class GeneralNeighbors : MonoBehaviour {

    public int TOTAL_NEIGHBORS = 5;

    public bool isNight;

    public GameObject[] neighborLights;

    public float initialDelay;

    int currentNeighbor = 0;

    float lightTimer;

	// Use this for initialization
	void Start () {
	    
        // turn off light
	    for (int i = 0; i < neighborLights.Length; i++)
        {
            neighborLights[i].GetComponent<Renderer>().enabled = false;
        }

        lightTimer = Time.time;
    }
	
	void FixedUpdate () {

        if (isNight)
        {
            float delay = Time.time - lightTimer;

            // check to see if it is time to select a new neighbor
            if (delay > initialDelay && delay < initialDelay + 0.1f)
            {
                TurnOnNeighborLight();
            }
        }
        else
        {
            lightTimer = Time.time;

            // turn off all lights
            foreach (GameObject light in neighborLights)
            {
                light.GetComponent<Renderer>().enabled = false;
            }
        }
        
    }

    void TurnOnNeighborLight ()
    {
        int neighborIndex = GerRandomNeighbor ();
        neighborLights[neighborIndex].GetComponent<Renderer>().enabled = !neighborLights[neighborIndex].GetComponent<Renderer>().enabled;

        // set up time for next neighbor
        lightTimer = Time.time;
    }

    int GerRandomNeighbor()
    {
        float rand = Random.Range(0, TOTAL_NEIGHBORS);
        return Mathf.FloorToInt(rand);
    }
}
