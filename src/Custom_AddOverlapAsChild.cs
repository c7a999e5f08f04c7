/*
 * A physics area that captures objects entering it. Each one is made a kinematic child of this
 * object with a trigger collider, placed at a random horizontal offset, optionally moved to
 * another physics layer, and announced with this object's audio. overlapObjs tracks the objects
 * currently inside.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class Custom_AddOverlapAsChild : PhysicsArea
{
    public AudioClip clip;

    public List<GameObject> overlapObjs = new List<GameObject>();
    public bool changeLayer;
    public string layerTo;
    public float offsetXMin = -1f;
    public float offsetXMax = 1f;

    private float xColliderSize;
    private float yColliderSize;
    private AudioSource audioSource;

    public void Start()
    {
        this.audioSource = gameObject.GetComponent<AudioSource>();
        // Without a clip, the AudioSource keeps whatever clip it already had.
        if (clip != null)
        {
            audioSource.clip = clip;
        }
    }

    protected override void OverlapEnd(SCR_InGameObject overlapObject)
    {
        this.overlapObjs.Remove(overlapObject.gameObject);
    }

    protected override void OverlapStart(SCR_InGameObject overlapObject)
    {
        this.overlapObjs.Add(overlapObject.gameObject);
        if (overlapObject.GetComponent<BoxCollider2D>() != null)
        {
            overlapObject.GetComponent<Collider2D>().isTrigger = true;
            // Half the box size is used as the offset; when the object has no BoxCollider2D, the
            // half sizes from the previous such object, or zero, are reused.
            xColliderSize = 0.5f * overlapObject.GetComponent<BoxCollider2D>().size.x;
            yColliderSize = 0.5f * overlapObject.GetComponent<BoxCollider2D>().size.y;
        }
        if (overlapObject.GetComponent<Rigidbody2D>() != null)
        {
            overlapObject.GetComponent<Rigidbody2D>().isKinematic = true;
        }

        overlapObject.transform.parent = transform;

        var offsetX = xColliderSize + UnityEngine.Random.Range(offsetXMin, offsetXMax);
        var offsetY = yColliderSize;

        // For example, a 2 by 1 box with a random offset of 0.5 lands at local position (1.5,
        // 0.5).
        overlapObject.transform.localPosition = new Vector3(offsetX, offsetY, 0);

        if (changeLayer)
        {
            // Re-registers the physics data under the layer named layerTo.
            overlapObject.RemovePhysicsData(this);
            overlapObject.AddPhysicsData(this, null, null, LayerMask.NameToLayer(layerTo));
        }

        audioSource.Play();
    }

    }
