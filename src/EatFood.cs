/*
 * Makes a tapped food item look eaten by collapsing its sprite's x and y scale to zero while
 * keeping z.
 */
using UnityEngine;

public class EatFood : MonoBehaviour {

    public SpriteRenderer food;


    private void OnEnable()
    {


        if (GetComponent<TouchScript.Gestures.TapGesture>() != null)
        {
            GetComponent<TouchScript.Gestures.TapGesture>().Tapped += HandleTapped;
        }
    }

    private void OnDisable()
    {
        if (GetComponent<TouchScript.Gestures.TapGesture>() != null)
        {
            GetComponent<TouchScript.Gestures.TapGesture>().Tapped -= HandleTapped;
        }
    }

    void HandleTapped(object sender, System.EventArgs e)
    {
            Debug.Log("Eating food...");
            // Only scales above 0.2 are collapsed, so once eaten, further taps just log; nothing
            // here restores the scale.
            if (food.transform.localScale.x > 0.2f)
            {
                food.transform.localScale = new Vector3(0f, 0f, food.transform.localScale.z);
            }       
        
    }
}
