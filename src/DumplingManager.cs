/*
 * Runs the dumpling sequence. Each SetDumplingStatus call advances a dumpling's counter by one and
 * swaps its sprite to the matching entry: 0 to 1 on the first call, 1 to 2 on the second. Counters
 * at 2 or higher are left unchanged. A fold stamps the current time, and FixedUpdate later resets
 * every dumpling sprite and counter along with the meat bowl.
 */
using UnityEngine;

public class DumplingManager : MonoBehaviour {

    public Dumpling[] dumplings;
    public MeatBowl meatBowl;
    public Sprite[] dumplingSprites;

    private float resetTime;

    private int dumplingState;

    private enum DumplingState
    {
        StartState = 0,
        MeatInBowl = 1,
        FoldDumplings = 2
    };

    
	
	void FixedUpdate () {

        if (resetTime > 0)
        {
            float timeToWait = Time.time - resetTime;

            // With a fold at time 10, the reset runs on a physics step between 40 and 40.5; that
            // first call sets resetTime to 0, which ends the checks.
            if (timeToWait > 30f && timeToWait < 30.5f)
            {
                ResetDumplings();
            }
        }
		
	}

    public void SetDumplingStatus(Dumpling dump)
    {
        switch (dump.dumplingState)
        {
            case (int)DumplingState.StartState:
                AnimateBowlTouchPlaceMeatInDumpling(dump);
                break;
            

            case (int)DumplingState.MeatInBowl:
                AnimateFoldDumplings(dump);
                break;

        }
            
     }


    //-------------------->receive meat touch event from Meat Controller

    public void SendMeatTap(int dumplingIndex)
    {
        // dumplingIndex must be a valid index into dumplings.
        SetDumplingStatus(dumplings[dumplingIndex]);
    }
    

    //------------> place meat in dumpling first part
    private void AnimateBowlTouchPlaceMeatInDumpling(Dumpling dump)
    {

        print(" incrementing dumping state");
        dump.dumplingState++;

        ChangeDumplingSprite(dump.gameObject, dump.dumplingState);
    }


    //------------> fold dumpling part
    private void AnimateFoldDumplings(Dumpling dump)
    {
        dump.dumplingState++;
        ChangeDumplingSprite(dump.gameObject, dump.dumplingState);
        resetTime = Time.time;
    }

   
    private void ChangeDumplingSprite(GameObject dump, int index)
    {
        SpriteRenderer spriteRenderer = dump.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = dumplingSprites[index];
    }

    public void ResetDumplings()
    {

        resetTime = 0f;

        for (int i = 0; i < dumplings.Length; i++)
        {
            ChangeDumplingSprite(dumplings[i].gameObject, 0);
            dumplings[i].ResetDumpling();
        }

        meatBowl.ResetBowl();
    }

}
