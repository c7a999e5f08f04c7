using UnityEngine;
using TouchScript.Gestures;
using System;
using System.Collections.Generic;

//this is a Generic script
//on press if touched then we turn our ray cast off and on release we turn it back on

public class RaycastAfterRelease : MonoBehaviour
{

    //Note Needs Rigidbody on Itself for press and release
    //Needs Bounds object for collisions

    //This script turns off collision on the colliders listed in collider for when this is pressed


    //names for our collisions so our raycast knows what to stop on
    //DO NOT CHANGE NONCOLLISION
    public string nonCollision = "NonCollision";
    public string throwLayer = "Throw";

    //the object with colliders
    public GameObject colliders;
    private SpriteRenderer renderer;
    private Vector3 originalScale;
    private Dictionary<Transform, Vector3> originalScales = new Dictionary<Transform, Vector3>();
    public int topLayer = 30;
    public float newScale = 1.2f;
    public bool backToOrderOnRelease = true;


    //start off not pressed
    public bool pressed;
    protected bool scaleOnPress = true;


    protected virtual void Start()
    {
        //if we didn't attach the colliders manually find them in scene

        if (!colliders)
        {
            colliders = GameObject.Find("FloorTriggers");
        }
    }

    //attach listeners
    private void OnEnable()
    {
        if (GetComponent<PressGesture>() != null) GetComponent<PressGesture>().Pressed += handlerPressed;
        if (GetComponent<ReleaseGesture>() != null) GetComponent<ReleaseGesture>().Released += handlerReleased;
    }

    //take away listeners
    private void OnDisable()
    {
        if (GetComponent<PressGesture>() != null) GetComponent<PressGesture>().Pressed -= handlerPressed;
        if (GetComponent<ReleaseGesture>() != null) GetComponent<ReleaseGesture>().Released -= handlerReleased;
    }

    protected virtual void Update()
    {

    }

    //gestures for when press anywhere
    //tag in case need it
    protected virtual void handlerPressed(object sender, EventArgs e)
    {
        pressed = true;

        //turn onto layer that won't collide with anything
        gameObject.layer = LayerMask.NameToLayer(nonCollision);
        foreach (Transform t in GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = LayerMask.NameToLayer(nonCollision);

            //on press card that is supposed to scale
            if (scaleOnPress)
            {
                renderer = t.GetComponent<SpriteRenderer>();
                if(renderer)
                {
                    originalScale = t.localScale;
                    originalScales[t] = t.localScale;
                    // X and Y are default 1.2 same as scale on press on AnyObjectScalerHandler
                    t.localScale = new Vector3(newScale, newScale, 1);
                    renderer.sortingOrder += topLayer;
                }

            }

        }

        //turn off gravity so doesn't respond to gravity
        Rigidbody getRigidBodyChild = GetComponentInChildren<Rigidbody>();
        if(getRigidBodyChild)
        {
            getRigidBodyChild.useGravity = false;
        }

        //turn off collider box so can collide with it
        if (colliders.GetComponentsInChildren<BoxCollider>() == null)
            return;
        foreach (BoxCollider getBox in colliders.GetComponentsInChildren<BoxCollider>() )
        {
            if(getBox)
            {
                getBox.enabled = false;
                getBox.isTrigger = false;
            }
            
        }

    }//end handlerPressed

    //on releasing back to regular
    protected virtual void handlerReleased(object sender, EventArgs e)
    {
        pressed = false;

        //turn onto layer that will collide with whatever is lower
        gameObject.layer = LayerMask.NameToLayer(throwLayer);
        foreach (Transform t in GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = LayerMask.NameToLayer(throwLayer);

            //on press card that is supposed to scale
            if (scaleOnPress)
            {
                renderer = t.GetComponent<SpriteRenderer>();
                if (renderer)
                {
                    t.localScale = originalScales.ContainsKey(t) ? originalScales[t] : originalScale;
                    if(backToOrderOnRelease)
                    renderer.sortingOrder -= topLayer;
                }

            }
        }

        //turn on gravity
        Rigidbody getRigidBodyChild = GetComponentInChildren<Rigidbody>();
        if (getRigidBodyChild)
        {
            getRigidBodyChild.useGravity = true;
        }

        //turn on collider box so falls on touch
        if (colliders.GetComponentsInChildren<BoxCollider>() == null)
            return;
        foreach (BoxCollider getBox in colliders.GetComponentsInChildren<BoxCollider>())
        {
            if (getBox)
            {
                getBox.enabled = true;
                getBox.isTrigger = true;
            }
            
        }

    }//end handlerReleased
}
