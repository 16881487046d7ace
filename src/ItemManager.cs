/*
 * Looks up item rows parsed from the item JSON config and translates between role, pet and ride
 * ids and item ids. The item list is parsed once, when the singleton is constructed. Role ids are
 * 1-based positions in roleItems, and pet ids are 1-based offsets from Pet_HuLi. GetItemLevel
 * reverses these mappings to read the level of the matching role, pet or ride.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 物品管理：物品描述，角色/宠物与物品ID的对应
/// </summary>
public class ItemManager : ZPStudio.TSingleton<ItemManager>
{
    /// <summary>
    /// Position plus one is the role id. RoleId2ItemId and GetItemLevel both depend on this order.
    /// </summary>
    static readonly UICurrencyType[] roleItems = { UICurrencyType.HeroXD, UICurrencyType.HeroGTQ, UICurrencyType.HeroXE, UICurrencyType.ClothWuKong,
        UICurrencyType.ClothTeJing, UICurrencyType.ClothFBI, UICurrencyType.ClothJingCha, UICurrencyType.ClothJiJia };

    List<ItemData> items = JsonMapper.ToObject<List<ItemData>>(Resources.Load<TextAsset>("config/Item").text);

    public ItemData GetItem(int itemId)
    {
        // Returns the element type's default when no row has this id.
        return items.Find(i => i.id == itemId);
    }

    public UICurrencyType RoleId2ItemId(int roleId)
    {
        // Role 1 gives HeroXD and role 8 gives ClothJiJia. Role 0 or a role above 8 is out of
        // range and throws.
        return roleItems[roleId - 1];
    }

    public UICurrencyType PetId2ItemId(int petId)
    {
        // Pet 1 maps to Pet_HuLi and pet 2 to the enum value after it.
        return UICurrencyType.Pet_HuLi + (petId - 1);
    }

    /// <summary>
    /// 角色、宠物、坐骑物品的当前等级，其他为0
    /// </summary>
    public int GetItemLevel(int itemId)
    {
        // IndexOf gives -1 for item ids that are not role items.
        int role = System.Array.IndexOf(roleItems, (UICurrencyType)itemId);
        if (role >= 0)
        {
            return GameRecordUtil.GetRoleLevel(role + 1);
        }
        if (itemId >= (int)UICurrencyType.Pet_HuLi && itemId <= (int)UICurrencyType.Pet_TuZi)
        {
            // Reverses PetId2ItemId: Pet_HuLi maps back to pet 1.
            return Pet_Manager.GetPetLevel(itemId - (int)UICurrencyType.Pet_HuLi + 1);
        }
        if (itemId == (int)UICurrencyType.Ride_KongLong || itemId == (int)UICurrencyType.Ride_JiJia)
        {
            // Ride_KongLong maps to ride 1. Ride_JiJia maps to its enum distance from
            // Ride_KongLong plus one.
            return RideDataManager.instance.GetRideLevel(itemId - (int)UICurrencyType.Ride_KongLong + 1);
        }
        return 0;
    }

    /// <summary>
    /// 已解锁的最大关卡
    /// </summary>
    public static int GetMaxUnLockLevel()
    {
        // Starts at 1, so level 1 is returned even when no mission is open. The loop keeps the
        // highest open index, so open missions 1, 2 and 5 give 5.
        int max = 1;
        for (int i = 1; i <= ConfigManager.Instance.LevelSize; i++)
        {
            if (GameRecordUtil.IsMissionOpen(i)) max = i;
        }
        return max;
    }
}
