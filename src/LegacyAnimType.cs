/// <summary>
/// PlayOnce, Toggle and Loop; InterruptibleToggleAnim reports Toggle from GetAnimType.
/// </summary>
public enum LegacyAnimType
{
    PlayOnce,
    Toggle,
    Loop
}
