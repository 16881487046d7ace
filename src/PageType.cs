/// <summary>
/// 界面跳转日志的类型：1界面切换，2界面内点击
/// </summary>
public enum PageType
{
    PageType_Pet = 2,
}
