using UnityEngine;

public class MeatBowl : MonoBehaviour {

    public DumplingManager manager;
    public GameObject meat;
    public Sprite[] meatSprites;

    private int spriteIndex;

    private int meatDumplingIndex = 1;
    private int MAX_DUMPLINGS = 7;


    public void ResetBowl()
    {
        meatDumplingIndex = 0;
        spriteIndex = 0;
        ChangeSprite(spriteIndex);
    }

    //---------------------------------------listen to touch events-------
    private void OnEnable()
    {

        GetComponent<TouchScript.Gestures.TapGesture>().Tapped += meatHandler;

    }

    private void OnDisable()
    {
        GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= meatHandler;
    }

    private void meatHandler(object sender, System.EventArgs e)
    {
        //tell the the dumpling manager that the bowl has meat in it
        print(" mead index is " + meatDumplingIndex);

        if (meatDumplingIndex < MAX_DUMPLINGS )
        {
            manager.SendMeatTap(meatDumplingIndex);
            meatDumplingIndex++;

            //change the sprite every second dumpling
            if(meatDumplingIndex%2 == 0 && spriteIndex < 3)
            {
                ChangeSprite(spriteIndex);
                spriteIndex++;
            }

        }
    }

    //----------------------------changing the sprite as you complete the dumpling---------
    
    private void ChangeSprite(int index)
    {
        SpriteRenderer spriteRenderer = meat.GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = meatSprites[index];

    }

 
}
