using UnityEngine;

public class SetCollisionLayer : MonoBehaviour {

    //the layer that we want to collide with
    public string collisionLayer;
	
	// Set this objects collision layer to the one we want it to be at every frame
	void Update () {
        gameObject.layer = LayerMask.NameToLayer(collisionLayer);
	}
}
