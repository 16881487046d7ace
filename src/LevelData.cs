/// <summary>
/// 关卡配置：场景名、首次通关奖励钻石、解锁所需星数、推荐生命
/// </summary>
public class LevelData
{
    public int id;
    public string scname;
    public int reward;
    public int unlockStar;
    /// <summary>
    /// MissionItem compares this against the hero's life for the current role level.
    /// </summary>
    public int life;
}
