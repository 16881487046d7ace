/// <summary>
/// A ride payment pair of an int pay type and a count, both 0 by default.
/// </summary>
public struct RidePay
{
    public int payType;
    public int payCount;
}
