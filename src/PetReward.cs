/// <summary>
/// 宠物寻宝奖励（Search表）
/// </summary>
public class PetReward
{
    public int id;
    public string needGold;
    public string[] rewardType;
    public string[] num;
    /// <summary>
    /// Weights against a 0–99 roll, parallel to rewardType and num.
    /// </summary>
    public string[] chance;
}
