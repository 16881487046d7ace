/// <summary>
/// Trigger source kinds; roundBall is 0 here but 1 in BallType.
/// </summary>
public enum TriggerType
{
    roundBall,
    spinBall,
    head,
    step,
    explode,
}
