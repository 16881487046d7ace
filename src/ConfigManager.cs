/*
 * Loads the game's JSON tables from Resources/config once, when the singleton is built, and
 * answers lookups from the cached lists. Field initializers read each table before the constructor
 * body builds the pet dictionary. List lookups use Find, so a missing id returns the default
 * value, null for class rows. GetConfig instead searches loaded assets by name on every call.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 配置表管理：读取Resources/config下的表
/// </summary>
public class ConfigManager : ZPStudio.TSingleton<ConfigManager>
{
    List<LevelData> levels = Load<LevelData>("Level");
    List<TaskConfig> tasks = Load<TaskConfig>("Task");
    List<HeroData> heroes = Load<HeroData>("Hero");
    List<HeroLevelConfig> heroLevels = Load<HeroLevelConfig>("HeroLevel");
    List<PayCost> pays = Load<PayCost>("PayCost");
    List<GiftConfig> gifts = Load<GiftConfig>("Gift");
    List<ToolsData> goods = Load<ToolsData>("Goods");
    List<SuggestsConfig> suggests = Load<SuggestsConfig>("Suggests");
    List<RideXML> rides = Load<RideXML>("Ride");
    public Dictionary<int, PetXmlData> petXmlDataDict = new Dictionary<int, PetXmlData>();

    public ConfigManager()
    {
        foreach (PetXmlData pet in Load<PetXmlData>("Pet"))
        {
            // Pets are keyed petId*100+level, so pet 3 at level 5 is 305; a later row with the
            // same key replaces the earlier one.
            petXmlDataDict[pet.petId * 100 + pet.level] = pet;
        }
    }

    static List<T> Load<T>(string name)
    {
        // Resources.Load returns null for a missing asset, so reading text then throws and
        // construction fails.
        return JsonMapper.ToObject<List<T>>(Resources.Load<TextAsset>("config/" + name).text);
    }

    public int RoleMaxLevel
    {
        // Max level is the number of rows in the HeroLevel table, not a level value read from it.
        get { return heroLevels.Count; }
    }

    public int RoleCount
    {
        get { return heroes.Count; }
    }

    public int LevelSize
    {
        get { return levels.Count; }
    }

    public LevelData GetLevelConfig(int mission)
    {
        return levels.Find(l => l.id == mission);
    }

    public TaskConfig GetTaskConfig(int mission)
    {
        return tasks.Find(t => t.id == mission);
    }

    public HeroData GetHeroConfig(int heroId)
    {
        return heroes.Find(h => h.heroId == heroId);
    }

    public HeroLevelConfig GetHeroLevelConfig(int level)
    {
        return heroLevels.Find(h => h.level == level);
    }

    /// <summary>
    /// 关卡内可换的角色：当前角色以外的角色
    /// </summary>
    public List<int> GetRoleChangeList(int currentRoleId)
    {
        List<int> list = new List<int>();
        foreach (HeroData hero in heroes)
        {
            // Keeps the Hero table's order; an id absent from the table leaves every hero in the
            // list.
            if (hero.heroId != currentRoleId) list.Add(hero.heroId);
        }
        return list;
    }

    public PayCost GetPayConfig(ChargeID id)
    {
        return pays.Find(p => p.id == (int)id);
    }

    public GiftConfig GetGiftConfig(GiftBagPanel.GiftType type)
    {
        return gifts.Find(g => g.id == (int)type);
    }

    public List<ToolsData> GetGoodsList()
    {
        // Returns the cached list itself, so a caller's changes persist for every later call.
        return goods;
    }

    public List<SuggestsConfig> GetSuggestsList()
    {
        return suggests;
    }

    public PetXmlData GetPetConfig(int petId, int level)
    {
        PetXmlData data;
        // TryGetValue leaves data null when the key is absent.
        petXmlDataDict.TryGetValue(petId * 100 + level, out data);
        return data;
    }

    public int GetRideCount()
    {
        return rides.Count;
    }

    public RideXML GetRideInfo(int rideId)
    {
        return rides.Find(r => r.rideID == rideId);
    }

    public List<RideXML> GetRdieBaseList()
    {
        return rides;
    }

    /// <summary>
    /// Resources/config下按名字取配置组件
    /// </summary>
    public T GetConfig<T>(string name) where T : MonoBehaviour
    {
        // Loads every MonoBehaviour asset under config each call and returns the first whose name
        // and type both match.
        foreach (MonoBehaviour config in Resources.LoadAll<MonoBehaviour>("config"))
        {
            if (config.name == name && config is T) return (T)config;
        }
        return null;
    }
}
