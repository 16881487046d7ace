/// <summary>
/// Two ball kinds: spinBall is 0 and roundBall is 1.
/// </summary>
public enum BallType
{
    spinBall ,
    roundBall , 
}
