/*
 * Sizes and fades a dark backdrop behind a SysFontText label. UpdateGraphic scales this transform
 * from the text's pixel size plus Padding, and SetAlpha tints the sprite or raw image black at a
 * fraction of MaxAlpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class SCR_LabelBackground : MonoBehaviour
{
	public SysFontText SysFont;
	public Vector2 Padding = new Vector2(0.35f, 0.18f);
	public Renderer SourceRenderer;
	public SpriteRenderer SpriteRenderer;
	public RawImage canvasLabelRawImage;
	public float MaxAlpha = 0.4f;
	public float CurrentAlpha;

	public static SCR_LabelBackground UpdateInstance(GameObject parent, int sortingOrder = -1, string sortingLayer = "Default", Vector2? padding = null, float alpha = 0.4f, bool canvasLabel = false, bool reveal = false)
	{ 
		return null;
	}

	public void UpdateGraphic()
	{
		SysFontText textMesh = SysFont;
		MeshRenderer renderer = textMesh.GetComponent<MeshRenderer>();
		
		Vector3 topLeft = transform.InverseTransformPoint(renderer.bounds.min);
		Vector3 bottomRight = transform.InverseTransformPoint(renderer.bounds.max);
		Vector2 difference = (Vector2)(bottomRight - topLeft);

		// Both components are replaced by the text's pixel size times its parent's scale.
		difference.x = textMesh.TextWidthPixels * textMesh.transform.parent.localScale.x;
		difference.y = textMesh.TextHeightPixels * textMesh.transform.parent.localScale.y;

		difference += Padding;

		if (canvasLabelRawImage == null)
		{
			// Example: text 2 units wide under a parent scaled 1, plus 0.35 padding, gives 2.35 ×
			// 3.125 = 7.34375. Dividing by this object's own parent scale cancels that scale.
			transform.localScale = new Vector3(difference.x * 3.125f / transform.parent.localScale.x, difference.y * 3.125f / transform.parent.localScale.y, 1);
		}
		else
		{
			// Canvas labels use separate factors per axis: 2/1.1 for width and 2/1.36 for height.
			transform.localScale = new Vector3(difference.x * (2f/1.1f)/transform.parent.localScale.x, difference.y * (2f/1.36f)/transform.parent.localScale.y, 1);
		}
	}

	public void SetAlpha(float alpha)
	{
		// The unscaled value is stored. Example: alpha 0.5 with MaxAlpha 0.4 gives a colour alpha
		// of 0.2.
		CurrentAlpha = alpha;

		alpha *= MaxAlpha;

		if (SpriteRenderer != null)
		{
			// When the sprite colour changes, the method returns early, so the raw image is
			// updated only when there is no sprite or the sprite's alpha already matched.
			if (SpriteRenderer.color.a != alpha)
			{
				SpriteRenderer.color = new Color(0, 0, 0, alpha);
				return;
			}
		}

		if (canvasLabelRawImage != null)
		{
			if (canvasLabelRawImage.color.a != alpha)
				canvasLabelRawImage.color = new Color(0, 0, 0, alpha);
		}
	}
}
