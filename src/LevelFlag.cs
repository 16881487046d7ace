/// <summary>
/// LOCK is 0, UNLOCK is -1 and STAR0 is -2, while STAR1 to STAR3 equal their star counts of 1 to 3.
/// </summary>
public enum LevelFlag
{
    STAR0 = -2,
    UNLOCK = -1,
    LOCK = 0,
    STAR1 = 1,
    STAR2,
    STAR3
}
