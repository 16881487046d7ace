/// <summary>
/// 计费点：rmbcost单位为分
/// </summary>
public class PayCost
{
    public int id;
    public int rmbcost;
    public string desc;
    public int payType;

    public int GetYuan()
    {
        // Integer division truncates, so 150 gives 1 here while GetYuanFloat gives 1.5.
        return rmbcost / 100;
    }

    public float GetYuanFloat()
    {
        return rmbcost / 100f;
    }
}
