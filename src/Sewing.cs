/*
 * A tap changes the sprite on whichever fabric object is visible, using the swatch array that
 * matches its position: the first fabric uses fabricSwatches1, and so on. One shared fabricIndex
 * advances and wraps at the end of the shortest array. Reset rewinds the index but leaves the
 * shown sprites as they are.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class Sewing : ResetObject {

	public GameObject[] fabric;

	public Sprite[] fabricSwatches1;
	public Sprite[] fabricSwatches2;
	public Sprite[] fabricSwatches3;
	
	SpriteRenderer sp;
	
	int fabricIndex;
	
	int GetVisibleFabric()
	{
		// Returns the index of the first fabric with an enabled renderer, or -1 if none is
		// visible.
		int visible = -1;
		
		for(int i = 0;i< fabric.Length && visible<0;++i){
			if(fabric[i].GetComponent<Renderer>().enabled){
				visible = i;
			}
		}
		
		return visible;
	}
	
	protected virtual void OnEnable() {

		GetComponent<TapGesture>().Tapped += tapHandler;
	}

	protected virtual void OnDisable() {

		GetComponent<TapGesture>().Tapped -= tapHandler;
	}
	
	protected void tapHandler (object sender, System.EventArgs e) {

		ChangeFabric();

	}
	
	void ChangeFabric()
	{
		int index = GetVisibleFabric();
		
		if(index >= 0){
			// The index wraps once any array is at its last slot. With lengths 4, 3 and 5 it goes
			// 1, 2, 0. The first tap shows index 1 because the increment comes before the sprite
			// is set.
			if (fabricIndex >= fabricSwatches1.Length - 1  ||
				fabricIndex >= fabricSwatches2.Length - 1 ||
				fabricIndex >= fabricSwatches3.Length - 1)
			{
				fabricIndex = 0;
			}else{
				fabricIndex ++;
			}
			
			SetFabric(index);
		}
	}
	
	void SetFabric(int index)
	{
		if(index >= 0){
			sp = fabric[index].GetComponent<Renderer>() as SpriteRenderer;
		}
		
		// Adding 1 maps fabric indexes 0 to 2 onto cases 1 to 3. A fourth fabric or later, or -1,
		// changes no sprite.
		switch(index + 1)
		{
			case 1:
				sp.sprite = fabricSwatches1[fabricIndex];
				break;
			case 2:
				sp.sprite = fabricSwatches2[fabricIndex];
				break;
		     case 3:
				sp.sprite = fabricSwatches3[fabricIndex];
				break;
			default:
				break;
		}
	}
	
	public override void Reset (){

		fabricIndex = 0;

	}
	
	void HideFabric()
	{
		int index = GetVisibleFabric();
		
		SetFabric(index);
		
		if(index>=0){
			fabric[index].GetComponent<Renderer>().enabled = false;
		}
	}
}
