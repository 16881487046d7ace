/// <summary>
/// Close bounce kinds; None is 0 and is the default field value.
/// </summary>
public enum CloseBounceType
{
    None,
    Player, 
    RoundBall,
}
