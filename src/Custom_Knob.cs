using UnityEngine;

public class Custom_Knob: ActionEvent {

	public float maxDegree;
	public float minDegree;
	public float rotDegree= 15f;


	//rotate the knob about 15deg per click
	public override void OnEvent() {
				
		bool dir= (rotDegree> 0f) ? true : false;

		Debug.Log(transform.localRotation.eulerAngles.z);
		
		//check the rot sign and decrease/increase acc to gelher
		
		//(CCW)
		if(dir){
			if(transform.localRotation.eulerAngles.z < maxDegree){
				transform.Rotate(new Vector3(0, 0, rotDegree));
			}
		}

		//(CW)
		else{
			if(transform.localRotation.eulerAngles.z > minDegree){
				transform.Rotate(new Vector3(0, 0, rotDegree));
			}
		}
		
	}
}
