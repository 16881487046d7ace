/// <summary>
/// Holds the saved-data keys in one place. Each string must stay unique across the class, as its
/// region comment requires, because two constants with the same text would read and write one
/// stored value. PassWorld_, MissionStar_ and GetPet_ end in an underscore and read as prefixes:
/// adding an ID such as 12 to MissionStar_ gives MissionStar_12. Several strings differ from their
/// constant names, for example PetShow stores under PPet, PetArmor under Armor and IsAllOpen under
/// GeneralControl, so search stored data by the string rather than the name.
/// </summary>
public static class RecordID
{
    #region 存储系统：存储容器，Key值唯一
    /// <summary>
    /// 根据游戏情况存储玩家拥有人物ID
    /// </summary>
    public const string RoleID = "RoleID";

    /// <summary>
    /// 根据游戏情况人物ID对应存储人物等级
    /// </summary>
    public const string RoleLevel = "RoleLevel";

    /// <summary>
    /// 存储首充礼包信息
    /// </summary>
    public const string FirstPayGift = "FirstPayGift";
    /// <summary>
    /// 存储钢蛋、金币、钻石数量
    /// </summary>
    public const string Currency = "Currency";

    /// <summary>
    /// 存储玩家当前等级
    /// </summary>
    public const string PlayerLevel = "PlayerLevel";

    /// <summary>
    /// 存储玩家当前经验
    /// </summary>
    public const string PlayerExp = "PlayerExp";
    /// <summary>
    /// 存储大宝箱数量
    /// </summary>
    public const string ChestNum = "ChestNum";  
    /// <summary>
    /// 玩家当前宠物展示
    /// </summary>
    public const string PetShow = "PPet";
    /// <summary>
    /// 坐骑等级
    /// </summary>
    public const string RideLevel = "RideLevel";
    /// <summary>
    /// 主角当前坐骑
    /// </summary>
    public const string RideCurID = "RideCurID";
    /// <summary>
    ///是否大礼包已买
    /// </summary> 
    public const string PetGift = "PetGift";
    /// <summary>
    /// 人物大保已买
    /// </summary>
    public const string RoleGift = "RoleGift";
    /// <summary>
    /// 失败免费复活
    /// </summary>
    public const string IsFreeRelive = "IsFreeRelive";

    /// <summary>
    /// 是否显示用户礼包
    /// </summary>
    public const string IsShowGift = "IsShowGift";

    /// <summary>
    /// 游戏角落是否显示下一周帮助提示
    /// </summary>
    public const string IsShowPayHint = "isShowPayHint";

    /// <summary>
    /// 是否特殊用户（是否屏蔽99元试炼场）
    /// </summary>
    public const string IsSpecialUser = "SpecialControl";
    /// <summary>
    /// 云控，是不是开启全部
    /// </summary>
    public const string IsAllOpen = "GeneralControl";

    /// <summary>
    /// 记录玩游戏的天数
    /// </summary>
    public const string LoginDay = "LoginDay";
    /// <summary>
    /// 上次登陆日期
    /// </summary>
    public const string LastLoginTime = "LastLoginTime";

    /// <summary>
    /// 章节是否已经被解锁
    /// </summary>
    public const string PassWorld = "PassWorld_";

    /// <summary>
    /// 关卡星级
    /// </summary>
    public const string MissionStar = "MissionStar_";

    /// <summary>
    /// 捡宠捡宠物路径
    /// </summary>
    public const string PetMangent = "PetMagnet";

    /// <summary>
    /// 记录玩家怪兽的护甲值
    /// </summary>
    public const string PetArmor = "Armor";

   /// <summary>
   /// 记录宠物是否解锁
   /// </summary>
    public const string PetUnLock = "GetPet_";

   /// <summary>
   /// 声音开关
   /// </summary>
    public const string MusicVolumn = "MusicVolumn";
    /// <summary>
    /// Kept separate from MusicVolumn under the one sound-switch summary, so music and effect
    /// settings are stored apart. Changing the text of either key would leave settings saved
    /// earlier under the old key, where they would no longer be read.
    /// </summary>
    public const string EffectVolumn = "EffectVolumn";
}
#endregion
