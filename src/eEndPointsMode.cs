/// <summary>
/// End-point modes: AUTO is 0, AUTOCLOSED is 1 and EXPLICIT is 2; AUTO is the default.
/// </summary>
public enum eEndPointsMode
{
    AUTO = 0,
    AUTOCLOSED ,
    EXPLICIT ,
}
