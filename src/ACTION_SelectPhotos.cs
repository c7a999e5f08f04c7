/*
 * Asks the host app through External whether the photo library may be used. If it may, it only
 * logs the touch; if not, it shows an alert with a settings option. SetTexture swaps in a new
 * sprite built from a given texture and rescales the transform and collider against the sprite
 * size and scale recorded in Awake. Awake must run before SetTexture for that scaling to work.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(SpriteRenderer))]
public class ACTION_SelectPhotos : ActionEvent
{
	[Header("For the scale to function properly please use 'common_blanksquare_256x256' as the default image.")]
	public const int  MaxSize = 256;  
	float spriteWidth;
	float spriteHeight;
	float xScale;
	float yScale;
	bool hasCreated;

	/// <summary>
	/// Width over height of the starting sprite in pixels. For example, 256 wide by 128 high gives
	/// 2.
	/// </summary>
	protected float AspectRatio { get { return spriteWidth/spriteHeight; } }

	void Awake()
	{
		// Records the starting sprite's pixel size and local scale once. SetTexture scales every
		// new texture against these values, not against the current ones.
		spriteWidth = GetComponent<SpriteRenderer>().sprite.rect.width;
		spriteHeight = GetComponent<SpriteRenderer>().sprite.rect.height;
		xScale = transform.localScale.x;
		yScale = transform.localScale.y;

	}

	public override void OnEvent()
	{
		// Any nonzero result counts as access granted.
		if (External.DashboardImageLibraryAllowed() != 0)
		{
			Debug.Log("Touched on Photo");
		}
		else
		{
			string message = "Photo_Library_Not_Accessible_Error_Message";
			External.DashboardShowAlertAndSettings(string.Empty, message, "OK");
		}
	}

	private void SetTexture(Texture2D texture)
	{

		// hasCreated is only true after SetTexture has run, so only a texture created here gets
		// destroyed, never the starting sprite's texture.
		if(hasCreated && GetComponent<SpriteRenderer>().sprite.texture!=null)
		{
			Object.DestroyImmediate(GetComponent<SpriteRenderer>().sprite.texture);

			Debug.Log("destory previous texture");
		}
		Debug.Log("texture width height"+texture.width+" "+texture.height);
		Debug.Log("texture pixels "+texture.GetPixels());
		GetComponent<SpriteRenderer>().sprite = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0.5f,0.5f));
		Debug.Log("sprite pixels "+GetComponent<SpriteRenderer>().sprite.texture.GetPixels());
		if(GetComponent<SpriteRenderer>().sprite.texture==null)
			Debug.Log("texture missing");
		hasCreated = true;

		// Shrinks the scale by how much larger the texture is than the starting sprite. With a
		// 256x256 start and a 512x256 texture at scale 1, the ratios are 0.5 and 1.
		float xRatio =  spriteWidth/ texture.width;
		float yRatio = spriteHeight/ texture.height;

		float xScale = xRatio*this.xScale;
		float yScale = yRatio*this.yScale;
		float oriX = GetComponent<BoxCollider2D>().size.x;
		float oriY = GetComponent<BoxCollider2D>().size.y;
		// Divides the collider size by the new scale. With xScale 0.5, a collider 2 wide becomes 4
		// in local units, which is still 2 in world units.
		GetComponent<BoxCollider2D>().size = new Vector2(oriX*(1/xScale),oriY*(1/yScale));
		GetComponent<SpriteRenderer>().transform.localScale = new Vector3(xScale,yScale,1);

		Debug.Log("scale "+GetComponent<SpriteRenderer>().transform.localScale);

	}
}
