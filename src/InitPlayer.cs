using UnityEngine;

/// <summary>
/// 生成关卡中的角色（连同所选坐骑）
/// </summary>
public static class InitPlayer
{
    public static GameObject touch;
    public static bool hideJoystick;

    /// <summary>
    /// 以角色roleId替换当前角色；临时变身时记下原角色与血量，原角色在角色销毁时恢复
    /// </summary>
    public static void ChangeRole(int roleId)
    {
        TmpRecordMgr tmp = TmpRecordMgr.Instance;
        int curRole = GameRecordUtil.GetInt("RoleID");
        Vector3 pos = Vector3.zero;
        PlayerControl old = PlayerControl.self;
        if (old != null)
        {
            pos = old.transform.position;
            if (roleId != curRole && tmp.OldRoleId == 0)
            {
                tmp.OldRoleId = curRole;
            }
            if (tmp.OldRoleId > 0)
            {
                tmp.OldHp = old.RealHP;
            }
            Object.Destroy(old.gameObject);
        }
        GameRecordUtil.SetInt("RoleID", roleId);
        GameObject go = Object.Instantiate(Resources.Load<GameObject>("player/Player"), pos, Quaternion.Euler(0, 90, 0));
        go.name = "Player";
    }
}
