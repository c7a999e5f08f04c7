using UnityEngine;

/// <summary>
/// for some reason the magnification glass sprites were not updating for the retina. We had to create 
/// a delegate and an event to make sure that the sprites were properly displayed on the ui.
/// </summary>
public class PlaceSpritesManagerUI : MonoBehaviour {
	private TapMagnifiers _plusMag;
	private TapMagnifiers _minusMag;
	private SpriteRenderer _plusRend;
	private SpriteRenderer _minusRend;
	private bool _firstTime = true;
	public delegate void PlaceSprites();
	public static event PlaceSprites PlaceSprite;
	// Use this for initialization
	void Start () {
		_plusMag = GameObject.Find("plus_button").GetComponent<TapMagnifiers>();
		_minusMag = GameObject.Find("minus_button").GetComponent<TapMagnifiers>();
		_plusRend = _plusMag.GetComponent<SpriteRenderer>();
		_minusRend = _minusMag.GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if((_plusRend.sprite != null) && (_minusRend.sprite != null) && _firstTime) {
			PlaceSprite();
			_firstTime = false;
		}
	}
}
