/// <summary>
/// Holds two experience counters, cupEXP and needEXP; because this is a struct, both start at 0.
/// </summary>
public struct Exp
{
    public int cupEXP;
    public int needEXP;

};
