/// <summary>
/// Level task kinds; None is 0, followed by TimeLimit, Collect and Rescue.
/// </summary>
public enum TaskKind
{
    None,
    TimeLimit,//限时
    Collect,//收集
    Rescue,
    // 救人
}
