/*
 * Loads the player level-up table from XML on first use and answers queries by level. Each child
 * element becomes one PlayUpdateData whose attributes are kept as strings and parsed to int when
 * queried. IsPlayerUpdate compares the saved player exp with the row's NeedExp, and GetData
 * returns the whole reward row.
 */
using System.Collections.Generic;
using System.Security;
using UnityEngine;

/// <summary>
/// 玩家升级表（Resources/config/PlayerUpdate.xml）
/// </summary>
public static class PlayerUpdate
{
    static List<PlayUpdateData> datas;

    public static void ReadXml()
    {
        Mono.Xml.SecurityParser parser = new Mono.Xml.SecurityParser();
        parser.LoadXml(Resources.Load<TextAsset>("config/PlayerUpdate").text);
        // A new list on every call, so calling ReadXml again replaces the table.
        datas = new List<PlayUpdateData>();
        foreach (SecurityElement node in parser.ToXml().Children)
        {
            PlayUpdateData data = new PlayUpdateData();
            data.Level = node.Attribute("Level");
            data.NeedExp = node.Attribute("NeedExp");
            data.gold = node.Attribute("gold");
            data.diamond = node.Attribute("diamond");
            data.pineapple = node.Attribute("pineapple");
            data.strawberry = node.Attribute("strawberry");
            data.banana = node.Attribute("banana");
            data.watermelon = node.Attribute("watermelon");
            datas.Add(data);
        }
    }

    /// <summary>
    /// 经验已达到该等级的升级所需
    /// </summary>
    public static bool IsPlayerUpdate(int playerLevel)
    {
        if (datas == null) ReadXml();
        foreach (PlayUpdateData data in datas)
        {
            // The first row with a matching level decides. If no row matches, the method returns
            // false.
            if (int.Parse(data.Level) == playerLevel)
            {
                return GameRecordUtil.GetInt(RecordID.PlayerExp) >= int.Parse(data.NeedExp);
            }
        }
        return false;
    }

    /// <summary>
    /// 该等级的升级奖励行
    /// </summary>
    public static PlayUpdateData GetData(int playerLevel)
    {
        if (datas == null) ReadXml();
        // Gives the type's default when no row has this level.
        return datas.Find(data => int.Parse(data.Level) == playerLevel);
    }
}
