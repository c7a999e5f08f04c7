/*
 * Fits a side tray to the full screen height and computes two positions for it: one just off the
 * left edge, where it starts, and one flush with that edge. Other code reads these through
 * GetTrayOrigin and GetTrayFinal. Start derives the screen size in world units from the camera;
 * ResizeTray then scales the bar, computes both positions and pins the opener sprite near the
 * top-left.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tray : MonoBehaviour {

	public Camera mainCamera;
	public Transform sideBar;
	public SpriteRenderer sideBarSprite;
	public Transform touchOpen;
	public SpriteRenderer touchOpener;
	public Transform child;
	float pixelPerfectOrthoSize;
	float scaledSize;
	float screenHeight;
	float screenWidth;
	public float pixelsToUnits = 100;
	Vector3 sideBarOriginPos;
	Vector3 sideBarFinalPos;
	
	// Use this for initialization
	void Start () {
		screenHeight = mainCamera.orthographicSize * 2;
		screenWidth = screenHeight * (float) Screen.width / (float) Screen.height;
	
		pixelPerfectOrthoSize = (Screen.height / 2f) * (1/pixelsToUnits);
		// With orthographic size 5, a 640-pixel-high screen and 100 pixels per unit,
		// pixelPerfectOrthoSize is 3.2 and scaledSize is 1.5625.
		scaledSize = mainCamera.orthographicSize / pixelPerfectOrthoSize;
		Debug.Log(scaledSize);
		ResizeTray();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ResizeTray() {
		float sideBarHeightPixels = sideBarSprite.sprite.rect.height/pixelsToUnits;
        // This height scale makes the bar span the screen: a 512-pixel sprite is 5.12 units, so on
        // a 10-unit screen scale is about 1.95. The width uses scaledSize instead, so the scaling
        // isn't uniform.
        float scale = screenHeight/sideBarHeightPixels;
		ChangeParentScale(sideBar, scaledSize, scale);
        float sideBarWidthPixels = sideBarSprite.sprite.rect.width/pixelsToUnits;
        float widthSideBar = sideBarWidthPixels * scaledSize;
        // Half the bar's width as a fraction of the viewport; centring at this x puts a
        // centre-pivoted bar flush with the left edge, and the negative value hides it just past
        // that edge.
        float widthOfCameraPercentageBoundsSideBar = widthSideBar/screenWidth/2;
        Vector3 newSizePositionViewportFinal = new Vector3(widthOfCameraPercentageBoundsSideBar, 0.5f, 9);
		Vector3 newSizePositionViewportOrigin = new Vector3(-widthOfCameraPercentageBoundsSideBar, 0.5f, 9);
		sideBarOriginPos = mainCamera.ViewportToWorldPoint(newSizePositionViewportOrigin);
		sideBarFinalPos = mainCamera.ViewportToWorldPoint(newSizePositionViewportFinal);
		sideBarSprite.transform.position = sideBarOriginPos;
		float[] _sideSize = PositionInSpace(touchOpener, scaledSize, pixelsToUnits);
		// Puts the opener against the left edge with its top at 90% of the screen height.
		Vector3 touchOpenerFinalPos = new Vector3(_sideSize[0], 0.9f - _sideSize[1], 9);
		touchOpener.transform.position = mainCamera.ViewportToWorldPoint(touchOpenerFinalPos);
	}
	 void ChangeParentScale(Transform spriteRend, float scaleSize, float scaleToApply) {
		// Children are gathered into a list first and then detached, so the bar can be rescaled
		// without stretching them; assigning parent keeps each child's world transform, and the
		// children are reattached afterwards.
		List<Transform> childArr = new List<Transform>();
		foreach(Transform child in spriteRend) {
			childArr.Add(child);
		}
		foreach(Transform child in childArr) {
			child.parent = null;
			print(child.name);
		}
		spriteRend.transform.localScale = new Vector3 (spriteRend.transform.localScale.x * scaleSize, spriteRend.transform.localScale.y * scaleToApply, 1);
		foreach(Transform child in childArr) {
			child.parent = spriteRend;
		}
	}
	//get the size of the sprite as a fraction of the camera bounds
	float[] PositionInSpace(SpriteRenderer spriteRend, float scale, float pixelsToUnits) {
        float widthInPixelsSprite = spriteRend.sprite.rect.width / pixelsToUnits;
        float heightInPixelsSprite = spriteRend.sprite.rect.height / pixelsToUnits;
        float pixelSizeInWorldUnitsWidth = widthInPixelsSprite;
        float pixelSizeInWorldUnitsHeight = heightInPixelsSprite;
        float widthOfCameraPercentageBounds = pixelSizeInWorldUnitsWidth / screenWidth / 2;
        float heightOfCameraPercentageBounds = pixelSizeInWorldUnitsHeight / screenHeight / 2;
        float[] returnVal = {widthOfCameraPercentageBounds, heightOfCameraPercentageBounds};
		return returnVal;
	}
	public Vector3 GetTrayOrigin() {
		// Holds the value set in Start; before Start runs it is a zero vector.
		return sideBarOriginPos;
	}
	public Vector3 GetTrayFinal() {
		return sideBarFinalPos;
	}
}
