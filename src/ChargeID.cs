/// <summary>
/// Payment item IDs. Explicit values leave gaps, and each unmarked member counts up from the one
/// before it, so RoleAdd2_3 = 9 makes RoleAdd_Max 12.
/// </summary>
public enum ChargeID
{
    None = -1,
    Coins_20000 = 1,
    Coins_10000 = 2,

    RoleAdd2_3 = 9, //升2-3级
    RoleAdd3_4,
    RoleAdd4_5,
    RoleAdd_Max,//升满级

    LevelUnLock = 19,
    RoleRevive = 20,
    Diamond_50 = 21,
    Diamond_120,
    Diamond_200,
    Diamond_300,

    Role_XD_SX = 29,
    Role_XE_JJ = 30,
    Role_XD_FBI = 31,
    Role_GTQ_TZB = 32,
    Gift_XD_SX = 33,
    Gift_XE_JJ = 34,

    Pet_EMO = 35,
    Pet_Mao,
    Pet_Zhu,
    Pet_ShiZi,
    Pet_XiongMao,
    Pet_TuZi,

    Gift_Pet = 41,
    /// <summary>
    /// Counts on from Role_GTQ = 42, so AllRoleUnlock is 43 and BulletGift is 46.
    /// </summary>
    Role_GTQ = 42,
    AllRoleUnlock,//解锁全部英雄
    SuperGift,//超值礼物 8元
    FirstBulletGift,//首充礼包
    BulletGift,//炮台礼包

}
