using UnityEngine;

using TouchScript.Gestures;

public class Shower : MonoBehaviour {

	public float scaleWhenPressValue = 1.3f;
	
	public GameObject basePosition;
	public ShowerheadSnap shower;
	public Transform floor;
	public Transform roof;
	
	public Transform target;
	public BoxCollider2D turnOff;
	
	public ParticleSystem showerWater;
	public ParticleSystem floorWater;
	
	public float startTime;
	
	public bool isWaterOn;
	
	private bool fall;
	
	private Vector3 originalScale;

	 // Use this for initialization

	 void Start () {
	 	fall = false;
		originalScale = basePosition.transform.localScale;
	 }
	 
	 void StartExternal(){
	 	handlerPressed(null, null);
	 }
	 
	 void ReleaseExternal(){
	 	handlerReleased(null, null);
	 }
	 
	 void handlerReleased(object sender, System.EventArgs e)
	{
		transform.position = basePosition.transform.position;
		if (shower!=null && !shower.snapped){
			
			if (target.position.y > floor.position.y){
				fall = true;
			}
			
		}
		isWaterOn = false;
		showerWater.Stop();
		floorWater.Stop();
		
		basePosition.transform.localScale=originalScale;
		
		
	}
	 
	 void handlerPressed(object Sender, System.EventArgs e)
	 {
	 	isWaterOn = true;
        showerWater.Play();
        
   		floorWater.maxParticles=10;
   		floorWater.Play();
   		startTime=Time.time;
   		
   		//scale up the base of the shower to indicate pressed state
   		basePosition.transform.localScale = 
   			new Vector3(scaleWhenPressValue, scaleWhenPressValue, basePosition.transform.localScale.z);
	 }
	 
	 // Update is called once per frame
	 void Update () {
		if (fall){
			target.position=new Vector3(target.position.x, target.position.y-0.1f, target.position.z);
		}
		//make the showerhead stay on the floor and not fall into it when dropped
		if (target.position.y <= floor.position.y + floor.GetComponent<BoxCollider2D>().size.y/2 + turnOff.size.y/2 ){
			fall=false;
		}
		 
		 //make it rain over the entire floor
		if (showerWater.isPlaying && (Time.time - startTime) > 10){
		 	floorWater.maxParticles=1000;
		}
		//position the showerhead so it does not go off the screen - also used for the water turnoff position
		 if (target.position.x + turnOff.size.x/2 > floor.position.x + floor.GetComponent<BoxCollider2D>().size.x/2){
		 	target.position=new Vector3(floor.position.x + floor.GetComponent<BoxCollider2D>().size.x/2 - turnOff.size.x/2, 
		 		target.position.y, target.position.z);
		 } else if (target.position.x - turnOff.size.x/2 < floor.position.x - floor.GetComponent<BoxCollider2D>().size.x/2+1){
		 	target.position=new Vector3(floor.position.x-floor.GetComponent<BoxCollider2D>().size.x/2 + turnOff.size.x/2+1, 
		 		target.position.y, target.position.z);
		 }
		 if (target.position.y + turnOff.size.y/2 > roof.position.y - roof.GetComponent<BoxCollider2D>().size.y/2){
		 	target.position=new Vector3(target.position.x, 
		 		roof.position.y - roof.GetComponent<BoxCollider2D>().size.y/2 - turnOff.size.y/2, target.position.z);
		 } else if (target.position.y - turnOff.size.y/2 <= floor.position.y + floor.GetComponent<BoxCollider2D>().size.y/2 ){
		 	target.position=new Vector3(target.position.x, 
		 		floor.position.y + floor.GetComponent<BoxCollider2D>().size.y/2 + turnOff.size.y/2, target.position.z);
		 }
	 }
}
