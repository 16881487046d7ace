/*
 * Keeps the checkpoint the player last entered in two static fields and lets objects below it
 * register reset callbacks. Start broadcasts InitReset with this point down its hierarchy, and
 * ResetObject runs every handler subscribed to resetAction.
 */
using System;
using UnityEngine;

/// <summary>
/// 复活点：角色经过时成为当前复活点；复活时重置它管理的（子节点上的）物件
/// </summary>
public class ResurrectPoint : MonoBehaviour
{
    public static ResurrectPoint current;
    public static Transform tr;
    public int resurrectId;
    public event Action resetAction;

    void Start()
    {
        BroadcastMessage("InitReset", this, SendMessageOptions.DontRequireReceiver);
    }

    void OnTriggerEnter(Collider other)
    {
        if (PlayerControl.self != null && other.gameObject == PlayerControl.self.gameObject)
        {
            current = this;
            tr = transform;
        }
    }

    public void ResetObject()
    {
        if (resetAction != null)
        {
            resetAction();
        }
    }
}
