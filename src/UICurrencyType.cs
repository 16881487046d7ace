/*
 * Lists every kind the UI treats as a currency or reward: money, item tools, heroes, clothes,
 * pets, rides, gift packs, and coin packs for raising or maxing pet, ride and role levels. No
 * member is given a value, so each member's number is its position counted from None at 0. MAX_CNT
 * closes the list and equals the count of the kinds before it.
 */
using UnityEngine;
/// <summary>
/// MAX_CNT works out to 73: None is 0, NutMax is 72, and the last member takes the next number, so
/// an array of length MAX_CNT has one slot per kind. Inserting a member anywhere before the end
/// raises MAX_CNT and shifts every later number, so any value saved or tabled as an integer would
/// then name a different kind. Adding a member just before MAX_CNT keeps all earlier numbers
/// unchanged.
/// </summary>
public enum UICurrencyType
{
    /// <summary>
    /// None is 0, so an unassigned field holds None, and None also takes slot 0 in any array sized
    /// by MAX_CNT.
    /// </summary>
    None,
    /// <summary>
    /// Diamond is 1 and Coin is 2. Members with the same name in other enums carry different
    /// numbers: Pet_Mao is 31 here but 36 in ChargeID, so casting between the two enums would not
    /// pair members by name.
    /// </summary>
    Diamond,//钻石
    Coin,   //金币
    /// <summary>
    /// 苹果坚果道具
    /// </summary>
    Tools1_Apple,
    /// <summary>
    /// 磁铁道具
    /// </summary>
    Tools2_Magnet,
    /// <summary>
    /// 爆炸道具
    /// </summary>
    Tools3_Ploy,
    /// <summary>
    /// 双倍道具
    /// </summary>
    Tools4_DoubleCoin,
    /// <summary>
    /// 坚果货币
    /// </summary>
    Nut,

    
    /// <summary>
    /// 熊大
    /// </summary>
    HeroXD,
    /// <summary>
    /// 熊二
    /// </summary>
    HeroXE,
    /// <summary>
    /// 光头强
    /// </summary>
    HeroGTQ,

    /// <summary>
    /// 橘子道具
    /// </summary>
    Tools5_Orange,
    /// <summary>
    /// 香蕉
    /// </summary>
    Tools6_Banana,
    /// <summary>
    /// 西瓜
    /// </summary>
    Tools7_Watermelon,
    /// <summary>
    /// 大宝箱道具
    /// </summary>
    Tools8_Chest,
    /// <summary>
    /// 体力
    /// </summary>
    physical,
    /// <summary>
    /// 枪火能量（子弹数量）
    /// </summary>
    Gun,
    /// <summary>
    /// 怪兽寻宝
    /// </summary>
    PetXunBao,
    /// <summary>
    /// 怪兽寻宝加速奖励
    /// </summary>
    PetXunBaoJiaSu,
    /// <summary>
    /// 怪兽喂养加速
    /// </summary>
    PetWeiYangJiaSu,
    /// <summary>
    /// 小宝箱抽奖
    /// </summary>
    LotteryRaffle,
    /// <summary>
    /// 解锁关卡
    /// </summary>
    ChapterUnlock,
    /// <summary>
    /// 开宝箱
    /// </summary>
    BoxOpen,
    /// <summary>
    /// 复活
    /// </summary>
    DeadRelive,
    
    //新添衣服
    /// <summary>
    /// 猫头鹰毛衣熊大毛衣
    /// </summary>
    ClothMaoZi,

    /// <summary>
    /// 金箍棒猫头鹰毛衣
    /// </summary>
    ClothWuKong,

    /// <summary>
    /// 精英毛衣
    /// </summary>
    ClothJingCha,

    /// <summary>
    /// 超级精英毛衣
    /// </summary>
    ClothJiJia,

    /// <summary>
    /// 特警毛衣
    /// </summary>
    ClothTeJing,

    /// <summary>
    /// 宠物狐狸，旧的
    /// </summary>
    Pet_HuLi,

    /// <summary>
    /// 宠物 EMO，旧的
    /// </summary>
    Pet_EMo,
    /// <summary>
    /// 宠物猫，旧的
    /// </summary>
    Pet_Mao,
    /// <summary>
    /// 宠物 狮子，旧的
    /// </summary>
    Pet_ShiZi,
    /// <summary>
    /// 宠物，猪，旧的
    /// </summary>
    Pet_Zhu,
    /// <summary>
    /// 宠物狗，旧的
    /// </summary>
    Pet_Gou,
    /// <summary>
    /// 宠物 熊猫，旧的
    /// </summary>
    Pet_XiongMao,
    /// <summary>
    /// 宠物 兔子，旧的
    /// </summary>
    Pet_TuZi,

    //新添衣服
    /// <summary>
    /// 飞天猫头鹰毛衣熊大毛衣(FBI)
    /// </summary>
    ClothFBI,
   
    /// <summary>
    /// 送上飞机
    /// </summary>
    Gift_SX,
    /// <summary>
    /// 捡宠进球
    /// </summary>
    Gift_JJ,
    /// <summary>
    /// 宠物大礼包
    /// </summary>
    Gift_Pet,
    /// <summary>
    /// 所有英雄礼包
    /// </summary>
    Gift_AllRole,

    /// <summary>
    /// 首充礼包
    /// </summary>
    Gift_First,

    /// <summary>
    /// 首次炮弹礼包
    /// </summary>
    FirstBulletGift,
    /// <summary>
    /// 炮弹礼包
    /// </summary>
    BulletGift,

    /// <summary>
    /// 全部解锁
    /// </summary>
    UnlockAll,

    // 宠物葫芦满级金币包
    Pet_HuLi_Max,
    // 宠物区满级金币包
    Pet_EMo_Max,
    // 宠物猫满及金币包
    Pet_Mao_Max,
    // 宠物狮子满级金币包
    Pet_ShiZi_Max,
    // 宠物屎猪满级别金币包
    Pet_Zhu_Max,
    // 宠物狗满级金币包
    Pet_Gou_Max,
    // 宠物熊猫满级金币包
    Pet_XiongMao_Max,
    // 宠物兔子满级金币包
    Pet_TuZi_Max,


    // 坐骑恐龙
    Ride_KongLong,

    // 坐骑警车
    Ride_JiJia,

    // 坐骑恐龙满级金币包
    Ride_KongLong_Max,
    
    // 坐骑警车满级金币包
    Ride_JiJia_Max,

    //恐龙下一级金币包
    Ride_KongLong_Level,

    //警车下一级金币包
    Ride_JiJia_Levek,

    //宠物葫芦下一级金币包
    Pet_HuLi_Level,

    //宠物鱼下一级金币包
    Pet_EMo_Level,

    //宠物猫下一级金币包
    Pet_Mao_Level,

    //宠物狮子下一级金币包
    Pet_ShiZi_Level,

    //宠物猪下一级金币包
    Pet_Zhu_Level,

    //宠物狗下一级金币包
    Pet_Gou_Level,

    //宠物熊猫下一级金币包
    Pet_XiongMao_Level,

    //宠物兔子下一级金币包
    Pet_TuZi_Level,

    //熊大下一级金币包
    RoleLevel_2_3,

    //光头强下一级金币包
    RoleLevel_3_4,

    //熊二下一级金币包
    RoleLevel_4_5,

    //人物满级金币包
    RoleLevel_5,

    //枪枚坚果最大值
    NutMax,

    /// <summary>
    /// 货币种类
    /// </summary>
    MAX_CNT
}
