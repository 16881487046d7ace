/*
 * Fills the per-role arrays of the RoleRelatePanel on the same object during Awake, one entry per
 * Roles element, and shows one role model at a time. Role ids count from 1: Roles[i] pairs with
 * hero config i + 1, and OnStayPos(2) activates Roles[1] while hiding the rest.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 选人界面的角色模型：显示当前角色，并把模型的动画和名字交给RoleRelatePanel
/// </summary>
public class RoleCreator : MonoBehaviour
{
    public static RoleCreator Instance;
    public List<GameObject> Roles;

    void Awake()
    {
        Instance = this;
        RoleRelatePanel panel = GetComponent<RoleRelatePanel>();
        panel.animators = new Animator[Roles.Count];
        panel.comeinFirst = new int[Roles.Count];
        panel.toStand = new int[Roles.Count];
        panel.RoleName = new string[Roles.Count];
        for (int i = 0; i < Roles.Count; i++)
        {
            panel.animators[i] = Roles[i].GetComponentInChildren<Animator>();
            panel.comeinFirst[i] = Animator.StringToHash("comein");
            panel.toStand[i] = Animator.StringToHash("stand");
            panel.RoleName[i] = ConfigManager.Instance.GetHeroConfig(i + 1).desc;
        }
    }

    public void OnStayPos(int roleId)
    {
        for (int i = 0; i < Roles.Count; i++)
        {
            // An id of 0, or one above Roles.Count, matches no index, so every model is hidden.
            Roles[i].SetActive(i == roleId - 1);
        }
    }

    public void updateRolePos(bool isRight)
    {
        OnStayPos(GameRecordUtil.GetInt(RecordID.RoleID));
    }
}
