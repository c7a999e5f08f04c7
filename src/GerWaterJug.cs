/*
 * Controls a draggable water jug. Each frame it sets the draw order from the jug's position and
 * the sprite from the Animator's current state, starting and stopping a splash particle effect
 * around the spill. When a pan ends inside the house region, the jug snaps back to its starting
 * height. Start records the height and sorting order that are restored.
 */
using UnityEngine;

public class GerWaterJug : MonoBehaviour
{
    /// <summary>
    /// The region tests are strict: x must lie strictly between -15 and 6, and y must be above -5.
    /// For example, (0, -4) is inside and (0, -5) is not.
    /// </summary>
    private const float xBoundaryLeft = -15f;
    private const float xBoundaryRight = 6f;
    private const float maxHeight = -5f;

	public SpriteRenderer sRenderer;
	
	public Sprite[] sprites;
	
	private Animator animator;
	
	//whenever the jug has water in it there will be a splash
	private ParticleSystem waterSplash;

	private float origYPos;
    private int originalSortingOrder;
    private int originalPosition;
	// Use this for initialization
	void Awake ()
	{
		animator = GetComponent<Animator>();
		
		waterSplash = GetComponentInChildren<ParticleSystem>();
	}

    void Start()
    {
        origYPos = transform.position.y;
        originalSortingOrder = sRenderer.sortingOrder;

    }

    private void OnEnable()
    {
        GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().PanCompleted += HandlePanCompleted;
    }

    private void HandlePanCompleted(object sender, System.EventArgs e)
    {
        // A jug dropped at (0, 3) moves to (0, origYPos) with z kept; drops outside the region
        // stay where they are.
        if(transform.position.x > xBoundaryLeft && transform.position.x < xBoundaryRight)
        {
            if(transform.position.y > maxHeight)
            {
                transform.position = new Vector3(transform.position.x, origYPos, transform.position.z);
                sRenderer.sortingOrder = originalSortingOrder;
            }
        }
    }

    private void OnDisable()
    {
        GetComponent<TouchScript.Gestures.Simple.SimplePanGesture>().PanCompleted -= HandlePanCompleted;
    }


    // Update is called once per frame
    void Update ()
	{
        //check position

        if (transform.position.x > xBoundaryLeft && transform.position.x < xBoundaryRight)
        {
            if (transform.position.y > maxHeight)
            {
                // Inside the region the jug draws at order 0 instead of its original order.
                sRenderer.sortingOrder = 0;
            }
            else
            {
                sRenderer.sortingOrder = originalSortingOrder;
            }
        }
        else
        {
            sRenderer.sortingOrder = originalSortingOrder;
        }

        if (animator)
		{
			AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);

			
			
			//--------------- check for sprite change ----
			if(stateInfo.IsName("Base Layer.StartState"))
			{
				sRenderer.sprite = sprites[0];
			}else if(stateInfo.IsName("Base Layer.FillState1"))
			{
				sRenderer.sprite = sprites[1];	
			}else if(stateInfo.IsName("Base Layer.FillState2"))
			{
				sRenderer.sprite = sprites[2];	
			}else if(stateInfo.IsName("Base Layer.FillState3"))
			{
				sRenderer.sprite = sprites[3];	
				
				//stop the splash
				if(waterSplash != null){
					waterSplash.Stop();
				}
			}else if(stateInfo.IsName("Base Layer.SpillState"))

            {
                // Spilling keeps the same sprite as FillState3.
                sRenderer.sprite = sprites[3];
            }


            //--------------show splash -//
            if (animator.IsInTransition(0))
			{
				
				AnimatorTransitionInfo transitionInfo = animator.GetAnimatorTransitionInfo(0);
				
				
				// The splash plays only during the FillState3-to-SpillState transition, and
				// reaching FillState3 stops it.
				if(transitionInfo.IsName("Base Layer.FillState3 -> Base Layer.SpillState"))
				{
					if(waterSplash != null){
						waterSplash.Play();
					}
				}
			}
			
			
			
		}
	}

}
