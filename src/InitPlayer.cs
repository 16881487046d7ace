/*
 * Spawns the touch control and the player when the level starts; ChangeRole swaps in a new player
 * at the old one's position.
 */
using UnityEngine;

/// <summary>
/// 关卡场景中生成角色（连同所选坐骑）与触摸摇杆
/// </summary>
public class InitPlayer : MonoBehaviour
{
    public static GameObject touch;
    public static bool hideJoystick;

    void Start()
    {
        touch = Instantiate(Resources.Load<GameObject>("player/Touch"));
        CreatePlayer(transform.position);
    }

    /// <summary>
    /// 以角色roleId替换当前角色；临时变身时记下原角色与血量，原角色在角色销毁时恢复
    /// </summary>
    public static void ChangeRole(int roleId)
    {
        TmpRecordMgr tmp = TmpRecordMgr.Instance;
        int curRole = GameRecordUtil.GetInt(RecordID.RoleID);
        Vector3 pos = Vector3.zero;
        PlayerControl old = PlayerControl.self;
        if (old != null)
        {
            pos = old.transform.position;
            // Only the first swap away from the saved role records it: 1 to 4 stores 1, and a
            // later 4 to 8 keeps 1.
            if (roleId != curRole && tmp.OldRoleId == 0)
            {
                tmp.OldRoleId = curRole;
            }
            if (tmp.OldRoleId > 0)
            {
                // HP is saved on every swap while an original role is recorded.
                tmp.OldHp = old.RealHP;
            }
            Object.Destroy(old.gameObject);
        }
        // CreatePlayer loads the same Player prefab for every role, so only the saved RoleID
        // differs between roles.
        GameRecordUtil.SetInt(RecordID.RoleID, roleId);
        CreatePlayer(pos);
    }

    /// <summary>
    /// 生成存档角色，其坐骑由角色身上的RiderManager加载
    /// </summary>
    static void CreatePlayer(Vector3 pos)
    {
        GameObject go = Instantiate(Resources.Load<GameObject>("player/Player"), pos, Quaternion.Euler(0, 90, 0));
        go.name = "Player";
    }
}
