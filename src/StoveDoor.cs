/*
 * A stove door sprite toggled by tap through TapTextureSwapper's TextureTap. Each tap flips
 * isDoorOpen, copies it to StoveManager and asks the manager to animate either the door closing
 * with the fire going out, or the stove opening. OpenDoor forces the open state with the first
 * sprite and turns the collider back on.
 */
using UnityEngine;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;

public class StoveDoor : TapTextureSwapper
{
	public StoveManager manager; 
	public bool isDoorOpen = true;
	
	override protected void TextureTap(){
		base.TextureTap();
		isDoorOpen = !isDoorOpen;
		manager.isDoorOpen = isDoorOpen;
		
		print (" TEXTURE TAP DOOR !!!!");
		
		if(!isDoorOpen)
		{
			manager.AnimateCloseFireOut();
		}else{
			manager.AnimateStoveOpen();
		}
	}

	public void OpenDoor()
	{
		isDoorOpen = true;
		GetComponent<Collider>().enabled = true;
		spriteRenderer.sprite = tapSprites[0];
	}

}
