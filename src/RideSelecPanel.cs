/*
 * Offers two ride options in a window. Option 1 makes ride 1 the current ride without granting a
 * level and sets the static IsTyrRide flag; option 2 buys ride 2 for 190 diamonds. Both close the
 * window, call PlayerControl.self.unstay and rebuild the player through InitPlayer.ChangeRole with
 * the stored role id. If diamonds are short, the top-up's success callback only sets IsPaySuccess,
 * and Update finishes the purchase on a later frame.
 */
using UnityEngine;

/// <summary>
/// 坐骑试玩选择窗口
/// </summary>
public class RideSelecPanel : MonoBehaviour {
    /// <summary>
    /// Set by the top-up callback and handled once by UpdateUIByPaySucc, which clears it first.
    /// </summary>
    private bool IsPaySuccess;
    public static bool IsTyrRide;

    [Header("购买按钮文字提示")]
    public UILabel payHintText;

    private void OnEnable() {
        ShowBtnHintText();
    }

    private void Update()
    {
        UpdateUIByPaySucc();
    }

    public void BtnGetRide_1()
    {
        Close();
        PlayerControl.self.unstay();
        RideDataManager.instance.SetCurRideID(1);
        InitPlayer.ChangeRole(GameRecordUtil.GetInt("RoleID"));
        // Set only here; no level is stored, so ride 1 is owned only if its config base level is
        // not 0.
        IsTyrRide = true;
    }

    public void BtnGetRide_2()
    {       
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "坐骑试玩界面", "购买坐骑机甲战神", "备注");
        if (GameRecordUtil.GetCurrency(UICurrencyType.Diamond) >= 190)
        {            
            GameRecordUtil.CostCurrency(UICurrencyType.Diamond, 190, UICurrencyType.Ride_JiJia);
            Close();
            PlayerControl.self.unstay();
            RideDataManager.instance.SetCurRideID(2);
            RideDataManager.instance.SetRideLevel(2, 1);
            InitPlayer.ChangeRole(GameRecordUtil.GetInt("RoleID"));
        }
        else
        {           
            GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 200, true, () =>
            {
                IsPaySuccess = true;
            }, false, 55);
        }
    }

    void Close()
    {
        UIManager.instance.HidePanel("RideSelectPanel", false);
    }
    void UpdateUIByPaySucc()
    {
        if (!IsPaySuccess)
        {
            return;
        }
        IsPaySuccess = false;
        // Deducts 190 diamonds after the top-up with cost type None, while the direct path records
        // Ride_JiJia.
        GameRecordUtil.CostCurrency(UICurrencyType.Diamond, 190, UICurrencyType.None);
        Close();
        PlayerControl.self.unstay();
        RideDataManager.instance.SetRideLevel(2, 1);
        RideDataManager.instance.SetCurRideID(2);
        InitPlayer.ChangeRole(GameRecordUtil.GetInt("RoleID"));
    }

    void ShowBtnHintText()
    {
        UIManager.instance.ShowPayBtn(payHintText, "购买", false);
    }
}
