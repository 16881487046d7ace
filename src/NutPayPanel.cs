/*
 * Shows the ammo payment popup. setPayID stores the charge point and shows its price. OnBuy pays
 * through PaymentManager and, on success, closes the popup and returns to game_running.
 */
using UnityEngine;

/// <summary>
/// 弹药购买界面（nut_pay_panel）
/// </summary>
public class NutPayPanel : MonoBehaviour
{
    public static NutPayPanel self;
    public UILabel payText;
    ChargeID payID;

    void Awake()
    {
        self = this;
    }

    public void setPayID(ChargeID id)
    {
        payID = id;
        // GetYuan truncates, so a price of 150 fen is shown as 1.
        UIManager.instance.ShowPayText(payText, "资费" + ConfigManager.Instance.GetPayConfig(id).GetYuan() + "元");
    }

    public void OnBuy()
    {
        PaymentManager.Instance.StartPayment(payID, (id, isSuccess, data) =>
        {
            if (isSuccess)
            {
                // A failed payment leaves the popup open.
                OnClose();
            }
        });
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("nut_pay_panel");
        UIManager.instance.ShowPanel("game_running", 0, true);
    }
}
