using UnityEngine;
using TouchScript.Gestures;

public class ChangeColor : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnEnable () {
		GetComponent<TapGesture>().Tapped += tappedHandler;
	}
	
	void OnDisable () {
		GetComponent<TapGesture>().Tapped -= tappedHandler;
	}

	private void tappedHandler(object sender, System.EventArgs e){
		GetComponent<Renderer>().material.color = Color.red;
		Debug.Log("happy");
	}
}
