/*
 * Makes an enabled light flicker: on about 1.4% of physics steps it jumps to newIntensity, and on
 * all others it returns to the intensity recorded in Awake.
 */
using UnityEngine;

public class LightFlicker : MonoBehaviour {

    private float origIntensity;

    public float newIntensity = 2.4f;

	// Use this for initialization
	void Awake () {
        origIntensity = GetComponent<Light>().intensity;
	}



    void FixedUpdate()
    {

        if (GetComponent<Light>() != null )
        {

            if (GetComponent<Light>().enabled)
            {
                float chance = UnityEngine.Random.value;

				if (chance < 0.014f) {
					GetComponent<Light>().intensity = newIntensity;
				} else {
					GetComponent<Light>().intensity = origIntensity;
				}

            }

        }

    }

}
