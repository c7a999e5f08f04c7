/*
 * Once at start, moves this object horizontally to the left edge of the main camera target's
 * collider bounds, or to the right edge for any other Align, keeping y and z, then hides it on
 * iPad when DisableOnIpad is set.
 */
using UnityEngine;

public class SCR_AlignToScreenBounds : MonoBehaviour
{
	public ScreenAlign Align = ScreenAlign.Left;
	public bool DisableOnIpad = true;

	private void Start()
	{
		if(Align == ScreenAlign.Left)
		{
			transform.position = new Vector3(FindObjectOfType<SetupData>().CameraTargetMain.GetComponent<Collider2D>().bounds.min.x, transform.position.y, transform.position.z);
		} else
		{
			transform.position = new Vector3(FindObjectOfType<SetupData>().CameraTargetMain.GetComponent<Collider2D>().bounds.max.x, transform.position.y, transform.position.z);
		}

		if(DisableOnIpad)
		{
			if(Globals.GetIOSType() == IOSType.iPad)
			{
				gameObject.SetActive(false);
			}
		}
	}
}
