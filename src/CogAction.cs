/*
 * Toggles a tray and its interior objects with a cog button, moving a marker dot and rotating the
 * cog with iTween. Start records the dot's anchored position as _origin and shows everything,
 * matching isOpen's initial true. PressCog alternates between two states. Open shows the objects,
 * puts the dot trayHeight below the origin and turns the cog to 0 degrees. Closed hides them,
 * returns the dot and turns the cog to 180 degrees.
 */
using UnityEngine;

public class CogAction : MonoBehaviour
{
    public GameObject trayObject;
    public GameObject interiorObjects;
    public RectTransform movingDot; 
    public float trayHeight = 250;
    bool isOpen = true;
    Vector2 _origin;
    Vector2 _verticalPos;
    float _verticalWidth;

    // Use this for initialization
    void Start()
    {
        _origin = movingDot.anchoredPosition;
        trayObject.SetActive(true);
        interiorObjects.SetActive(true);
        // For example, an origin y of 100 with trayHeight 250 puts the dot at -150 while the tray
        // is open.
        movingDot.anchoredPosition = new Vector2(movingDot.anchoredPosition.x, _origin.y - trayHeight);
    }

    public void PressCog()
    {
        if (!isOpen)
        {
            
            trayObject.SetActive(true);
            interiorObjects.SetActive(true);
            movingDot.anchoredPosition = new Vector2(movingDot.anchoredPosition.x, _origin.y - trayHeight);
            iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 1.25f));
        }
        else
        {
            trayObject.SetActive(false);
            interiorObjects.SetActive(false);
            movingDot.anchoredPosition = new Vector2(movingDot.anchoredPosition.x, _origin.y);
            iTween.RotateTo(gameObject, iTween.Hash("z", 180, "time", 1.25f));
        }  

        isOpen = !isOpen;  
    }
}
