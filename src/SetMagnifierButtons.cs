using UnityEngine;
using TouchScript.Gestures;
using System.Runtime;

public class SetMagnifierButtons : MonoBehaviour {
	public float pixelsToUnitsDefault = 100f;
	public bool positionSpriteInStart = true;
	public SpriteRenderer plusButtonInactive;
	public SpriteRenderer minusButtonInactive;
	public SpriteRenderer background;
	public SpriteRenderer navArrowsUnclicked;
	MagnifyingGlassHandler _magHandle;
	Camera _magCamera;
	Camera _mainCamera;
	float _spacing = 20f;
	float _spaceBetweenButtons = 10f;
	float _pixelPerfectOrthoSize;
	float _scaledSize;
	float _screenHeight;
	float _screenWidth;
	Vector3 _plusLocation;
	Vector3 _minusLocation;

	// Use this for initialization and Fits the magnifier in screen height
	void Start () {
		//want the size of the background of the magnifier buttons to be smaller than the sprite draw class
		background.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
		_magCamera = GetComponent<Camera>();
		_mainCamera = Camera.main;
		//position the camera at the same position as the main camera, need by iphone 5 for choppy coords conversion
		transform.position = _mainCamera.transform.position;
		_magCamera.orthographicSize = _mainCamera.orthographicSize;
		_magHandle = plusButtonInactive.GetComponent<MagnifyingGlassHandler>();
		//calculate size of the screen in cam bounds
		_screenHeight = _mainCamera.orthographicSize * 2f;
		_screenWidth = _screenHeight * (float) Screen.width / (float) Screen.height;
		//camera will take up the half the height of the real screen size at pixel perfect size (0.01)
		//good for non-retina display, if not then need to scale the sprite down as well
		_pixelPerfectOrthoSize = Screen.height / 2f * 0.01f;
		//could also be orthographic size
		if(Screen.width < 800) {
			_scaledSize = 2f;
		}
		else {
			_scaledSize = _mainCamera.orthographicSize / _pixelPerfectOrthoSize;
		}

		if(GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPad || GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone5) {
			_spacing = 15f;
		    _spaceBetweenButtons = 20f;
		}
		else if(GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6) {
			//We do not have design for iphone6 yet so we use standard sizing at the end 
			print("We do not have design for iphone6 yet!");
		}
		else if(GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6Plus) {
			//We do not have design for iphone6+ yet so we use standard sizing at the end 
			print("We do not have design for iphone6+ yet!");
		}
		else if(GetDeviceType.GetGeneralDevice() == GetDeviceType.GeneralDeviceType.iPadDevice) {
			_spacing = 20f;
		}

		if(positionSpriteInStart) {
			_plusLocation = ResizeButtons(plusButtonInactive, 0, 0f, 0f, true);
			_minusLocation = ResizeButtons(minusButtonInactive, 1, 0f, _spaceBetweenButtons, true);
			ResizeButtons(background, 1, 7f, 21f + _spaceBetweenButtons, true);
			background.transform.position = _minusLocation;
			if(navArrowsUnclicked != null) {
				ResizeButtons(navArrowsUnclicked, 0, 0f, 0f, false);
			}
		}
	}

	private Vector3 ScaleSpriteSize(SpriteRenderer sprite, float scaleSize) {
		return new Vector3(sprite.transform.localScale.x * scaleSize, sprite.transform.localScale.y * scaleSize, sprite.transform.localScale.z);
	}
			
	void OnEnable() {
		ZoomButtonSwapperManager.RemoveZoomButton += RemoveButtonHandler;
		ZoomButtonSwapperManager.AddZoomButton += AddButtonHandler;
		PlaceSpritesManagerUI.PlaceSprite += PlaceSpriteHandler;
	}

	void OnDisable() {
		ZoomButtonSwapperManager.RemoveZoomButton -= RemoveButtonHandler;
		ZoomButtonSwapperManager.AddZoomButton -= AddButtonHandler;
		PlaceSpritesManagerUI.PlaceSprite -= PlaceSpriteHandler;
	}

	void RemoveButtonHandler() {
		_magHandle.SetEnable(false, true);
		plusButtonInactive.gameObject.SetActive(false);
		minusButtonInactive.transform.position = _plusLocation;
	}

	void AddButtonHandler() {
		_magHandle.SetEnable(true, false);
		plusButtonInactive.gameObject.SetActive(true);
		minusButtonInactive.transform.position = _minusLocation;
	}

	//update magnifier sprites on retina display
	void PlaceSpriteHandler() {
		_plusLocation = ResizeButtons(plusButtonInactive, 0, 0f, 0f, true);
        _minusLocation = ResizeButtons(minusButtonInactive, 1, 0f, _spaceBetweenButtons, true);
        ResizeButtons(background, 1, 7f, 21f + _spaceBetweenButtons, true);
        background.transform.position = _minusLocation;
        if(navArrowsUnclicked != null) {
            ResizeButtons(navArrowsUnclicked, 0, 0f, 0f, false);
        }
	}

	public Vector3 ResizeButtons(SpriteRenderer spriteRend, int positionOnY, float xOffset, float yOffset, bool topRight) {
		//calculate scale size of magnifier buttons, do the same no matter the device
        float pixelsToUnits = spriteRend.sprite.textureRect.height / spriteRend.bounds.size.y;
        float heightPixels = spriteRend.sprite.rect.height / pixelsToUnits;
        float widthPixels = spriteRend.sprite.rect.width / pixelsToUnits;
        spriteRend.transform.localScale = ScaleSpriteSize(spriteRend, _scaledSize);
        float newWidth = widthPixels * _scaledSize;
        print("new width = " + newWidth);
        float newHeight = heightPixels * _scaledSize;
        float widthOfCameraPercentageBounds = newWidth/_screenWidth/2;
        float heightOfCameraPercentageBounds = newHeight/_screenHeight/2;
        float xBuffer = (_spacing + xOffset) / pixelsToUnitsDefault * _scaledSize/_screenWidth;
        float yBufferTop = _spacing / pixelsToUnitsDefault * _scaledSize / _screenHeight;
        float yBufferBottom = (_spacing + yOffset) / pixelsToUnitsDefault * _scaledSize / _screenHeight;
        float xPosition = 1 - widthOfCameraPercentageBounds - xBuffer;
        float yPosition = 0;
        if(topRight) {
            yPosition = 1 - heightOfCameraPercentageBounds - yBufferTop - positionOnY * 2 * heightOfCameraPercentageBounds - positionOnY * yBufferBottom;
        }
        else {
            yPosition = 0 + heightOfCameraPercentageBounds + yBufferTop + positionOnY * 2 * heightOfCameraPercentageBounds + positionOnY * yBufferBottom;
        }
        //place the sprite at the calculated position along the right edge of the screen
        Vector3 newSizePositionViewport = new Vector3(xPosition, yPosition, 1);
        spriteRend.transform.position = _mainCamera.ViewportToWorldPoint(newSizePositionViewport);
		return spriteRend.transform.position;
	}
}
