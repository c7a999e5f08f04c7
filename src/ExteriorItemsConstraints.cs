/*
 * Subscribes a handler to the release gesture on its own object while enabled and removes it on
 * disable, so this object needs a ReleaseGesture.
 */
using UnityEngine;

public class ExteriorItemsConstraints : MonoBehaviour {

    public GameObject exteriorItem;
    public GameObject exteriorConstraint;

    public Transform freeZone;

	// Use this for initialization
	void Start () {
		
	}



    void OnEnable()
    {
        GetComponent<TouchScript.Gestures.ReleaseGesture>().Released += ReleaseHandler;
    }

    void OnDisable()
    {
        GetComponent<TouchScript.Gestures.ReleaseGesture>().Released -= ReleaseHandler;
    }

    private void ReleaseHandler(object sender, System.EventArgs e)
    {
    }

   
}
