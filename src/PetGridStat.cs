/// <summary>
/// Pet grid states are numbered 1 to 3, so the zero default matches no member.
/// </summary>
public enum PetGridStat
{
    normal = 1,//正常
    searching = 2,//查找中
    searchFinish = 3, //查找完毕
}
