/// <summary>
/// Eight states from None (0) to FullCloth (7), each Start state declared before its steady one.
/// </summary>
public enum ClothState
{
    None,
    RestSpriteStart,
    RestSprite,
    FullSpriteStart,
    FullSprite,
    FullClothStart,
    FullClothStartLate,
    FullCloth
}
