// Stand-in for the iOS analytics SDK (IOSLogSDKManager): takes the log fields and sends nothing.
/// <summary>
/// iOS日志SDK
/// </summary>
public class IOSLogSDKManager
{
    public static readonly IOSLogSDKManager Instance = new IOSLogSDKManager();

    public void InitLog(int type) { }
    public void SetDeathScore(int v) { }
    public void SetDeathDistance(int v) { }
    public void SetDeathRoadName(int v) { }
    public void SetDeathRevieveCount(int v) { }
    public void SetDeathCoinCollection(int v) { }
    public void SetDeathGameTime(int v) { }
    public void SetDeathResult(int v) { }
    public void SetConsumeItemId(int v) { }
    public void SetConsumeDistance(int v) { }
    public void SetConsumeMaxLevel(int v) { }
    public void SetConsumeCardNum(int v) { }
    public void SetConsumeDiamondNum(int v) { }
    public void SetConsumePath(int v) { }
    public void SetPageType(int v) { }
    public void SetPageFrom(string v) { }
    public void SetPageTo(string v) { }
    public void SetPageRemark(string v) { }
    public void SetChargeId(int v) { }
    public void SetChargeMoney(float v) { }
    public void SetChargeLevel(int v) { }
    public void SetChargeMaxLevel(int v) { }
}
