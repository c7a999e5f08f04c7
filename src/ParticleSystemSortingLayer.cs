using UnityEngine;

public class ParticleSystemSortingLayer : MonoBehaviour {

	public string sortingLayerName; 
	public int sortingOrder;

	private ParticleSystem ps;
	
	// Use this for initialization
	void Start () {
		ps = gameObject.GetComponent<ParticleSystem>();


		if( ps != null){
			ps.GetComponent<Renderer>().sortingLayerName = sortingLayerName;
			ps.GetComponent<Renderer>().sortingOrder = sortingOrder;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
