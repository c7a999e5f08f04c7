/*
 * Extends SwapSpritesForDevices to put the device-chosen sprite on this Image and optionally shift
 * the image vertically. Awake runs the base Awake first, then picks a spacing from the detailed
 * device type and halves it when half is set. It scales the spacing by screen height against
 * originalHeight and subtracts the result from the world-space y. ChangeRenderer then assigns the
 * inherited _finalSprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResizeReposition : SwapSpritesForDevices
{
    public bool reposition = true;
    public bool half;
    public float originalHeight = 1536;
    private RectTransform _rectTrans;
    private Image _currentImage;
    private float _spacing;
    private float _pixelPerfectOrthoSize;
    private float _scaledSize;
    private float _screenHeight;
    private float _screenWidth;
    private Vector3 _imageOrigin;

    void Awake()
    {
        base.Awake();

        float heightDivide = originalHeight / Screen.height;
        _currentImage = GetComponent<Image>();
        _rectTrans = GetComponent<RectTransform>();
        _imageOrigin = _rectTrans.position;

        if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone4 || GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone5)
        {
            _spacing = -5f;
        }
        else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPadRetina)
        {
            _spacing = 0f;
        }
        else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPad)
        {
            _spacing = 10f;
        }
        else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6)
        {
            print("We do not have this asset yet for iPhone6!");
        }
        else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6Plus)
        {
            print("We do not have this asset yet for iPhone6+!");
        }
        else
        {
            _spacing = 20F;
        }


        if(reposition)
        {
            if (half)
            {
                _spacing = _spacing / 2;
            }

            // spacing / (originalHeight / Screen.height) equals spacing * Screen.height /
            // originalHeight. For example, iPad spacing 10 on a 768-pixel-high screen with
            // originalHeight 1536 moves the image down 5. The negative iPhone4/iPhone5 spacing
            // moves it up.
            _rectTrans.position = new Vector3(_imageOrigin.x, (_imageOrigin.y - (_spacing / heightDivide)), _imageOrigin.z);
        }

        ChangeRenderer();
    }
    protected override void ChangeRenderer()
    {
        _currentImage.sprite = _finalSprite;
    }
}
