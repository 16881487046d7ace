/// <summary>
/// Game state, orientation, wrap and prop enums, each numbered from 0, so the first member of each
/// is its default.
/// </summary>
public enum eGameState
{
    init,
    running,
    dead,
    mission_complete,
    entrance,
    none,
};

public enum eOrientationMode
{
    NODE = 0,
    TANGENT,
};

public enum eWrapMode
{
    ONCE = 0,
    LOOP,
};

public enum eProp
{
    magnet = 0,
    heart,
    luckyCoin,
    flight,
    doughnut,
    star,
    nut,
    apple,
    orange,
    banana,
    watermelon,
    Chest,//大宝箱
    Honey,
    JinGubang,//金箍子
    JiJiaMao,//护甲值
    hongbao,//红包
    hammer,
    baoxiangBoss,//Boss宝箱
    /// <summary>
    /// The last prop, with the value 18.
    /// </summary>
    坐骑,
    
};
