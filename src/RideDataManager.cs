/*
 * Reads and writes per-ride progress by combining records stored through GameRecordUtil with
 * config rows from ConfigManager. The ride level is the key value: ownership (level not 0), the
 * max check, life and the upgrade price all come from GetRideLevel, and SetRideLevel only raises
 * it. GetRidePay splits the underscore-separated payType and price strings of a config row into a
 * RidePay for one of three purchase kinds. CreatRide creates ride models from Resources through a
 * static cache keyed by model name.
 */
using System.Collections.Generic;
using UnityEngine;

public class RideDataManager : MonoSingleton<RideDataManager>
{
    public const int RideMaxLevel = 3;
    private int curRideID;
    /// <summary>
    /// Reads and writes the RideCurID record through GetCurRideID and SetCurRideID, so every caller
    /// sees the same stored value.
    /// </summary>
    public int CurRideID
    {
        get
        {
            return GetCurRideID();
        }

        set
        {
            SetCurRideID(value);
        }
    }

    public string GetRideName(int id)
    {
        return GetBaseRideInfo(id).name;
    }

    public int GetRideLevel(int id)
    {
        int curRideLevel = 0;
        // Only ids 1 and 2 have a stored level, so any other id yields 0 and counts as not owned.
        // A stored 0 falls back to the config base level, e.g. stored 0 with base level 1 gives 1.
        if (id == 1 || id == 2)
        {
            curRideLevel = GameRecordUtil.GetInt("RideLevel" + id) == 0 ? GetBaseRideInfo(id).level : GameRecordUtil.GetInt("RideLevel" + id);
        }
        return curRideLevel;
    }

    public void SetRideLevel(int id, int level)
    {
        // Levels only go up: a request at or below the current level is ignored, so buying again
        // at level 1 never lowers an upgraded ride.
        if (level > GetRideLevel(id))
        {
            GameRecordUtil.SetInt("RideLevel" + id, level);
        }
    }

    public int GetRideLife(int id)
    {
        // Life grows linearly with level, e.g. Baselife 100, AddLife 20 and level 2 give 100 + 2 *
        // 20 = 140; at level 0 only Baselife remains.
        return GetBaseRideInfo(id).Baselife + GetRideLevel(id) * GetBaseRideInfo(id).AddLife;
    }

    private int GetCurRideID()
    {
        return GameRecordUtil.GetInt(RecordID.RideCurID);
    }

    public void SetCurRideID(int id)
    {
        GameRecordUtil.SetInt(RecordID.RideCurID, id);
    }

    public int GetRideCount()
    {
        return ConfigManager.Instance.GetRideCount();
    }

    // 根据坐骑id获取购买价格
    public RidePay GetRidePay(RidePayType type, int rideID, int rideLvel = 1)
    {
        RidePay ridePay = new RidePay();
        // payType holds one currency code per purchase kind, separated by '_': index 0 is for
        // buying, 1 for upgrading and 2 for one-key max.
        var payType = GetBaseRideInfo(rideID).payType.Split('_');
        switch (type)
        {
            case RidePayType.坐骑购买:
                var buyCount = GetBaseRideInfo(rideID).buyCount;
                ridePay.payType = int.Parse(payType[0]);
                ridePay.payCount = buyCount;
                break;
            case RidePayType.坐骑升级:
                var leveCount = GetBaseRideInfo(rideID).leveCount.Split('_');
                ridePay.payType = int.Parse(payType[1]);
                // leveCount lists one price per current level and rideLvel is 1-based, e.g.
                // "100_200" at level 2 gives 200.
                ridePay.payCount = int.Parse(leveCount[rideLvel - 1]);
                break;
            case RidePayType.坐骑一键满级:
                var onekeyCount = GetBaseRideInfo(rideID).onekeyCount;
                ridePay.payType = int.Parse(payType[2]);
                ridePay.payCount = onekeyCount;
                break;
        }
        return ridePay;
    }

    //已有坐骑
    public bool IsRideHave(int rideID)
    {
        return GetRideLevel(rideID) != 0;
    }


    //坐骑升级至最大
    public bool IsRideMax(int rideID)
    {
        return GetRideLevel(rideID) >= RideDataManager.RideMaxLevel;
    }

    //获取坐骑列表
    public List<int> GetHaveRide(bool isHaveRide)
    {
        List<int> rideIds = new List<int>();
        if (isHaveRide)
        {
            // Walks the config rows in list order up to GetRideCount, so the result keeps config
            // order; the two branches split the same rows into owned and not owned.
            for (int i = 0; i < GetRideCount(); i++)
            {
                if (IsRideHave(GetRdieBaseList()[i].rideID))
                {
                    rideIds.Add(GetRdieBaseList()[i].rideID);
                }
            }
        }
        else
        {

            for (int i = 0; i < GetRideCount(); i++)
            {
                if (!IsRideHave(GetRdieBaseList()[i].rideID))
                {
                    rideIds.Add(GetRdieBaseList()[i].rideID);
                }
            }
        }
        return rideIds;
    }

    // 根据坐骑id获取坐骑完整属性
    public RideXML GetBaseRideInfo(int id)
    {
        return ConfigManager.Instance.GetRideInfo(id);
    }

    public List<RideXML> GetRdieBaseList()
    {
        return ConfigManager.Instance.GetRdieBaseList();
    }

    private static Dictionary<string, GameObject> ridePrefabDic = new Dictionary<string, GameObject>();
    public static GameObject CreatRide(string rideModeName)
    {
        WDebug.WLog("CreatPet" + rideModeName);
        GameObject prefab;
        // Each loaded prefab, including a null result, is cached under its model name, so
        // Resources.Load runs once per name; a new instance is still created on every call.
        if (!ridePrefabDic.TryGetValue(rideModeName, out prefab))
        {
            prefab = Resources.Load<GameObject>("prefab/Rider/UIRider" + rideModeName);
            WDebug.WLog(prefab == null);
            ridePrefabDic.Add(rideModeName, prefab);
        }

        return GameObject.Instantiate(prefab);
    }
}
