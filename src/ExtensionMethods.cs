/*
 * Small numeric helpers.
 */
public static class ExtensionMethods
{
    /// <summary>
    /// Maps value linearly from [inMin, inMax] to [outMin, outMax], without clamping; e.g. 5 in
    /// [0, 10] to [100, 200] gives 150. Either range may run backwards. An empty input range gives
    /// outMin.
    /// </summary>
    public static float mapFromInputToOutput(float value, float inMin, float inMax, float outMin, float outMax)
    {
        if (inMax == inMin)
        {
            return outMin;
        }
        return outMin + (value - inMin) * (outMax - outMin) / (inMax - inMin);
    }
}
