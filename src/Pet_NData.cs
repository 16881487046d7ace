/*
 * Keeps per-pet progress in PlayerPrefs and offers static helpers for the pet screen. Level and
 * experience are stored under the names of petName and PetLevel enum members for each id, while
 * the selected pet and the search flags use fixed or id-suffixed keys. Level-dependent stats come
 * from ConfigManager's per-pet, per-level config, so each stat getter first reads the stored
 * level. Reward rows are parsed from the Search resource into a static list that findRewardInfo
 * indexes, so ReadRewardXml must run before that lookup. Pet prefabs are cached by model name,
 * either up front in PreloadPet or lazily on first creation.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class Pet_Manager : MonoBehaviour
{
    private Dictionary<int, PetXmlData> petDict;

    #region 静态变量
    /// <summary>
    /// Appended to by ReadRewardXml in file order; findRewardInfo reads it by position.
    /// </summary>
    public static List<PetReward> petReward = new List<PetReward>();

    public static Exp expValue = new Exp();

    public static int PetMaxLevel = 8;

    /// <summary>
    /// Prefab cache keyed by model name, shared by PreloadPet and CreatPet so each model is loaded
    /// from Resources at most once per key.
    /// </summary>
    private static Dictionary<string, GameObject> petPrefabDic = new Dictionary<string, GameObject>();

    #region 普通宠物数据
    /// <summary>
    /// The key is the petName member name for the id; a missing key reads as 0, which the rest of
    /// the code treats as locked.
    /// </summary>
    public static int GetPetLevel(int id)
    {
        return PlayerPrefs.GetInt(System.Enum.GetName(typeof(petName), id));
    }

    /// <summary>
    /// Only raises the stored level; an equal or lower value is ignored, so this cannot reset a
    /// pet. Example: stored 3, SetPetLevel(id, 2) leaves 3.
    /// </summary>
    public static void SetPetLevel(int id, int level)
    {
        if (level > GetPetLevel(id))
        {
            PlayerPrefs.SetInt(System.Enum.GetName(typeof(petName), id), level);
        }
    }

    public static void playerPetDataInit()
    {
        for (int i = 0; i < 10; ++i)
        {
            SetPetLevel(i, 0);
            PlayerPrefs.SetInt("isPetDataInited", 1);
        }
    }

    /// <summary>
    /// Toggles isPetUpdateCD between 0 and 1; any stored value other than 0 becomes 0.
    /// </summary>
    public static void changePetUpdateCD()
    {
        if (PlayerPrefs.GetInt("isPetUpdateCD") == 0)
        {
            PlayerPrefs.SetInt("isPetUpdateCD", 1);
        }
        else
        {
            PlayerPrefs.SetInt("isPetUpdateCD", 0);
        }
    }
    /// <summary>
    /// Buckets the stored level into a tier: 1–4 give 1, 5–7 give 2, and any other value, 0 or 8
    /// included, gives 3. Example: level 6 gives tier 2.
    /// </summary>
    public static int GetPetRelayLevel(int petID)
    {
        int petLevel = GetPetLevel(petID);

        if (petLevel > 0 && petLevel <= 4)
        {
            petLevel = 1;
        }
        else if (petLevel > 4 && petLevel <= 7)
        {
            petLevel = 2;
        }
        else
        {
            petLevel = 3;
        }
        return petLevel;

    }
    /// <summary>
    /// Same bucketing as GetPetRelayLevel, but on a level passed in rather than one read from
    /// storage.
    /// </summary>
    public static int GetPetRelayLevelByLvele(int petLevel)
    {
   
        int relayLevel = 1;//cur relay level        
        if (petLevel > 0 && petLevel <= 4)
        {
            relayLevel = 1;
        }
        else if (petLevel > 4 && petLevel <= 7)
        {
            relayLevel = 2;
        }
        else
        {
            relayLevel = 3;
        }
        return relayLevel;
    }
    #endregion

    /// <summary>
    /// Loads the Search text asset, with the extension stripped because Resources.Load takes a path
    /// without it, and adds one PetReward per Search element. rewardType, num and chance are kept
    /// as parallel ';'-separated string arrays, so entry k of each belongs together; needGold stays
    /// a string.
    /// </summary>
    public static void ReadRewardXml()
    {
        Mono.Xml.SecurityParser xmlParser = new Mono.Xml.SecurityParser();
        string file = "Search.xml";
        xmlParser.LoadXml(Resources.Load(file.Split(new char[] { '.' })[0]).ToString());
        System.Security.SecurityElement root = xmlParser.ToXml();

        foreach (System.Security.SecurityElement node in root.Children)
        {
            if (node.Tag == "Search")
            {
                PetReward rewardInfo = new PetReward();
                rewardInfo.id = System.Convert.ToInt32(node.Attribute("id"));
                rewardInfo.needGold = node.Attribute("needGold");
                rewardInfo.rewardType = node.Attribute("rewardType").Split(new char[] { ';' });
                rewardInfo.num = node.Attribute("num").Split(new char[] { ';' });
                rewardInfo.chance = node.Attribute("chance").Split(new char[] { ';' });
                petReward.Add(rewardInfo);
            }
        }
    }
    #endregion



    #region 静态获取宠物数值
    public static string GetCurPetSkill()
    {
        int level = GetPetLevel(GetCurPet());
        PetXmlData petData = ConfigManager.Instance.GetPetConfig(GetCurPet(), level);
        if (petData != null)
        {
            return petData.ani;
        }
        return null;
    }

    public static float GetCurPetSkillValue()
    {
        int level = GetPetLevel(GetCurPet());
        PetXmlData petData = ConfigManager.Instance.GetPetConfig(GetCurPet(), level);
        if (petData != null)
        {
            return petData.skillValue;
        }
        return 0;
    }

    public static int GetPetNeedApple(int index)
    {
        int level = GetPetLevel(index);
        PetXmlData petData = ConfigManager.Instance.GetPetConfig(index, level);
        if (petData != null)
        {
            return petData.needApple;
        }
        return 0;
    }

    /// <summary>
    /// Experience toward the next level, stored under the PetLevel member name for the index, a key
    /// separate from the level itself.
    /// </summary>
    public static int GetPetCurExp(int index)
    {
        return PlayerPrefs.GetInt(System.Enum.GetName(typeof(PetLevel), index));
    }

    /// <summary>
    /// Experience needed at the current level; 0 when no config row exists for the id and level.
    /// </summary>
    public static int GetPetNeedExp(int index)
    {
        int level = GetPetLevel(index);
        PetXmlData petData = ConfigManager.Instance.GetPetConfig(index, level);
        if (petData != null)
        {
            return petData.needExp;
        }
        return 0;
    }

    /// <summary>
    /// Adds experience and levels up at most once per call, returning whether a level was gained.
    /// Surplus carries over unless the new level equals PetLevel.MaxLevel. Example: cur 8, add 5,
    /// need 10 gives level + 1 with 3 stored.
    /// </summary>
    public static bool PetLevelUP(int index, int addExp)
    {
        int curExp = GetPetCurExp(index);
        curExp += addExp;
        int needExp = GetPetNeedExp(index);
        int petLevel = GetPetLevel(index);
        if (curExp >= needExp)
        {
            // Cleared first so the max-level case is left at 0 when the carry-over write below is
            // skipped.
            PlayerPrefs.SetInt(System.Enum.GetName(typeof(PetLevel), index), 0);
            SetPetLevel(index, ++petLevel);
            if (petLevel != (int)PetLevel.MaxLevel)
            {
                curExp -= needExp;
                PlayerPrefs.SetInt(System.Enum.GetName(typeof(PetLevel), index), curExp);
            }
            return true;
        }
        PlayerPrefs.SetInt(System.Enum.GetName(typeof(PetLevel), index), curExp);
        return false;

    }

    /// <summary>
    /// curPetID reads as 0 when never set.
    /// </summary>
    public static int GetCurPet()
    {
        return PlayerPrefs.GetInt("curPetID");
    }

    public static void SetCurPet(int index)
    {
        PlayerPrefs.SetInt("curPetID", index);
    }

    /// <summary>
    /// The reward id is (index - 1) * 3 + tier, giving three rows per pet. Example: pet 2 at level
    /// 5 is tier 2, so id 5. Only the first 24 list entries are scanned and the last match wins;
    /// with no match, position 24 is returned.
    /// </summary>
    public static PetReward findRewardInfo(int index)
    {
        int relayLevel = GetPetRelayLevel(index);

        int indexId = (index - 1) * 3 + relayLevel;
        int rewardId = 24;

        for (int i = 0; i < 24; ++i)
        {
            if (petReward[i].id == indexId)
            {
                rewardId = i;
            }
        }
        return petReward[rewardId];

    }

    /// <summary>
    /// Counts ids 1 to 8 with a stored level above 0; GetPetLockNum counts the rest of the same
    /// range.
    /// </summary>
    public static int GetPetUnlockNum()
    {
        int count = 0;
        for (int i = 1; i <= 8; ++i)
        {
            if (GetPetLevel(i) > 0) count++;
        }
        return count;
    }
    public static int GetPetLockNum()
    {
        int count = 0;
        for (int i = 1; i <= 8; ++i)
        {
            if (GetPetLevel(i) <= 0)
                count++;
        }
        return count;
    }
    /// <summary>
    /// True only when every id from 1 to 8 has a level above 0.
    /// </summary>
    public static bool IsGetAllPet()
    {
        for (int i = 1; i <= 8; ++i)
        {
            if (GetPetLevel(i) <= 0)
            {
                return false;
            }
        }
        return true;
    }
    #endregion
    #region 动态加载宠物

    /// <summary>
    /// Loads a prefab for each distinct model named in the pet config, skipping models already
    /// cached.
    /// </summary>
    public static void PreloadPet()
    {
       WDebug.WLog("加载宠物模型");
       
       foreach(var data in ConfigManager.Instance.petXmlDataDict)
       {
           string petModeName = data.Value.model;
           if(!petPrefabDic.ContainsKey(petModeName))
           {
               petPrefabDic.Add(petModeName, Resources.Load<GameObject>("prefab/pet/" + petModeName));
           }
       }
      WDebug.WLog("加载宠物结束");
    }
    /// <summary>
    /// Resolves the model name from config for this pet and level, then delegates to the string
    /// overload.
    /// </summary>
    public static GameObject CreatPet(int petId, int level)
    {
        PetXmlData petData = ConfigManager.Instance.GetPetConfig(petId, level);
        return CreatPet(petData.model);
    }
    /// <summary>
    /// On a cache miss, loads from prefab/pet/ and caches the result even when the load returned
    /// null, so later calls reuse that entry.
    /// </summary>
    public static GameObject CreatPet(string petModeName)
    {
     WDebug.WLog("CreatPet" + petModeName);
     GameObject prefab;
     if (!petPrefabDic.TryGetValue(petModeName, out prefab))
     {
         prefab = Resources.Load<GameObject>("prefab/pet/" + petModeName);
         WDebug.WLog(prefab == null);
         petPrefabDic.Add(petModeName, prefab);
     }
     return UnityEngine.Object.Instantiate(prefab);
    }

    #endregion
    #region FB存储状态数据
    /// <summary>
    /// Derives the state from two bool flags per id: started and finished gives searchFinish,
    /// started only gives searching, and anything else, finished without started included, gives
    /// normal.
    /// </summary>
    public static PetGridStat GetGridStat(int id)
    {
        if (DataUtil.GetBool("isSearchStartd" + id) && DataUtil.GetBool("isSearchFinish" + id))
        {
            return PetGridStat.searchFinish;
        }
        else if (DataUtil.GetBool("isSearchStartd" + id) && !DataUtil.GetBool("isSearchFinish" + id))
        {
            return PetGridStat.searching;
        }
        else
        {
            return PetGridStat.normal;
        }
    }

    /// <summary>
    /// Writes both flags for every state so GetGridStat reads back the same value; any state other
    /// than searching or searchFinish clears both.
    /// </summary>
    public static void SetGridStat(int id, PetGridStat stat)
    {
        if (stat == PetGridStat.searching)
        {
            DataUtil.SetBool("isSearchStartd" + id, true);
            DataUtil.SetBool("isSearchFinish" + id, false);
        }
        else if (stat == PetGridStat.searchFinish)
        {
            DataUtil.SetBool("isSearchStartd" + id, true);
            DataUtil.SetBool("isSearchFinish" + id, true);
        }
        else
        {
            DataUtil.SetBool("isSearchStartd" + id, false);
            DataUtil.SetBool("isSearchFinish" + id, false);
        }
        
    }

    #endregion 



}
