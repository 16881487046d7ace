/// <summary>
/// 层编号与层掩码
/// </summary>
public static class Layer
{
    /// <summary>
    /// Unity layer numbers, compared against gameObject.layer.
    /// </summary>
    public const int playerIndex = 8;
    public const int PlayerFlashIndex = 9;
    public const int MonsterTriggerIndex = 10;
    public const int MonsterAttackIndex = 11;
    public const int coinIndex = 12;
    public const int PropIndex = 13;
    public const int obstacleIndex = 14;
    public const int platformIndex = 15;
    public const int backgroundIndex = 16;
    public const int TurnTriggerIndex = 17;

    /// <summary>
    /// A mask with one bit per layer: (1 &lt;&lt; 8) | (1 &lt;&lt; 9) = 768 covers both player
    /// layers.
    /// </summary>
    public const int player = 1 << playerIndex | 1 << PlayerFlashIndex;
    public const int platform = 1 << platformIndex;
}
