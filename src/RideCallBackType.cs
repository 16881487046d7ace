/// <summary>
/// Ride callback kinds; None comes last at 3, so the zero default is 购买.
/// </summary>
public enum RideCallBackType
{
    购买,
    升级,
    一键满级,
    None,
}
