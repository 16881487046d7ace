/*
 * Death screen actions: paid revive, role upgrade, super gift, restart and return to mission
 * select. The super gift button hides while FirstPayGift is stored as 100, the same value
 * isHaveAllGift counts as owned.
 */
using UnityEngine;

/// <summary>
/// 死亡结算界面（DieOver3Panel）：付费复活、角色升级、超值礼包、重新开始或返回关卡选择
/// </summary>
public class DieOverPanel2 : MonoBehaviour
{
    public GameObject SuperGift;

    void OnEnable()
    {
        SuperGift.SetActive(GameRecordUtil.GetInt("FirstPayGift") != 100);
    }

    /// <summary>
    /// 复活：支付成功时计费点已让角色复活，回到游戏界面
    /// </summary>
    public void OnRevive()
    {
        ZPStudio.TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.RoleRevive, OnReviveResult);
    }

    void OnReviveResult(ChargeID id, bool isSuccess, object data)
    {
        if (isSuccess)
        {
            // A failed payment leaves this screen open; success hides it and shows the game
            // screen.
            gameObject.SetActive(false);
            UIManager.instance.ShowPanel("game_running", 0, true);
        }
    }

    /// <summary>
    /// 角色升级，关闭升级界面时回到本界面
    /// </summary>
    public void OnRoleUp()
    {
        gameObject.SetActive(false);
        // preWindow lets the upgrade panel reopen this screen when it closes.
        UIManager.instance.ShowPanel("RoleupPanel", 600, true).GetComponent<DieUpdatePanel>().preWindow = gameObject;
    }

    public void OnSuperGift()
    {
        UIManager.instance.ShowPanel("Panel_SuperGift", 1100, true);
    }

    public void OnRestart()
    {
        LevelData levelData = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);
        // Restart reloads the current mission's scene, found by its scname, asynchronously.
        Application.LoadLevelAsync(levelData.scname);
        gameObject.SetActive(false);
    }

    public void OnBack()
    {
        UIManager.instance.Back2MainUI("Panel_MISSION_New", false);
    }
}
