/// <summary>
/// Four adsorbent states; None is 0, so it is the default value.
/// </summary>
public enum AdsorbentState
{
    None,
    Extend,
    Narrow,
    Stay
}
