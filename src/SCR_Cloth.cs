using UnityEngine;
using System.Collections;

// [Attach: Cloth prefab]
// This object is a toggle for our cloth objects. It has two states: the sprite, and the cloth prefab. The hope is that
// this object can be turned on and off based on performance for greater app speed. In essence, we need only one
// instance of the cloth script in our scene (since they're resource heavy) and when no one is around it switches out to
// a sprite. It also does cloth creations and destruction as needed.
//
// Inspector:
// - Sprite reference: your sprite to switch to when resting
[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(SCR_InGameObject))]
public class SCR_Cloth : MonoBehaviour
{
    private const string PrefabName = "Prefab_Cloth";
    private const string PuffPrefabName = "Particles_SmokePuff";
    private const string PuffQuickPrefabName = "Particles_SmokePuffQuick";

    public Sprite SwitchToOnRest = null; // drag asset reference into here

	private GameObject fullCloth = null;
	private GameObject restSprite = null;
    private Vector2 fullBoxCenter = Vector2.zero;
    private Vector2 fullBoxSize = Vector2.zero;

    internal ClothState state = 0;
    bool IsClothEnabled = true;
    public bool StartResting = true;

    private static bool sceneContainsClothInstance = false;

    public BoxCollider2D Box
    {
        get { return GetComponent<BoxCollider2D>(); }
    }

	// Use this for initialization
	public void Awake()
    {
        GetComponent<Rigidbody2D>().mass = 0.1f;

        // loads resting position
        this.gameObject.SetLayerRecursively(LayerMask.NameToLayer("NoIntercollision"));
        GetComponent<SpriteRenderer>().enabled = false;
        this.state = StartResting ? ClothState.RestSpriteStart : ClothState.FullSpriteStart;
        UpdateStateMachine();
	}

    public void Start()
    {
        if (OptimizationManager.IsLowEndDevice)
        {
            IsClothEnabled = false;
        }
    }

	// Update is called once per frame
	public void Update ()
    {
        UpdateStateMachine();


        if (state == ClothState.None)
        {
            // To make sure we don't have a workspace glitch, loop the state machine twice. This guarantees all states
            // progress from a None starting position.
            UpdateStateMachine();
            UpdateStateMachine();
        }
	}

    private void UpdateStateMachine()
    {
        bool sleeping = this.GetComponent<SCR_InGameObject>().IsForceSleep();
        bool dragging = this.GetComponent<SCR_InGameObject>().IsDragging;
        bool hangable = GetComponent<SCR_Hangable>() == null ? false : GetComponent<SCR_Hangable>().IsHanging;

        // know current state
        switch (state)
        {
            // progress to other states
            case ClothState.None:
                if (sleeping && !hangable) // resting, waiting for a "setup" by the player
                    state = ClothState.RestSpriteStart;
                else if (!sceneContainsClothInstance && IsClothEnabled && !hangable) // scene has capacity for cloth, so set up a cloth for the viewer
                    state = ClothState.FullClothStart;
                else // perf's not good; just use a static sprite
                    state = ClothState.FullSpriteStart;
                break;
            case ClothState.FullSpriteStart:
                state = ClothState.FullSprite;
                GetComponent<SpriteRenderer>().enabled = true;
                break;
            case ClothState.FullSprite:
                if (sleeping && !hangable)
                {
                    state = ClothState.None;
                    GetComponent<SpriteRenderer>().enabled = false;
                }
                break;
            case ClothState.FullClothStart:
                state = ClothState.FullClothStartLate;
                fullCloth = Instantiate(Resources.Load(PrefabName), this.transform.position, this.transform.rotation) as GameObject;
                fullCloth.transform.parent = this.transform;
                fullCloth.GetComponent<ClothController>().Initialize(this);
                fullCloth.GetComponent<ClothController>().SetToBox(fullCloth.transform, Vector2.zero, Vector2.one * 0.01f);

                // emulate a cloth object at rest if this is the case; we were directed to do this
                if (SwitchToOnRest == null)
                {
                    GetComponent<SpriteRenderer>().enabled = true;
                    fullCloth.GetComponent<ClothController>().SetToBox(this.transform, this.Box.offset, this.Box.size);
                }

                sceneContainsClothInstance = true;
                break;
            case ClothState.FullClothStartLate:
                state = ClothState.FullCloth;
                // turning off the sprite in the same frame as the cloth is created causes a one frame dead end cloth
                // that doesn't move, so it is done one step later
                GetComponent<SpriteRenderer>().enabled = false;
                break;
            case ClothState.FullCloth:
                if (sleeping)
                {
                    state = ClothState.None;
                    GameObject.Destroy(fullCloth);
                    fullCloth = null;
                    sceneContainsClothInstance = false;
                }
                break;
            case ClothState.RestSpriteStart:
                state = ClothState.RestSprite;

                if (SwitchToOnRest == null) // if no sprite is provided, we cheat by using the main one
                {
                    GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    Instantiate(Resources.Load(PuffPrefabName), this.transform.position, Quaternion.identity);

                    restSprite = new GameObject("Rest Sprite (Generated)");
                    restSprite.transform.SetParentZeroOut(this.transform);
                    restSprite.layer = LayerMask.NameToLayer("NoIntercollision");

                    fullBoxCenter = this.Box.offset;
                    fullBoxSize = this.Box.size;

                    SpriteRenderer restSpriteRenderer = restSprite.AddComponent<SpriteRenderer>(); // required to render image
                    restSpriteRenderer.sprite = SwitchToOnRest;
                    restSpriteRenderer.sortingLayerName = GetComponent<SpriteRenderer>().sortingLayerName;
                    restSpriteRenderer.sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
                    restSpriteRenderer.materials = GetComponent<SpriteRenderer>().materials;

                    this.Box.offset = Vector2.zero;
                    Vector2 restSpriteSize = restSpriteRenderer.sprite.rect.size / restSpriteRenderer.sprite.pixelsPerUnit;
                    this.Box.size = new Vector2(Mathf.Min(this.Box.size.x, restSpriteSize.x), Mathf.Min(this.Box.size.y, restSpriteSize.y));

                    // wake up the object so the object physics can start (different than cloth switch-on physics)
                    this.GetComponent<SCR_InGameObject>().ForceWakeUp();

                    // "controlled collapse" -spin the object a little to have more interesting transition
                    float force = Mathf.Sqrt(restSpriteSize.x * restSpriteSize.y);
                    GetComponent<Rigidbody2D>().AddTorque(UnityEngine.Random.Range(6, 9) * force * Mathf.Sign(Vector2.Dot(this.transform.up, Vector2.right)));
                }

                break;
            case ClothState.RestSprite:
                if (dragging)
                {
                    state = ClothState.None;

                    // reset the box collider even if it hasn't had a chance to yet (solves a race condition)
                    if (SwitchToOnRest == null)
                    {
                        GetComponent<SpriteRenderer>().enabled = false;
                    }
                    else
                    {
                        Instantiate(Resources.Load(PuffQuickPrefabName), this.transform.position, Quaternion.identity);

                        Destroy(restSprite);
                        this.Box.offset = fullBoxCenter;
                        this.Box.size = fullBoxSize;
                    }
                }
                break;
        }
    }

    public void OnDestroy()
    {
        if (!ReferenceEquals(fullCloth, null))
        {
            fullCloth = null;
            sceneContainsClothInstance = false;
        }
    }

    private IEnumerator HideNextFrame()
    {
        yield return new WaitForEndOfFrame();
        GetComponent<SpriteRenderer>().enabled = false;
    }
}
