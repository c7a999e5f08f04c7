/*
 * Starts a delayed change of scene through a loading scene when the object is tapped or panned, or
 * when Load is called. The gesture handlers only set a flag and a timestamp. Once the delay has
 * passed, FixedUpdate hands the target name to SceneLoader, stops tweens and loads the loading
 * scene.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;


public class LoadScene : MonoBehaviour {

	public string sceneToLoad;
	public float timeDelay;
	public ScreenshotManager screenManage;
	public bool isTouchable = true;

	private CameraController _camControl;
	private bool doLoad;
	private float time;

	private string homesLoadingScreen;

	// Use this for initialization
	void Start () {

		_camControl = Camera.main.GetComponent<CameraController>();
	}

	protected virtual void OnEnable(){

		if(isTouchable){

			GetComponent<TapGesture>().Tapped += sceneHandler;


			if(GetComponent<PanGesture>() != null){
				GetComponent<PanGesture>().PanCompleted += HandlePanned;
			}
		}

		homesLoadingScreen = "HomesLoadingScene";
	}

	void OnDisable () {

		if(isTouchable){

			GetComponent<TapGesture>().Tapped -= sceneHandler;
			
			if(GetComponent<PanGesture>() != null){
				GetComponent<PanGesture>().PanCompleted -= HandlePanned;
			}

		}
		
	}

	protected virtual void sceneHandler(object sender, System.EventArgs e)
	{
		// Loading starts only when there is no CameraController or it sits at index 0, and no
		// picture is added; at index 0 with a picture added, LeavingRoom is called instead.
		if(_camControl == null || _camControl.GetCurrentIndex() == 0){
			if(screenManage == null || !screenManage.IsPictureAdded()){
				doLoad = true;
				time = Time.time;
				return;
			}
		}

		if(_camControl == null || _camControl.GetCurrentIndex() == 0)
		{
			if(screenManage.IsPictureAdded())
			{	screenManage.LeavingRoom();	
			}
		}
	}

	protected void HandlePanned(object sender, System.EventArgs e)
	{

		if(_camControl == null || _camControl.GetCurrentIndex() == 0){
			if(screenManage == null || !screenManage.IsPictureAdded()){
				doLoad = true;
				time = Time.time;
				return;
			}
		}

		if(_camControl == null || _camControl.GetCurrentIndex() == 0)
		{
			if(screenManage.IsPictureAdded())
			{	screenManage.LeavingRoom();		
			}
		}
		
	}

	void FixedUpdate () {
		if(doLoad){
			float t = Time.time - time;
			// The load fires in the window from timeDelay to timeDelay + 0.5 seconds after the
			// request; with a delay of 1, that is between 1 and 1.5 seconds.
			if(t>=timeDelay && t <=(timeDelay + 0.5f)){
				doLoad = false;
				iTween.Stop();
				SceneLoader.SetNextScene(sceneToLoad);
				Application.LoadLevel(homesLoadingScreen);
			}
		}
	}

	public void Load(){
		doLoad = true;
		time = Time.time;
	}

}
