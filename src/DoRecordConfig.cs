/*
 * Lazily reads a JSON object mapping prefab ids to Resources paths into the static mapConfig on
 * the first getInstance call; until then mapConfig is empty, and later calls return the cached
 * instance.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// 预设配置：预设ID对应的Resources路径，读自 config/DoRecordConfig
/// </summary>
public class DoRecordConfig
{
    static DoRecordConfig instance;

    public static Dictionary<int, string> mapConfig = new Dictionary<int, string>();

    public static DoRecordConfig getInstance()
    {
        if (instance == null)
        {
            instance = new DoRecordConfig();
            TextAsset text = Resources.Load<TextAsset>("config/DoRecordConfig");
            JsonData data = JsonMapper.ToObject(text.text);
            foreach (string key in data.Keys)
            {
                // Each key must parse as an integer, or int.Parse throws.
                mapConfig[int.Parse(key)] = data[key].ToString();
            }
        }
        return instance;
    }
}
