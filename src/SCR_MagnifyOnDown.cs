/*
 * Scales the object up by 10% on press with an ease-in over 0.1 s, holds for 0.9 s, then eases
 * back. Presses made while an animation runs are ignored.
 */
using UnityEngine;
using System.Collections;

public class SCR_MagnifyOnDown : MonoBehaviour, IOnDown
{
    private const float AutoReturnDelay = 0.9f;
    private const float AnimateAmount = 0.1f;
    private const float AnimateTime = 0.1f;

    private bool isAnimating = false;
    private Vector3 initialScale;

    public void Awake()
    {
        initialScale = transform.localScale;
    }

    public void OnDown()
    {
        StartCoroutine(Animate());
    }

    public void OnDisable()
    {
        // Restores the captured scale, so an object disabled mid-animation does not stay enlarged.
        StopAllCoroutines();
        isAnimating = false;
        transform.localScale = initialScale;
    }

    private IEnumerator Animate()
    {
        if (!isAnimating)
        {
            isAnimating = true;

            var t = 0.0f;

            // The scale is captured at the start of each animation, so the animation works from
            // the current size.
            initialScale = transform.localScale;

            while(t < 1.0f)
            {
                t += Time.deltaTime / AnimateTime;

                // t² eases in. At t 0.5, the scale is 1 + 0.25·0.1 = 1.025 times the start.
                transform.localScale = initialScale * (1 + Mathf.Clamp01(t * t) * AnimateAmount);

                yield return new WaitForEndOfFrame();
            }

            yield return new WaitForSeconds(AutoReturnDelay);

            // t may end slightly above 1, and the clamp keeps the scale at 1.1 until t drops below
            // 1.
            while(t > 0.0f)
            {
                t -= Time.deltaTime / AnimateTime;

                transform.localScale = initialScale * (1 + Mathf.Clamp01(t * t) * AnimateAmount);

                yield return new WaitForEndOfFrame();
            }

            transform.localScale = initialScale;

            isAnimating = false;
        }
        else
        {
            yield return null;
        }
    }
}
