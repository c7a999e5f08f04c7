/*
 * Plays a pour animation when this object is held just above one of several trigger transforms.
 * After wait fixed steps it marks that trigger as served by swapping its sprite, restoring a
 * liquid's scale, or both. FixedUpdate tests every trigger. A hit records the trigger, pins the
 * object's position and starts the animation and particles. AnimationPlayed judges a trigger as
 * served by the liquid's x scale when addLiquid has entries, otherwise by doNotServe, so addLiquid
 * must line up index by index with animationTriggers.
 */
using UnityEngine;

public class PlayAnimationOnTransform : MonoBehaviour
{

    //---------------------------------------------

    public string pourAnimation = "Pour";
    public ParticleSystem particles;

    public Transform[] animationTriggers;

    public SpriteRenderer animatorSpriteSize;

    public Sprite sprite;

    public float yOffset = 0.4f, xOffset = 0.4f;

    public string particleSortingLayer = "Interior";
    public int particleSortingOrder = 16;

    public SpriteRenderer[] addLiquid;

    public bool pourRight;

    int[] doNotServe;

	public bool subtractHeight = true;


    float spriteSize;

    int currentIndex = 0;

    bool animationPlaying = false;

    int timer = 0;

    int animateIndex;

    public int wait = 20; //how quickly the animation will play

    Vector3 originalScale, animationPosition;

    void Awake()

    {
        // Awake runs before Start, so every liquid begins collapsed and unserved.
        if (addLiquid.Length > 0)
        {
            TurnOffFluid();
        }
    }

    void Start()
    {

        // World height of animatorSpriteSize, taken off the vertical gap when subtractHeight is
        // set.
        spriteSize = animatorSpriteSize.bounds.max.y - animatorSpriteSize.bounds.min.y;

        doNotServe = new int[animationTriggers.Length];
        currentIndex = 0;
        for (int i = 0; i < doNotServe.Length; i++)
        {
            // Length + 1 can equal no trigger index, so at first nothing counts as served.
            doNotServe[i] = animationTriggers.Length + 1;
        }

        animationPlaying = false;
        timer = 0;
    }

    protected virtual void FixedUpdate () { 
        for (int i = 0; i < animationTriggers.Length; i++)
        {
			Vector3 pos = transform.position - animationTriggers[i].position;
			if (subtractHeight) {
				// E.g. trigger y 1, object y 1.9, spriteSize 0.6 gives a gap of 0.3, inside the
				// default yOffset 0.4.
				pos.y -= spriteSize;
			}

     
            bool canServe = false;

            // check the distance in respect to x  and y of the object
            if (Mathf.Abs(pos.x) <= xOffset && pos.y <= yOffset && pos.y > 0)
            {
                float xWidth = GetComponent<Collider>().bounds.size.x;
                if (pourRight)
                {
                    // Pouring right needs the object's x plus its collider width to pass the
                    // trigger's x; pouring left needs it to stay short of it.
                    canServe = transform.position.x + xWidth > animationTriggers[i].position.x;
                } else
                {
                    canServe = transform.position.x + xWidth < animationTriggers[i].position.x;
                }
               
            }

            // if the distance from x and y is within a certain amount, then play the animation
			if (canServe)
            {
				//Determine which object detected the pour and see if the object has been served
				if (AnimationPlayed (i)) {
					continue;
				}

                animationPlaying = true;
                animationPosition = transform.position;

                // currentIndex stops at the last slot, so once all slots are used later hits
                // overwrite that slot.
                doNotServe[currentIndex] = i;
                if (currentIndex < doNotServe.Length - 1)
                {
                    currentIndex++;
                }

                animateIndex = i;

				// only turn on each filling thing once

                //animation
                if (particles)
                {
                    // Called before Animation.Play because PlayParticles only starts particles
                    // while the animation is not yet playing.
                    PlayParticles ();
                }
                GetComponent<Animation>().Play(pourAnimation);

            }
        }


        if (animationPlaying)
        {
            // Holds the object where the pour began until it finishes.
            transform.position = animationPosition;
            if (!GetComponent<Animation>().isPlaying)
            {
                if (particles)
                {
                    PlayParticles();
                }
                GetComponent<Animation>().Play(pourAnimation);
            }

			//wait to check animation finished playing
            timer++;

            // timer counts fixed steps since the pour began; with wait 20 the result is applied on
            // the twentieth step.
            if (timer >= wait && GetComponent<Animation>().isPlaying)
            {
                //Trigger the animation
                animationPlaying = false;
                timer = 0;

                if (sprite)
                {
                    ChangeSprite(animateIndex);
                }

                if (addLiquid.Length > 0)
                {
                    AddFluid(animateIndex);
                }
            }
        }
    }



    protected virtual void TurnOffFluid()
    {
        // The first liquid's scale is the one every AddFluid restores, so all liquids fill to that
        // size.
        originalScale = addLiquid[0].transform.localScale;
        for (int i = 0; i < addLiquid.Length; i++)
        {
            // Zero x and y hide the sprite and make AnimationPlayed treat it as unserved.
            addLiquid[i].transform.localScale = new Vector3(0, 0, originalScale.z);
        }
    }

    protected virtual void AddFluid(int index)
    {
        addLiquid[index].transform.localScale = originalScale;
    }

    //Changing the sprite.
    protected virtual void ChangeSprite(int index)
    {
        animationTriggers[index].GetComponentInChildren<SpriteRenderer>().sprite = sprite;
    }

    protected virtual void PlayParticles()
    {
        if (particles.isStopped && !GetComponent<Animation>().isPlaying)
        {
            particles.Play();

             // Sorting is set after Play so the particles draw on the chosen layer and order.
             particles.gameObject.GetComponent<Renderer>().sortingLayerName = particleSortingLayer;
            particles.gameObject.GetComponent<Renderer>().sortingOrder = particleSortingOrder;
        }

    }

    protected virtual bool AnimationPlayed(int check)
    {
        // check if water 
        if (addLiquid.Length > 0)
        {
            // A positive x scale means AddFluid has already filled this trigger's liquid.
            if (addLiquid[check].transform.localScale.x > 0)
            {
                return true;
            }
        }

        // otherwise check if object has been served
        else
        {
            for (int i = 0; i < doNotServe.Length; i++)
            {
                if (doNotServe[i] == check)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
