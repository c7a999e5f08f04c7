/*
 * Moves an eye from its rest position toward the current input point by up to 0.07 units, easing
 * its direction over time.
 */
using UnityEngine;

public class SCR_EyeFollow : MonoBehaviour
{
    private Vector3 localOffset;

    private const float LerpSpeed = 0.08f;
    private Vector2 diff;

    private float EyeballOffset = 0.07f;

    private void Start()
    {
        localOffset = transform.localPosition;
    }

    private void Update()
    {
        // The rest position is taken from the parent each frame, so the eye follows a moving or
        // rotating parent.
        var basePos = transform.parent.TransformPoint(localOffset);
        
        var point = InputManager.Instance.InputWorldPosition(CameraType.Game);

        if (point.HasValue)
        {
            var input = (point.Value - (Vector2)basePos).normalized;

            // Closes 8% of the remaining gap each frame. With no input, the eye stays where it
            // last was.
            diff = Vector2.Lerp(diff, input, LerpSpeed);

            transform.position = basePos + (Vector3)diff * EyeballOffset;
        }
    }
}
