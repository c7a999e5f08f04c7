/*
 * A sidebar entry that loads sceneToLoad by way of the loading scene, and can also be triggered by
 * hovering. Awake greys out and disables the button when disableButton is set, and remembers the
 * background colour. Pointer enter starts a fade from a quarter-alpha copy of the Panel's chosen
 * colour up to the full colour, driven by Update. Pointer exit cancels the fade and restores the
 * colour. LoadScene logs an Amplitude event, hands the target to SceneLoader, then loads the
 * loading scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LoadSceneFromSidebar : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string sceneToLoad;
    private string _homesLoadingScreen = "HomesLoadingScene";
    private Image _buttonImage;
    public Button currentButton;
    public Image backgroundImage;

    private Color _originalColor;
    private Color _finalColor;
    private Color _initialColor;

    private const float _timeToChangeScene = 1.25f;
    private CUSTOM_ColoredObject _coloredObject;
    private bool _pressing;
    private float _timeElapsed;
    public bool disableButton;
    public bool autoLoadSceneOnRollover = false;
    // Use this for initialization

    private void Awake()
    {
        if (disableButton)
        {
            _buttonImage = currentButton.gameObject.GetComponent<Image>();
            _buttonImage.color = Color.gray;
        }
        currentButton.interactable = !disableButton;

        if (backgroundImage != null)
        {
            _originalColor = backgroundImage.color;
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (_pressing)
        {
            _timeElapsed += Time.deltaTime;
            // _timeElapsed divided by 1.25 gives the blend fraction; for example, 0.5 s gives 0.4
            // of the way. Color.Lerp clamps the fraction, so the colour holds at the final value
            // once the time has passed.
            backgroundImage.color = Color.Lerp(_initialColor, _finalColor, _timeElapsed / _timeToChangeScene);
            if (autoLoadSceneOnRollover && _timeElapsed >= _timeToChangeScene)
            {
                LoadScene();
                _timeElapsed = 0;
                _pressing = false;
            }
        }
    }

    public virtual void LoadScene()
    {
        

        //log event in amplitude
        Dictionary<string, object> eventProperties;
        eventProperties = new Dictionary<string, object>();
        eventProperties.Add("Method", "Sidebar");

        // The event name is "Enter " followed by sceneToLoad, with the Method property set to
        // Sidebar.
        Amplitude.Instance.logEvent("Enter " + sceneToLoad, eventProperties);

        SceneLoader.SetNextScene(sceneToLoad);

        Application.LoadLevel(_homesLoadingScreen);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        GameObject panel = GameObject.Find("Panel");

        // Entries whose background is already selected neither fade nor auto-load, and nothing
        // starts without a Panel object or a background image.
        if (panel != null && backgroundImage != null  && !backgroundImage.GetComponent<CUSTOM_ColoredObject>().isSelected)
        {
            _pressing = true;

            _finalColor = panel.GetComponent<CUSTOM_ColorButton>().ReturnNewColor();
            _initialColor = new Color(_finalColor.r, _finalColor.g, _finalColor.b, 0.25f);
        }

        
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        _pressing = false;
        _timeElapsed = 0;
        if (backgroundImage != null && !backgroundImage.GetComponent<CUSTOM_ColoredObject>().isSelected)
        {
            backgroundImage.color = _originalColor;
        }
    }
}
