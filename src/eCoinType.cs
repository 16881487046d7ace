/// <summary>
/// Leaderboard coin kinds: gold is 0, silver is 1 and big_coin is 2.
/// </summary>
public enum eCoinType
{
    gold,   //金币
    silver, //银币
    big_coin , //大金币

};
