/// <summary>
/// 推荐购买项
/// </summary>
public class SuggestsConfig
{
    public int payID;
    public string icon;
}
