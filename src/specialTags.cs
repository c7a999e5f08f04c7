// Tag names, used as specialTags.x.ToString().
public enum specialTags
{
    LitterBox,
    Toy
}
