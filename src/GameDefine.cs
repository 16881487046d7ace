/// <summary>
/// 云控开关，由AldeniaSDK按服务器配置设置
/// </summary>
public static class GameDefine
{
    /// <summary>
    /// Gift popups start on; the other switches hold their type's default until set.
    /// </summary>
    public static bool isShowGift = true;
    public static int showBtnCount;
    public static ShowPayCountType isShowPayCount = ShowPayCountType.默认;
    public static PayMethod DeadContinue;
    public static int DeadCost;
    public static PayMethod lockPan;
    public static int LockCost;
}
