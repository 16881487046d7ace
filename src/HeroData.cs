/// <summary>
/// 角色配置：payType 1钻石 2金币 3人民币；payID为钻石/金币价格或计费点ChargeID
/// </summary>
public class HeroData
{
    public int heroId;
    public int payType;
    public int payID;
    public string headImage;
    public string desc;
    public string uiPrefab;
}
