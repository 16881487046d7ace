/// <summary>
/// Six box kinds numbered 0 to 5; breakableBox is the zero default.
/// </summary>
public enum BoxType
{
    breakableBox,
    explodableBox ,
    stone ,
    randomBox,
    headOnlyStone,
    bombStone,
}
