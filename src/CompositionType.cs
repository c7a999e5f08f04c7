// Only the type of a serialized field (DATA_InGameObject); no value is referenced by the scripts.
public enum CompositionType
{
}
