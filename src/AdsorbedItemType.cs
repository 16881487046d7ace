/// <summary>
/// Marks what an adsorbed item is: Boss is 0 and Monster is 1.
/// </summary>
public enum AdsorbedItemType
{
    Boss,
    Monster,
}
