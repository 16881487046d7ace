/*
 * Shows a currency pack, starts its payment, and on success closes itself before running the
 * callback that SetPack stored. A failed payment leaves the panel open. Closing, by success,
 * Escape or OnClose, reopens preWindow once.
 */
using System;
using UnityEngine;

/// <summary>
/// 货币购买界面：购买GameRecordUtil.BuyCurrency要求的货币包
/// </summary>
public class CurrencyBuyPanel_2 : MonoBehaviour
{
    public GameObject preWindow;
    public UILabel countLabel;
    public UILabel costLabel;
    public UISprite currIcon;

    ChargeID payID;
    Action onDone;

    public void SetPack(UICurrencyType type, int count, ChargeID payId, Action callback)
    {
        payID = payId;
        onDone = callback;
        countLabel.text = count + (type == UICurrencyType.Diamond ? "钻石" : "金币");
        currIcon.spriteName = type == UICurrencyType.Diamond ? "7" : "8";
        // The price text comes from the PayCost row for payId.
        UIManager.instance.ShowPayText(costLabel, "资费" + ConfigManager.Instance.GetPayConfig(payId).GetYuan() + "元");
    }

    public void OnBuy()
    {
        musicManager.self.onClickBtn();
        PaymentManager.Instance.StartPayment(payID, PayResult);
    }

    void PayResult(ChargeID id, bool isSuccess, object data)
    {
        if (!isSuccess)
        {
            return;
        }
        // The callback is copied first because OnClose clears onDone.
        Action done = onDone;
        OnClose();
        if (done != null)
        {
            done();
        }
    }

    public void OnClose()
    {
        onDone = null;
        if (preWindow != null)
        {
            preWindow.SetActive(true);
            // Cleared so a later close does not reactivate the same window.
            preWindow = null;
        }
        UIManager.instance.HidePanel("CurrencyBuyPanel_2");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnClose();
        }
    }
}
