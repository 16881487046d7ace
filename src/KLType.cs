/// <summary>
/// Two KLType kinds: 翼龙 is 0 and 长颈龙 is 1.
/// </summary>
public enum KLType
{
    翼龙,
    长颈龙,
}
