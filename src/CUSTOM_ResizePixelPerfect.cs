/*
 * Rescales a device-specific sprite so it keeps a consistent size on screen, then can place it at
 * the camera's center or at a viewport point.
 */
using UnityEngine;

public class CUSTOM_ResizePixelPerfect : SwapSpritesForDevices {

	public Vector3 viewportCoords;
	public bool centerOnScreen;
	public bool viewportReposition;


	private MagnifyingGlassHandler _magHandle;
	private Camera _mainCamera;
	/// <summary>
	/// Orthographic size at which one screen pixel equals 0.01 world units.
	/// </summary>
	private float _pixelPerfectOrthoSize;
	private float _scaledSize;
	private float _aspectRatioMultiplier = 1f;

	void Awake() {
		base.Awake();
		_mainCamera = Camera.main;
		ScaleSprite();
		if (centerOnScreen) {
			CenterOnCamera();
		}
		if (viewportReposition) {
			// Runs after CenterOnCamera, so when both flags are set the viewport position
			// overrides the centering.
			ViewportReposition();
		}
	}

	private void ScaleSprite() {
		// Example: a 1536-pixel-tall screen gives 7.68. With a camera orthographic size of 5,
		// _scaledSize is about 0.651.
		_pixelPerfectOrthoSize = Screen.height / 2f * 0.01f;
		_scaledSize = _mainCamera.orthographicSize / _pixelPerfectOrthoSize;
		// The x scale sets both x and y, so the sprite becomes uniformly scaled. z is left
		// unchanged.
		var newScale = _spriteRend.transform.localScale.x * _scaledSize;
		_spriteRend.transform.localScale = new Vector3(newScale, newScale, _spriteRend.transform.localScale.z);

		if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPadMini) {
			// On this device only, ViewportReposition multiplies the x it computes by this factor.
			// The y is unaffected.
			_aspectRatioMultiplier = 1.421875f;
		}
	}

	private void CenterOnCamera() {
		transform.position = new Vector3(_mainCamera.transform.position.x, _mainCamera.transform.position.y, transform.position.z);
	}

	private void ViewportReposition() {
		// viewportCoords.z is passed to ViewportToWorldPoint as the distance from the camera.
		transform.position = new Vector3( Camera.main.ViewportToWorldPoint(viewportCoords).x * _aspectRatioMultiplier, Camera.main.ViewportToWorldPoint(viewportCoords).y, transform.position.z);
	}
} 
