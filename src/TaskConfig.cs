/// <summary>
/// 关卡任务：消灭敌人数及奖励（rewardType 1钻石，其他金币）
/// </summary>
public class TaskConfig
{
    public int id;
    public int enemyCount;
    public int rewardType;
    public int rewardCount;
}
