/// <summary>
/// 角色等级配置：生命与子弹数
/// </summary>
public class HeroLevelConfig
{
    public int level;
    public int life;
    public int bulletSize;
}
