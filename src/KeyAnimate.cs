using UnityEngine;

public class KeyAnimate : MonoBehaviour {

	private float t = 0f;
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime * 0.4f;
        transform.rotation = Quaternion.Euler(new Vector3(t * 360f, 0f, 0f));
	}
}
