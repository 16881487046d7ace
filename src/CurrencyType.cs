/// <summary>
/// 角色的支付方式，与HeroData.payType相同
/// </summary>
public enum CurrencyType
{
    DIAMOND = 1,
    COIN = 2,
    RMB = 3,
}
