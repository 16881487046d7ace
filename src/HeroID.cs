/// <summary>
/// 角色ID
/// </summary>
public enum HeroID
{
    Hei = 1,
    Sangchi = 4,
    Qi = 8,
}
