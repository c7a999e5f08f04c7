/*
 * Drives room navigation for a set of arrow buttons. Each button counts its own taps and calls
 * ArrowClicked, which resets the other buttons and then slides the main camera toward a side room,
 * sends it back to the origin or loads a scene. Camera moves are iTween tweens named "open" and
 * "close", so a zoom event can halt them by name and snap the camera home.
 */
using UnityEngine;

public class ArrowController : MonoBehaviour {

	/// <summary>
	/// Only buttons in this array are reset by zoom events and by clicks on other buttons.
	/// </summary>
	public NavigateRoomButtons[] arrowButtons;
	public Color newColor;
	Camera _cam;
	CameraController _camControl;
	
	private float _xMove;
	private float _yMove;
	public float cameraMoveAmount = 8.0f;
	public enum Directions {Top, Bottom, Left, Right};
	// Use this for initialization
	void Start () {
		// Cached here and used by every handler below; CameraController supplies the origin
		// position.
		_cam = Camera.main;
		_camControl = _cam.GetComponent<CameraController>();
	}
	
	private void OnEnable(){
		ZoomEventManager.OnZoomClicked += ZoomHandler;
	}
	
	private void OnDisable(){
		ZoomEventManager.OnZoomClicked -= ZoomHandler;
	}
	
	/// <summary>
	/// Stopping only the named tweens leaves unrelated iTween animations running, while the camera
	/// jumps straight to the origin.
	/// </summary>
	private void ZoomHandler(){
		_cam.transform.position = _camControl.GetCameraOrigin();
		iTween.StopByName("open");
		iTween.StopByName("close");
		foreach(NavigateRoomButtons nr in arrowButtons){
			nr.SetOriginalColor();
			nr.numTaps = 0;
		}
	}
	
	/// <summary>
	/// The buttons own the tap counts; this method reads them and sets them to zero. Away from the
	/// origin, a count of 2 loads the button's LoadScene if it has one, and any other count sends
	/// the camera home in 0.2 s. At the origin, 1 slides to a side room and 2 loads the scene.
	/// </summary>
	public void ArrowClicked (NavigateRoomButtons button) {
		//turn off the colors of all the buttons that the player did not get
		foreach(NavigateRoomButtons nr in arrowButtons){
			if(nr.direction!=button.direction){
				nr.SetOriginalColor();
				nr.numTaps = 0;
			}
		}
		
		//in the case that the player hasn't reached the origin, return the player to the origin
		if(!_camControl.IsCameraAtOrigin()){
			if(button.numTaps != 2){
				iTween.Stop();
				TweenClose(0.2f, 0f);
				button.numTaps = 0;
			}
			else{
				button.spriteRenderer.color = newColor;
				if(button.numTaps == 1){
					MoveSideRoom(button.direction);
				}
				else if(button.numTaps == 2 && button.GetComponent<LoadScene>()!=null){
					iTween.Stop();
					button.GetComponent<LoadScene>().Load();
				}
			}
		}
		else{
			button.spriteRenderer.color = newColor;
			if(button.numTaps == 1){
				MoveSideRoom(button.direction);
			}
			else if(button.numTaps == 2 && button.GetComponent<LoadScene>()!=null){
				iTween.Stop();
				button.GetComponent<LoadScene>().Load();
			}
		}
	}
	
	/// <summary>
	/// Only one axis moves. For example, Left with cameraMoveAmount 8 moves x by -8 and leaves y
	/// and z unchanged.
	/// </summary>
	public void MoveSideRoom(NavigateRoomButtons.Directions direction){
		_xMove = 0;
		_yMove = 0;
		Vector3 newPos;
		
		switch(direction){
		case NavigateRoomButtons.Directions.Top:
			_yMove = cameraMoveAmount;
			break;
		
		case NavigateRoomButtons.Directions.Bottom:
			_yMove = -cameraMoveAmount;
			break;
			
		case NavigateRoomButtons.Directions.Left:
			_xMove = -cameraMoveAmount;
			break;
		
		case NavigateRoomButtons.Directions.Right:
			_xMove = cameraMoveAmount;
			break;
		}
		newPos = new Vector3(_cam.transform.position.x + _xMove, _cam.transform.position.y + _yMove, _cam.transform.position.z);
		iTween.MoveTo(_cam.gameObject, iTween.Hash("position", newPos, "time", .5f, "name", "open"));
		// Queued right away, this slides the camera back to the origin 3 s later unless a tap or
		// zoom stops it first.
		TweenClose(.5f, 3f);
	}
	
	public void TweenClose(float time, float delay){
		iTween.MoveTo(_cam.gameObject, iTween.Hash("position", _camControl.GetCameraOrigin(), "easeType", "easeOutBounce", "time", time, "delay", delay, "name", "close"));
	}
}
