/// <summary>
/// 付费统计：当日付费和累计付费（元），由成功的计费累加
/// </summary>
public class PayStatistics : ZPStudio.TSingleton<PayStatistics>
{
    public float DailyPay
    {
        // The stored daily sum counts only while the stored day is today; otherwise the result is
        // 0.
        get { return GameRecordUtil.GetInt("PayDay") == Today ? GameRecordUtil.GetInt("DailyPay") / 100f : 0; }
    }

    public float TotalPrice
    {
        get { return GameRecordUtil.GetInt("TotalPrice") / 100f; }
    }

    /// <summary>
    /// 记一次付费，单位分
    /// </summary>
    public void AddPay(int fen)
    {
        // On a new day the daily sum restarts. If PayDay holds yesterday with 600, daily becomes
        // just fen.
        int daily = GameRecordUtil.GetInt("PayDay") == Today ? GameRecordUtil.GetInt("DailyPay") : 0;
        GameRecordUtil.SetInt("PayDay", Today);
        GameRecordUtil.SetInt("DailyPay", daily + fen);
        GameRecordUtil.SetInt("TotalPrice", GameRecordUtil.GetInt("TotalPrice") + fen);
    }

    static int Today
    {
        // Today's local date as a number, for example yyyyMMdd parsed into an int.
        get { return int.Parse(System.DateTime.Now.ToString("yyyyMMdd")); }
    }
}
