/// <summary>
/// 预制体的版本
/// </summary>
public enum Prefab_V 
{
    /// <summary>
    /// 旧预制体
    /// </summary>
    OldPrefab,
    /// <summary>
    /// 新预制体
    /// </summary>
    NewPrefab,
}
