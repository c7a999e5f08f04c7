using UnityEngine;


public class GerMotorcycleHeadlight : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {

	}
	


}
