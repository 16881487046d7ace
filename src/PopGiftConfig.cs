/// <summary>
/// 弹出礼包配置：礼包、界面、概率（百分比）、可弹次数
/// </summary>
public class PopGiftConfig
{
    public int giftId;
    public int panelId;
    /// <summary>
    /// Held as an int, so a percentage takes whole values only.
    /// </summary>
    public int probability;
    public int num;
}
