using UnityEngine;

public class DebugCollision : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D(Collision2D collision) {

		// Draw normal of the point of collision for the next 2f seconds 
		foreach(ContactPoint2D contact in collision.contacts){
			Debug.DrawRay(contact.point, contact.normal, Color.green, 2f, false);
		}
	}
}
