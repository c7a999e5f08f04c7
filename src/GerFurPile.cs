using UnityEngine;


/// <summary>
/// Keeps all child renderers hidden until show is set true elsewhere. It then shows them for thirty
/// seconds of frame time, after which it hides them again, clears show and refills the timer.
/// </summary>
public class GerFurPile : MonoBehaviour {

	public bool show;

	private float timer;

	// Use this for initialization
	void Start ()
	{
		show = false;

		timer = 30f;

		foreach(Transform child in transform)
		{
			child.gameObject.GetComponent<Renderer>().enabled = false;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(show)
		{
			foreach(Transform child in transform)
			{
				child.gameObject.GetComponent<Renderer>().enabled = true;;
			}

			// Counts down only while shown; at 60 fps that is about 1800 frames.
			timer-=Time.deltaTime;
		}
		if(timer<0)
		{
			show = false;

			timer = 30f;

			foreach(Transform child in transform)
			{
				child.gameObject.GetComponent<Renderer>().enabled = false;;
			}
		}
	}
	


}
