/*
 * Every instance joins a static list in Awake and leaves it in OnDestroy, so RemoveAll can destroy
 * them all.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新手引导触发器；离开关卡或复活时全部移除
/// </summary>
public class TutorialTrigger : MonoBehaviour
{
    static List<TutorialTrigger> all = new List<TutorialTrigger>();

    void Awake()
    {
        all.Add(this);
    }

    void OnDestroy()
    {
        all.Remove(this);
    }

    public static void RemoveAll()
    {
        // Destroy is deferred, so OnDestroy's Remove runs after this loop, on the already cleared
        // list.
        foreach (TutorialTrigger t in all)
        {
            Destroy(t.gameObject);
        }
        all.Clear();
    }
}
