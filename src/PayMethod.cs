/// <summary>
/// How a purchase is paid: RMB is 0 and Diamond is 1.
/// </summary>
public enum PayMethod
{
    RMB = 0,
    Diamond
}
