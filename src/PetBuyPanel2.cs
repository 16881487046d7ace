/*
 * Shows the pet purchase prompt after a level. It always buys the Pet_EMO charge, closes on
 * success and stays open on failure. Instance is set in Awake so callers can set the text.
 */
using UnityEngine;

/// <summary>
/// 关卡结束后的宠物购买提示
/// </summary>
public class PetBuyPanel2 : MonoBehaviour
{
    public static PetBuyPanel2 Instance;
    public UILabel text;

    void Awake()
    {
        Instance = this;
    }

    public void SetText(string str)
    {
        text.text = str;
    }

    public void OnBuy()
    {
        PaymentManager.Instance.StartPayment(ChargeID.Pet_EMO, PayResult);
    }

    void PayResult(ChargeID id, bool isSuccess, object data)
    {
        if (isSuccess)
        {
            OnClose();
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("PetBuyPanel2");
    }
}
