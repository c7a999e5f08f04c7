/*
 * Picks a background sprite set for the detected device in Awake and applies it to each
 * ActionBar's background. Panels whose numberToDisplay is above 1 or equal to -1 get sprite index
 * 1, and others get index 0, so each set needs at least two entries.
 */
using UnityEngine;

public class ResizeActionPanels : MonoBehaviour
{

	public ActionBar[] actionPanels;
	public Sprite[] iPhoneSprites;
	public Sprite[] iPhone2xSprites;
	public Sprite[] iPadSprites;
	public Sprite[] iPad2xSprites;

	public Sprite[] backgroundSprites;



	void Awake()
	{
		// Every branch of QueryDevice replaces this array with a clone.
		backgroundSprites = new Sprite[3];

		QueryDevice();
		ChangeActionPanelBackground();
	}
	
	void QueryDevice ()
	{

		if (GetDeviceType.GetDetailedDevice()== GetDeviceType.DetailedDeviceType.iPhone4||
			GetDeviceType.GetDetailedDevice()== GetDeviceType.DetailedDeviceType.iPhone5)
		{

			// Clone gives this component its own array, so the inspector arrays are not changed
			// through backgroundSprites.
			backgroundSprites = (Sprite[])iPhone2xSprites.Clone();	
		}
		
		else if (GetDeviceType.GetDetailedDevice()== GetDeviceType.DetailedDeviceType.iPadRetina)
		{

			backgroundSprites = (Sprite[])iPad2xSprites.Clone();
			
		}
		
		else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPad)
		{
			backgroundSprites = (Sprite[])iPadSprites.Clone();	

		}
		else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6)
		{
			backgroundSprites = (Sprite[])iPhone2xSprites.Clone();	
			print ("We do not have this asset yet for iPhone6!");
			
		}
		else if (GetDeviceType.GetDetailedDevice() == GetDeviceType.DetailedDeviceType.iPhone6Plus)
		{
			backgroundSprites = (Sprite[])iPad2xSprites.Clone();	
			print ("We do not have this asset yet for iPhone6+!");
			
		}
		else
		{
			// Any device type not listed above falls back to the iPad retina set.
			backgroundSprites = (Sprite[])iPad2xSprites.Clone();	
		}
	}
	
	void ChangeActionPanelBackground()
	{
		for (int i=0; i< actionPanels.Length; i++)
		{
			int spriteIndex=0;
			if (actionPanels[i].numberToDisplay>1 || actionPanels[i].numberToDisplay==-1)
			{
				spriteIndex=1;
			}
			
			// The cast yields null if the background's renderer is not a SpriteRenderer.
			SpriteRenderer background=actionPanels[i].background.GetComponent<Renderer>()as SpriteRenderer;
			background.sprite=backgroundSprites[spriteIndex];
			
		}
	}
	
}
