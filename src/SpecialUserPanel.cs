/*
 * Purchase confirmation dialog whose settings live in static fields. Show stores the currency,
 * charge ID, callback, item ID and count, then opens the panel, and OnEnable builds the prompt
 * from those fields. Confirming starts a payment for the stored charge ID with the stored callback
 * and then closes the panel.
 */
using UnityEngine;

using UnityEngine.Events;

public class SpecialUserPanel : MonoBehaviour
{
    //购买货币类型
    static UICurrencyType currType = UICurrencyType.Coin;
    //购买数目
    static int curreryCount = 1;
    //购买的key
    static ChargeID payID = ChargeID.Coins_10000;
    //购买的物品ID 
    static int itemID = 1;
    /// <summary>
    /// 界面显示物品信息文本框
    /// </summary>
    [Header("显示购买的物品信息")]
    public UILabel showItemInfoUI;
    /// <summary>
    /// 购买物品名称
    /// </summary>
    [Header("显示购买物品的名称")]
    public UILabel showItemName;
    ///确定后的回调
    public static UnityAction SureCallBack;
    void OnEnable()
    {
        ShowItemInfo();
    }
    void OnDisable()
    {
        // Resumes the game if it was paused when the dialog closes.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1f;
        }

        if (RoleRelatePanel.self.winNeedCost)
        {
            RoleRelatePanel.self.winNeedCost = false;
        }
    }
    public static void Show(UICurrencyType currTypePar, ChargeID payIDPar, UnityAction sureCallBack = null, int itemIDPar = 0, int curreryCountPar = 1)
    {
        currType = currTypePar;
        curreryCount = curreryCountPar;
        payID = payIDPar;
        SureCallBack = sureCallBack;
        // itemIDPar defaults to 0, which selects the currency-only wording in ShowItemInfo.
        itemID = itemIDPar;
        UIManager.instance.ShowPanel("SpecialUserPanel", 2500, true);
    }

    public void BtnCanel()
    {
        UIManager.instance.HidePanel("SpecialUserPanel", false);
    }  

    public void CliceSure()
    {
        WDebug.WLog("点击确定");
        ZPStudio.TSingleton<PaymentManager>.Instance.StartPayment(payID, null, null, SureCallBack);
        // Only diamond purchases send a page log; the payment itself starts for every currency
        // type.
        if (currType == UICurrencyType.Diamond)
        {
            ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "钻石购买", "点击购买", "备注");
        }
        UIManager.instance.HidePanel("SpecialUserPanel", false);
    }

    void ShowItemInfo()
    {
        string message = string.Empty;
        PayCost costInfo = ConfigManager.Instance.GetPayConfig(payID);
        // There are three wordings. With an item and a currency other than coin or diamond, the
        // prompt gives the price plus the item description. With an item and coin or diamond, it
        // gives the price, count, currency word and item. Without an item, it gives the price,
        // count and currency word. Any type other than Diamond is worded as coins there, so
        // Show(Diamond, id, cb, 0, 500) reads as a price for 500 diamonds.
        if (itemID != 0)
        {
            WDebug.WLog("当前购买货币类型", currType.ToString());
            if (currType != UICurrencyType.Coin && currType != UICurrencyType.Diamond)
            {
                 message = "是否花费" + costInfo.GetYuanFloat().ToString() + "元购买" + ZPStudio.TSingleton<ItemManager>.Instance.GetItem(itemID).desc;
            }
            else
            {
                 message = "是否花费" + costInfo.GetYuanFloat().ToString() + "元购买" + curreryCount.ToString() + (currType == UICurrencyType.Diamond ? "钻石" : "金币") + "并" + ZPStudio.TSingleton<ItemManager>.Instance.GetItem(itemID).desc;
            }
           
        }
        else
        {
            message = "是否花费" + costInfo.GetYuanFloat().ToString() + "元购买" + curreryCount.ToString() +(currType == UICurrencyType.Diamond ? "钻石" : "金币");    
        }
        showItemInfoUI.text = message;
        showItemName.text = costInfo.desc;
    }
}
