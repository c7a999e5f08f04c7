/*
 * Slides a sidebar open and closed with iTween and plays a key-turn animation on the key button
 * that matches the device. Awake hides either the iPad or the iPhone button pair according to
 * GetDeviceType's general device type, defaulting to showing the iPad pair, and takes the Animator
 * from the visible key. Start records this object's x as the closed position, moves the object to
 * x 0, and sets the animator's playback time. OpenTray compares rectTrans's x with that recorded x
 * to choose a direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlideSideBar : MonoBehaviour {

    public RectTransform rectTrans;
    public Button openButton;
    public Image keyButton;

    public Button openButtonIphone;
    public Image keyButtonIphone;

    private Animator animator;
    private float xOrigin;
    private bool _isIpad = true;

    // Use this for initialization
    void Awake()
    {
        if(GetDeviceType.GetGeneralDevice() == GetDeviceType.GeneralDeviceType.iPadDevice)
        {
            openButtonIphone.gameObject.SetActive(false);
            keyButtonIphone.gameObject.SetActive(false);
            animator = keyButton.GetComponent<Animator>();
            _isIpad = true;
        }
        else if (GetDeviceType.GetGeneralDevice() == GetDeviceType.GeneralDeviceType.iPhoneDevice)
        {
            openButton.gameObject.SetActive(false);
            keyButton.gameObject.SetActive(false);
            animator = keyButtonIphone.GetComponent<Animator>();
            _isIpad = false;
        }
        else
        {
            openButtonIphone.gameObject.SetActive(false);
            keyButtonIphone.gameObject.SetActive(false);
            animator = keyButton.GetComponent<Animator>();
            _isIpad = true;
        }
        
        
    }

    void Start () 
    {
	    xOrigin = transform.GetPositionX();
        transform.SetPositionX(0);

        animator.playbackTime = 0.75f;
	}

    public void OpenTray()
    {
        // Any x other than xOrigin, including one partway through a slide, sends the tray back to
        // xOrigin.
        if(rectTrans.position.x == xOrigin)
        {
            Vector3 region = new Vector3(0, rectTrans.position.y, rectTrans.position.z);

            // After 0.75 s, iTween sends ButtonInteract to rectTrans's GameObject, which returns
            // the key animator to its Default state.
            iTween.MoveTo(rectTrans.gameObject, iTween.Hash("position", region, "time", 0.75f, "oncomplete", "ButtonInteract"));

            if(_isIpad)
            {
                animator.Play("KeyTurn");
            }
            else
            {
                animator.Play("KeyTurnIphone");
            }
        }
        else
        {
            Vector3 region = new Vector3(xOrigin, rectTrans.position.y, rectTrans.position.z);

            iTween.MoveTo(rectTrans.gameObject, iTween.Hash("position", region, "time", 0.75f, "oncomplete", "ButtonInteract"));

            if (_isIpad)
            {
                animator.Play("KeyTurn");
            }
            else
            {
                animator.Play("KeyTurnIphone");
            }
        }
    }

    private void ButtonInteract()
    {
        animator.Play("Default");
    }
}
