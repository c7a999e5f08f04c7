/*
 * Marks where a reveal slider goes. On phones it first shifts by OffsetOnResize, then records its
 * x for ordering and registers with RevealSliderManager.
 */
using UnityEngine;

public class SCR_RevealSliderData : MonoBehaviour 
{
	[Header ("The layer displayed left of this slider.")]
	public LayerMask RevealLayer;
	[SerializeField, HideInInspector]
	public LayerMask FarRightLayer;

    public Vector3 OffsetOnResize = new Vector3 (0, 0.521f, 0);

    internal float InitialHorizontal;
    public string uniqueId = string.Empty;

	public void Start()
	{
        if (Globals.GetIOSType() == IOSType.iPhone)
        {
            transform.position += OffsetOnResize;
        }

        InitialHorizontal = transform.position.x;

        // Instance is set in the manager's Awake, which runs before any Start, so an active
        // manager must exist in the scene.
        RevealSliderManager.Instance.AddSliderData(this);
	}
}
