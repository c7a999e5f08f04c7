using UnityEngine;

//Fits the side room sprites in the screen height or width and places them just outside the screen
public class SetSideRoomLocations : MonoBehaviour {
	
	public SpriteRenderer leftRoom;
	public SpriteRenderer rightRoom;
	public SpriteRenderer topRoom;
	public SpriteRenderer bottomRoom;
	float pixelPerfectOrthoSize;
	float scaledSize;
	float screenHeight;
	float screenWidth;
	float _pixelsToUnits = 100; 


	// Use this for initialization
	void Start () {
		screenHeight = Camera.main.orthographicSize * 2;
		screenWidth = screenHeight * (float) Screen.width / (float) Screen.height;
	
		pixelPerfectOrthoSize = (Screen.height / 2f) * 0.01f;
		scaledSize = Camera.main.orthographicSize / pixelPerfectOrthoSize;
		ResizeRooms();
	}
	void ResizeRooms() {
		if(leftRoom != null) {
			float[] _sideSize = ScaleSpriteSizeToScreen(leftRoom, false);
			Vector3 _left = new Vector3(-_sideSize[0], 0.5f, 10f);
			leftRoom.transform.position = Camera.main.ViewportToWorldPoint(_left);
		}
		if(rightRoom != null) {
			float[] _sideSize = ScaleSpriteSizeToScreen(rightRoom, false);
			Vector3 _right = new Vector3(1 + _sideSize[0], 0.5f, 10f);
			rightRoom.transform.position = Camera.main.ViewportToWorldPoint(_right);
		}
		if(topRoom != null) {
			float[] _sideSize = ScaleSpriteSizeToScreen(topRoom, true);
			Vector3 _top = new Vector3(0.5f, 1 + _sideSize[1], 10f);
			topRoom.transform.position = Camera.main.ViewportToWorldPoint(_top);
		}
		if(bottomRoom != null) {
			float[] _sideSize = ScaleSpriteSizeToScreen(bottomRoom, true);
			Vector3 _bottom = new Vector3(0.5f, -_sideSize[1], 10f);
			bottomRoom.transform.position = Camera.main.ViewportToWorldPoint(_bottom);
		}
	}
	float[] ScaleSpriteSizeToScreen(SpriteRenderer spriteRend, bool scaleHorizontal) {
		//width and height of sprite in 2d
        float heightInPixelsSprite = spriteRend.sprite.textureRect.height / _pixelsToUnits;
        float widthInPixelsSprite =spriteRend.sprite.textureRect.width / _pixelsToUnits;
        float pixelsToUnits = 0;
        if(scaleHorizontal) {
			pixelsToUnits = screenWidth / widthInPixelsSprite;
		}
		else {
			pixelsToUnits = screenHeight / heightInPixelsSprite;
		}
		//scale sprite so it takes up the whole height or width of the screen
        spriteRend.transform.localScale = new Vector3 (spriteRend.transform.localScale.x * pixelsToUnits, spriteRend.transform.localScale.y * pixelsToUnits, spriteRend.transform.localScale.z);
       	//scale sprite bounds based on sprite size
        float newPixelSizeInWorldUnitsWidth = widthInPixelsSprite * pixelsToUnits;
        float newPixelSizeInWorldUnitsHeight= heightInPixelsSprite * pixelsToUnits;
        //retrieve scalar of height and width in camera bounds
        float widthOfCameraPercentageBounds = newPixelSizeInWorldUnitsWidth / screenWidth / 2;
        float heightOfCameraPercentageBounds = newPixelSizeInWorldUnitsHeight / screenHeight / 2; 
		float[] bounds = {widthOfCameraPercentageBounds, heightOfCameraPercentageBounds};
        return bounds;
	}
	Vector3 ScaleSpriteSize(SpriteRenderer sprite, float scaleSize) {
		return new Vector3(sprite.transform.localScale.x * scaleSize, sprite.transform.localScale.y * scaleSize, sprite.transform.localScale.z);
	}
}
