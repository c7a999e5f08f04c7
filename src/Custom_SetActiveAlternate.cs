using UnityEngine;

/// <summary>
/// Events alternate which of two objects is active. The first event shows first and hides second,
/// and the next event does the reverse.
/// </summary>
public class Custom_SetActiveAlternate : ActionEvent
{
    public GameObject first;
    public GameObject second;

    private bool toggle = false;

    public override void OnEvent()
    {
        if (toggle == false)
        {
            first.SetActive(true);
            second.SetActive(false);
        }
        else
        {
            first.SetActive(false);
            second.SetActive(true);
        }
        toggle = !toggle;
    }


}
