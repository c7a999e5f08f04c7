using UnityEngine;

public class TestScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        Debug.Log(GetComponent<Collider2D>().bounds.size.magnitude);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
