/// <summary>
/// Ground layer tag for a box; None is 0, followed by FirstGround and SencondGround.
/// </summary>
public enum BoxGroundType
{
    None,
    FirstGround,
    SencondGround,
}
