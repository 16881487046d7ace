/*
 * On Awake, shows the riding character in the UI for the current ride. With RidePanel.curRideID
 * equal to 1 it spawns a model through SetModel; otherwise it activates one of three list entries
 * chosen by the saved role ID.
 */
using UnityEngine;
using DG.Tweening;

public class UIRideAniManager : MonoBehaviour {

    [Header("UI界面显示骑行角色列表")]
    public GameObject[] UIRierRoleList;
    public Transform UIRierRoleParent;

   
    void Awake()
    {
        LoadUIRideRole();
    }

    /// <summary>
    /// 加载显示在UI界面的骑行角色
    /// </summary>
    void LoadUIRideRole()
    {
        int curID = GameRecordUtil.GetInt(RecordID.RoleID);
        //骑熊大角色
        if (RidePanel.curRideID == 1)
        {
            // Role IDs are 1-based here, so role 1 uses UIRierRoleList[0].
            UIManager.instance.SetModel(UIRierRoleList[GameRecordUtil.GetInt(RecordID.RoleID) - 1], UIRierRoleParent, new Vector3(-1, 0, 0), new Vector3(100f, 100f, 100f), new Vector3(8f, 0f, -90f), false, true);
        }
        
        // 骑普通坐骑角色，例如骑小步 
        else
        {
            if (curID == (int)HeroID.Hei || curID == (int)HeroID.Sangchi || curID == 6)
            {
                UIRierRoleList[0].SetActive(true);
            }
            else if (curID == 3 || curID == 7 || curID == (int)HeroID.Qi)
            {
                UIRierRoleList[2].SetActive(true);
            }
            else
            {
                UIRierRoleList[1].SetActive(true);
            }
        }
    }

}
