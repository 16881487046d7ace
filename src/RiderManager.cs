/*
 * Spawns the mount prefab chosen by RideDataManager's current ride ID under riderParent and tracks
 * whether a mount is in use. IDs are 1-based: ID 1 loads riderList[0], and 0 or less loads
 * nothing.
 */
using UnityEngine;

/// <summary>
/// 坐骑管理器(管理主角坐骑的加载使用等)
/// </summary>
public class RiderManager : MonoBehaviour
{
    public static RiderManager instance;
    [Header("坐骑列表")]
    public GameObject[] riderList;

    public Transform riderParent;

    public GameObject rider;

    private bool isRidering;
    public bool IsRidering
    {
        get  {    return isRidering;  }
        set  {    isRidering = value; }
    }
    public int curRide;

    private void Awake()
    {
        instance = this;

        curRide = MonoSingleton<RideDataManager>.instance.CurRideID;
        if (curRide > 0)
        {
            LoadRider(riderList[curRide - 1],riderParent);
        }
    }
    /// <summary>
    /// 加载选择的坐骑
    /// </summary>
    public void LoadRider(GameObject riderChild,Transform parent)
    {
        GameObject go = Instantiate(riderChild);
        // The new instance is stored before the null check, so rider refers to the latest spawn.
        rider = go;
        if (go != null)
        {
            go.transform.SetParent(parent);
            go.transform.localPosition = Vector3.zero;
            go.name = "Rider_" + riderChild.name;
            isRidering = true;

        }
    }

    /// <summary>
    /// 下骑
    /// </summary>
    public void UnLoadRider()
    {
        isRidering = false;
        if (rider != null)
        {
            WDebug.WLog("下乘"+ rider.name);
            // Only deactivates the mount, so the object and the rider reference both remain.
            rider.SetActive(false);
        }
    }

}
