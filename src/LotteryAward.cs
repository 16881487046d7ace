/// <summary>
/// 开宝箱抽到的奖励
/// </summary>
public class LotteryAward
{
}
