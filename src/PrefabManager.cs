/*
 * Holds a list of prefabs keyed by id for lookups. Intance returns the instance set in Awake;
 * failing that it finds one in the scene, and failing that it loads the config/PrefabManager
 * resource and uses that component. The list is filled from the editor context menu by loading
 * each path in DoRecordConfig.mapConfig, and GetPrefabByPrefabID searches it in order.
 */
using UnityEngine;
using System.Collections.Generic;
public class PrefabManager : MonoBehaviour {

    static PrefabManager instance;
    public List<PrefabInfoData> prefabList = new List<PrefabInfoData>();
    [HideInInspector]
    public List<int> prefabIDList = new List<int>();
    public static PrefabManager Intance
    {
        get
        {
            if (instance==null)
            {
                instance = GameObject.FindObjectOfType<PrefabManager>();
                if (instance==null)
                {
                    // The loaded prefab is not instantiated, so the component returned belongs to
                    // the asset itself and its Awake does not run.
                    GameObject obj = Resources.Load("config/PrefabManager", typeof(GameObject)) as GameObject;
                    instance = obj.GetComponent<PrefabManager>();
                }
            }
            return instance;

        }
    }
    public void Awake()
    {
        instance = this;
    }
    [ContextMenu("记录数据")]
    public void RecordData()
    {
        WDebug.WLog("记录数据");
        DoRecordConfig.getInstance();

        // Entries are appended to the existing list, and DeleteData clears it. prefabPath is left
        // unset on the new entries.
        foreach(var config in DoRecordConfig.mapConfig)
        {
            var prefabPath = config.Value;
            var prefabID = config.Key;
            PrefabInfoData data = new PrefabInfoData();
            data.prefabID = prefabID;
            // Resources.Load yields null for a path that has no GameObject, and such an entry is
            // still added.
            data.prefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
            prefabList.Add(data);
        }
    }
    [ContextMenu("删除数据")]
    public void DeleteData()
    {
        prefabList.Clear();
        prefabIDList.Clear();
    }

    public PrefabInfoData GetPrefabByPrefabID(int prefabid)
    {
        for(int i=0;i< prefabList.Count;++i)
        {
            // The first entry with a matching id wins; the method returns null when none matches.
            if (prefabList[i].prefabID==prefabid)
            {
                return prefabList[i];
            }
        }
        return null;
    }
}
[System.Serializable]
public class PrefabInfoData
{
    public int prefabID;
    public GameObject prefab;
    public string prefabPath;
}
