/*
 * Pannable firewood that, on the base class's interaction callback, marks itself as in the stove
 * and reports its ID to the stove manager.
 */
using UnityEngine;

public class Firewood : PanToSpecificObject {

    
    public StoveManager stove;

    public int firewoodID;

    private bool isInStove;


    public void ResetFirewood()
    {
        isInStove = false;
        ResetPan();
    }

    protected override void ObjectInteraction()
    {
        isInStove = true;
        stove.MoveFireWood(firewoodID, isInStove);
    }

    


	

}
