/// <summary>
/// 货币商店的商品
/// </summary>
public class ToolsData
{
    public int payID;
}
