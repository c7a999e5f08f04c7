/*
 * At Awake, picks from spriteArray the sprite named after the first sprite's base name plus a
 * suffix chosen by device type. By default it assigns that sprite to this object's SpriteRenderer.
 * Subclasses can override ChangeRenderer to use the choice in another way, and GetFinalSprite
 * exposes it. An empty array skips all of this and leaves the renderer untouched.
 */
using UnityEngine;

public class SwapSpritesForDevices : MonoBehaviour {
    public Sprite[] spriteArray;
    public bool changeRenderer = true;

    protected Sprite _finalSprite;
    protected SpriteRenderer _spriteRend;

    private string _spriteLoc;
    private string _spriteName;

    protected void Awake() {
        _spriteRend = GetComponent<SpriteRenderer>();

        if(spriteArray.Length > 0) {
            // The base name comes from the first sprite: "sofa@2x~iphone" has '~' at index 7 and
            // '@' at index 4, so it becomes "sofa", while "sofa~ipad" has no '@' three places back
            // and also becomes "sofa"; names without '~' are used unchanged.
            _spriteName = spriteArray[0].name;

            //remove the extension for the name if it exists
            if(_spriteName.Contains("~")) {
                //if tilda exist, check if the "2x" if it does then remove it too
                int i = _spriteName.IndexOf("~");

                // The i >= 3 check keeps the lookback inside the string for short names.
                if(i >= 3 && _spriteName[i - 3] == '@') {
                    _spriteName = _spriteName.Substring(0, i - 3);
                }
                else {
                    _spriteName = _spriteName.Substring(0, i);
                }
            }

            // Both iPhone 4 and 5 types, and the iPhone 6 and 6 Plus types, take the "@2x~iphone"
            // suffix; iPad Retina and any device not listed take "@2x~ipad", and plain iPad takes
            // "~ipad".
            if(GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone4
                || GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone5) {
                _spriteName += "@2x~iphone";
            }
            else if(GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPadRetina) {
                _spriteName += "@2x~ipad";
            }
            else if(GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPad) {
                _spriteName += "~ipad";
            }
            else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6) {
                _spriteName += "@2x~iphone";
            }
            else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6Plus) {
                _spriteName += "@2x~iphone";
            }
            else {
                _spriteName += "@2x~ipad";
            }

            // A later duplicate name wins, and with no match _finalSprite stays null, so
            // ChangeRenderer would clear the renderer's sprite.
            foreach(Sprite s in spriteArray) {
                if(s.name == _spriteName) {
                    _finalSprite = s;
                }
            }

            if(changeRenderer) {
                ChangeRenderer();
            }
        }
    }
    public Sprite GetFinalSprite() {
        return _finalSprite;
    }
    protected virtual void ChangeRenderer() {
        _spriteRend.sprite = _finalSprite;
    }
}
