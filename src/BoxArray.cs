/// <summary>
/// Eight directions, the four straight sides first and then the four diagonals, numbered 0 to 7.
/// </summary>
public enum BoxArray
{
    正上,
    正下,
    正左,
    正右,
    左上,
    左下,
    右上,
    右下
}
