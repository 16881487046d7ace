/*
 * Reads and writes the save in PlayerPrefs: currencies, role levels, mission stars, world flags,
 * player level and volumes. Keys are a RecordID constant with the currency type, role id, mission
 * or world number appended. Volume setters save first, then raise MusicEvent or EffectEvent so
 * listeners apply the new value. BuyCurrency picks the pack for a request and hands it to the
 * special-user panel or to CurrencyBuyPanel_2.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 存档：货币、角色、关卡、音量，存于PlayerPrefs，键见RecordID
/// </summary>
public static class GameRecordUtil
{
    public static event Action<float> MusicEvent;
    public static event Action<float> EffectEvent;

    public static int GetInt(string key)
    {
        // Unsaved RoleID and PlayerLevel read as 1, so play starts with role 1 at level 1; every
        // other unsaved key reads 0.
        return PlayerPrefs.GetInt(key, key == RecordID.RoleID || key == RecordID.PlayerLevel ? 1 : 0);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static float MusicVolumn
    {
        get { return PlayerPrefs.GetFloat(RecordID.MusicVolumn, 1f); }
        set
        {
            PlayerPrefs.SetFloat(RecordID.MusicVolumn, value);
            if (MusicEvent != null) MusicEvent(value);
        }
    }

    public static float EffectVolumn
    {
        get { return PlayerPrefs.GetFloat(RecordID.EffectVolumn, 1f); }
        set
        {
            PlayerPrefs.SetFloat(RecordID.EffectVolumn, value);
            if (EffectEvent != null) EffectEvent(value);
        }
    }

    #region 货币
    public static int GetCurrency(UICurrencyType type)
    {
        return GetInt(RecordID.Currency + (int)type);
    }

    public static void AddCurrency(UICurrencyType type, int count, UICurrencyType related = UICurrencyType.None)
    {
        SetInt(RecordID.Currency + (int)type, GetCurrency(type) + count);
        // Only a spend with a related currency given sends a cost log, with the amount made
        // positive.
        if (count < 0 && related != UICurrencyType.None)
        {
            LogSender.Instance.sendCurrencyCostLog(type, -count, related);
        }
    }

    /// <summary>
    /// 余额不足时不扣除，返回false
    /// </summary>
    public static bool CostCurrency(UICurrencyType type, int count, UICurrencyType related = UICurrencyType.None)
    {
        // A balance of 30 with count 50 returns false and saves nothing; count 30 succeeds and
        // leaves 0.
        if (GetCurrency(type) < count)
        {
            return false;
        }
        AddCurrency(type, -count, related);
        return true;
    }

    /// <summary>
    /// 打开购买货币的界面（特殊用户为确认界面），买到后回调
    /// </summary>
    public static void BuyCurrency(UICurrencyType type, int count, bool showPanel = false, Action onBought = null, bool fromMenu = false, int unlockType = 0)
    {
        ChargeID id;
        int amount;
        if (type == UICurrencyType.Coin)
        {
            // Coin requests up to 10000 get the 10000 pack; anything above, even 30000, gets
            // 20000.
            id = count <= 10000 ? ChargeID.Coins_10000 : ChargeID.Coins_20000;
            amount = count <= 10000 ? 10000 : 20000;
        }
        else
        {
            int[] packs = { 50, 120, 200, 300 };
            int i = 0;
            while (i < 3 && packs[i] < count) i++;
            // The diamond charge ids are expected to follow Diamond_50 in the same order as packs.
            id = ChargeID.Diamond_50 + i;
            amount = packs[i];
        }
        if (UIManager.isSpecialUser)
        {
            // Special users get the confirm panel instead, with the callback wrapped as a
            // UnityAction, or null when none was given.
            SpecialUserPanel.Show(type, id, onBought == null ? null : new UnityAction(onBought), unlockType, amount);
            return;
        }
        UIManager.instance.ShowPanel("CurrencyBuyPanel_2", 1500).GetComponent<CurrencyBuyPanel_2>().SetPack(type, amount, id, onBought);
    }
    #endregion

    #region 角色
    public static int GetRoleLevel(int roleId)
    {
        // Role 1 defaults to level 1 and the others to 0, so only role 1 is open on a new save.
        return PlayerPrefs.GetInt(RecordID.RoleLevel + roleId, roleId == 1 ? 1 : 0);
    }

    public static void AddRoleLevel(int roleId, int add)
    {
        PlayerPrefs.SetInt(RecordID.RoleLevel + roleId, GetRoleLevel(roleId) + add);
    }

    public static bool IsRoleOpen(int roleId)
    {
        return GetRoleLevel(roleId) >= 1;
    }

    /// <summary>
    /// 是否有角色已升到2级及以上（免费升级之后）
    /// </summary>
    public static bool IsHasRoleLevelMoreThan2()
    {
        for (int i = 1; i <= ConfigManager.Instance.RoleCount; i++)
        {
            if (GetRoleLevel(i) >= 2) return true;
        }
        return false;
    }

    public static bool IsGetAllRole()
    {
        for (int i = 1; i <= ConfigManager.Instance.RoleCount; i++)
        {
            if (!IsRoleOpen(i)) return false;
        }
        return true;
    }

    public static bool IsGetMecBear2()
    {
        return GetRoleLevel(8) >= ConfigManager.Instance.RoleMaxLevel;
    }

    public static bool IsGetDXBear1()
    {
        return GetRoleLevel(4) >= ConfigManager.Instance.RoleMaxLevel;
    }

    /// <summary>
    /// 弹出的礼包都已拥有
    /// </summary>
    public static bool isHaveAllGift()
    {
        // FirstPayGift counts as owned only at exactly 100, and PetGift only at exactly 1.
        return IsGetAllRole() && IsGetMecBear2() && IsGetDXBear1() && GetInt(RecordID.PetGift) == 1 && GetInt(RecordID.FirstPayGift) == 100;
    }
    #endregion

    #region 关卡
    public static int GetMissionStar(int mission)
    {
        // Unplayed missions read -1 from the save and report 0 stars.
        return Mathf.Max(0, PlayerPrefs.GetInt(RecordID.MissionStar + mission, -1));
    }

    public static bool IsMissionPass(int mission)
    {
        // A saved 0 still counts as passed, since only the -1 default means unplayed.
        return PlayerPrefs.GetInt(RecordID.MissionStar + mission, -1) >= 0;
    }

    public static void SetMissionPass(int mission, int star)
    {
        // Keeps the best result: a saved 2 with a new 1 stays 2, and an unplayed mission given 0
        // stores 0, which marks it passed.
        PlayerPrefs.SetInt(RecordID.MissionStar + mission, Mathf.Max(star, PlayerPrefs.GetInt(RecordID.MissionStar + mission, -1)));
    }

    public static bool IsMissionOpen(int mission)
    {
        // Mission 1 is always open; others open once they or the mission before them is passed.
        return mission == 1 || IsMissionPass(mission) || IsMissionPass(mission - 1);
    }

    public static int GetTotalMissionStar()
    {
        int total = 0;
        for (int i = 1; i <= ConfigManager.Instance.LevelSize; i++)
        {
            total += GetMissionStar(i);
        }
        return total;
    }

    public static bool GetPassWorld(int world)
    {
        return GetInt(RecordID.PassWorld + world) == 1;
    }

    public static void SetPassWorld(int world, bool pass)
    {
        SetInt(RecordID.PassWorld + world, pass ? 1 : 0);
    }
    #endregion

    public static void AddPlayLevel()
    {
        // An unsaved level reads 1, so the first call saves 2.
        SetInt(RecordID.PlayerLevel, GetInt(RecordID.PlayerLevel) + 1);
    }
}
