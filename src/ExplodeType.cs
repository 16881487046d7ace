/// <summary>
/// Explosion kinds; woodExplode is 0 and is therefore the default value.
/// </summary>
public enum ExplodeType
{
    woodExplode,
    stoneExplode, 
}
