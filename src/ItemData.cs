/// <summary>
/// 物品（ID即UICurrencyType）
/// </summary>
public class ItemData
{
    public int id;
    public string desc;
}
