using UnityEngine;

public class Custom_CookResponse : MonoBehaviour
{
    public ParticleSystem bubbles;

    /// <summary>
    /// Sets the bubbles particle system's emission rate to the given value per second.
    /// </summary>
    public void CookResponse(int emissionRate)
    {
        bubbles.emissionRate = emissionRate;
    }
}
