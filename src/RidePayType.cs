/// <summary>
/// Ride payment purposes: 坐骑购买 is 0, 坐骑升级 is 1 and 坐骑一键满级 is 2.
/// </summary>
public enum RidePayType
{
    坐骑购买,
    坐骑升级,
    坐骑一键满级,
}
