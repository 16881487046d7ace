/// <summary>
/// Rotation direction: 顺时针 is 0 and 逆时针 is 1.
/// </summary>
public enum MoveType
{
    顺时针,
    逆时针,
}
