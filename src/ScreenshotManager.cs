using UnityEngine;

//This class keeps track of the screenshot of a room wheter it is open or not.
//This script is essentially is a message system. You can use it from a different script where you use the safetouchscreen or directly on stuff that should only execute after a picture has been added. Just add ScreenshotManager.PictureAdded(); when a picture is added on the scene and ScreenshotManager.LeavingRoom() when leaving a room.
public class ScreenshotManager : MonoBehaviour {
    public delegate void TakeScreenCapture();
    private bool _pictureAdded;
    private bool _leavingRoom;
    public static event TakeScreenCapture RoomExitCapture;
    private bool _firstTime = true;
	
	// Update is called once per frame
	void Update () {
        if((_pictureAdded && _leavingRoom) && _firstTime) {
                if (RoomExitCapture != null) RoomExitCapture();
                _firstTime = false;
        }
	}


    public void PictureAdded() {
        _pictureAdded = true;
    }
    public void LeavingRoom() {
        _leavingRoom = true;
    }

    public bool IsPictureAdded() {
        return _pictureAdded;
    }
}
