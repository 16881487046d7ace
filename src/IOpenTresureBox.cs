/// <summary>
/// 大宝箱接口，该接口用于获得开奖数据后回调
/// </summary>
public interface IOpenTresureBox
{
    /// <summary>
    /// 向服务器发送卡片ID
    /// </summary>
    void SendCardToServer();

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="itemArr"></param>
    void GetItems(LotteryAward[] itemArr);
}
