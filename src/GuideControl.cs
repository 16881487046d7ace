/// <summary>
/// 关卡内新手引导
/// </summary>
public static class GuideControl
{
    public enum GuideType
    {
        Attack,
    }

    /// <summary>
    /// 攻击引导：亮起攻击按钮的提示特效，怪物被打死时关闭
    /// </summary>
    public static void Enter(GuideType type)
    {
        PlayPanel.self.attackEffect.SetActive(true);
    }
}
