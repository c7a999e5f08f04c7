using UnityEngine;

public class ACTION_setRenderOrder : ActionEvent
{
	public string newLayerName;
	public int newOrder;

	public override void OnEvent ()
	{
		if(GetComponent<Renderer>())
		{
			GetComponent<Renderer>().sortingLayerName =newLayerName;
			GetComponent<Renderer>().sortingOrder =newOrder;
		}
	}
}
