using UnityEngine;

public class CONTENT_SetDragThreshold : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
}
