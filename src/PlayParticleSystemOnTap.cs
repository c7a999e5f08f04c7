 /*
  * Plays particle systems when this object's TapGesture reports a tap. It subscribes while enabled
  * and unsubscribes when disabled.
  */
 using UnityEngine;
 using TouchScript.Gestures;

 public class PlayParticleSystemOnTap : MonoBehaviour {

	public PlayParticleSystemOnTap(){

	}
 
     // Use this for initialization
     void Start () {

     }
 
     // Update is called once per frame
     void Update () {
     }

  	void OnEnable () {
		if ( GetComponent<TapGesture>() ) 
		{
			GetComponent<TapGesture>().Tapped += tapHandler;
		}
	}
	
	void OnDisable () {
		if ( GetComponent<TapGesture>() ) 
		{
			GetComponent<TapGesture>().Tapped -= tapHandler;
		}
	}
	
	private void tapHandler(object sender, System.EventArgs e)
	{
		if(gameObject.GetComponent<ParticleSystem>() != null){
			gameObject.GetComponent<ParticleSystem>().Play();
		}

		// GetComponentInChildren checks the object itself first, so it returns the object's own
		// ParticleSystem, if there is one, before any child's.
		if(gameObject.GetComponentInChildren<ParticleSystem>() != null){
			ParticleSystem ps = gameObject.GetComponentInChildren<ParticleSystem>();
			ps.Play();
		}

	}
 }
