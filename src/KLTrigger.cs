/*
 * Acts as a one-shot trigger: the first time a collider named "Player" enters, it starts the
 * assigned dinosaur's movement through SetAnimator.
 */
using System.Collections.Generic;
using UnityEngine;

public class KLTrigger : MonoBehaviour
{

    public int CurTriggerID;
    [Header("控制的恐龙")]
    public DecorateKLManager triggerKL;
    private Dictionary<int, bool> IsTriggerList = new Dictionary<int, bool>();          //触发器状态集合

    void Awake()
    {
        // The dictionary belongs to this instance, so it holds only this one incremented key,
        // which is set true on the first hit and never reset.
        CurTriggerID++;
        IsTriggerList.Add(CurTriggerID, false);
    }

    void OnTriggerEnter(Collider coll)
    {
        if (!IsTriggerList[CurTriggerID] && coll.name.Equals("Player"))
        {
            IsTriggerList[CurTriggerID] = true;
            if (triggerKL != null)
            {
                triggerKL.SetAnimator();
            }
        }
    }
}
