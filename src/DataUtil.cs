/*
 * Stores flags as PlayerPrefs ints; only 1 reads as true, so a missing key reads false.
 */
using UnityEngine;

/// <summary>
/// 存档中的开关量，存为PlayerPrefs的0/1
/// </summary>
public static class DataUtil
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
