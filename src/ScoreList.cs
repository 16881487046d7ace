/*
 * Static list of spawned objects; ResetAll destroys the ones still alive and then empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡中生成的得分特效；离开关卡时全部清除
/// </summary>
public static class ScoreList
{
    static List<GameObject> list = new List<GameObject>();

    public static void Add(GameObject go)
    {
        list.Add(go);
    }

    public static void ResetAll()
    {
        foreach (GameObject go in list)
        {
            // Objects that Unity has already destroyed compare equal to null and are skipped.
            if (go != null)
            {
                Object.Destroy(go);
            }
        }
        list.Clear();
    }
}
