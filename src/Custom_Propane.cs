/*
 * Each event turns up the flame and the bubbling in any active pots. The fire's start size grows
 * by particleSizeIncrement, and each active pot's emission rate grows by emissionIncrement. A
 * value grows only while it is strictly between its minimum and maximum. A value at its minimum,
 * such as rate 14, never grows, and the last step can pass the maximum: 90 plus 20 gives 110.
 */
using UnityEngine;

public class Custom_Propane : ActionEvent
{
    public ParticleSystem fire;
    public float maxParticleStartSize;
    public float minParticleStartSize;
    public GameObject beansPot;
    public GameObject ricePot;
    public ParticleSystem beansPS;
    public ParticleSystem ricePS;
    public float particleSizeIncrement = 0.2f; //increment per click
    public int emissionIncrement = 20;
    public int maxRate = 100;
    public int minRate = 14;

    public override void OnEvent()
    {
        //for the flames
        if (fire.startSize > minParticleStartSize && fire.startSize < maxParticleStartSize)
        {
            fire.startSize += particleSizeIncrement;
        }
        //for the beans
        if (beansPot.activeSelf)
        {
            if (beansPS.emissionRate > minRate && beansPS.emissionRate < maxRate)
            {
                beansPS.emissionRate += emissionIncrement;
            }
        }

        //for the rice
        if (ricePot.activeSelf)
        {
            if (ricePS.emissionRate > minRate && ricePS.emissionRate < maxRate)
            {
                ricePS.emissionRate += emissionIncrement;
            }
        }
    }
}
