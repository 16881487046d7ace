/*
 * Prompt shown when currency runs short. Show stores the currency type in a static field and opens
 * the panel, and its OnEnable fills the title, text and icon from that field. Confirming closes
 * this panel and opens the currency shop, while Escape or the close button only closes it.
 */
using UnityEngine;

/// <summary>
/// 货币不足购买确认弹出面板
/// </summary>
public class SureBuyCurPanel : MonoBehaviour
{
    /// <summary>
    /// 提示购买什么的文字
    /// </summary>
    [Header("标题")]
    public UILabel TitleHintText;
    [Header("内容")]
    public UILabel HintTextUI;
    /// <summary>
    /// 图标
    /// </summary>
    [Header("货币图标")]
    public UISprite currIcon;

    public static UICurrencyType curType;
    void OnEnable()
    {
        ShowPanel();
    }
    void Update()
    {
        KeyESC();
    }
    void OnDisable()
    {
        // Clears the flag on every close, whether by button, Escape or confirm.
        RoleRelatePanel.self.winNeedCost = false;
    }

    public void ClickClose()
    {
        UIManager.instance.HidePanel("SureBuyCurrPanel", false);
    }

    public void ClickSure()
    {
        UIManager.instance.HidePanel("SureBuyCurrPanel", false);
        UIManager.instance.ShowPanel(UIID.CurrShopPanel,1500,true);
    }

    public static void Show(UICurrencyType type)
    {
        curType = type;
        UIManager.instance.ShowPanel("SureBuyCurrPanel", 1500, true);
    }

    void ShowPanel()
    {
        // Every type other than Diamond falls into the coin wording and icon.
        TitleHintText.text = (curType==UICurrencyType.Diamond)?"钻石购买":"金币购买";
       
        HintTextUI.text = (curType == UICurrencyType.Diamond) ? "钻石不足,是否前往商城购买钻石" : "金币不足,是否前往商城购买金币";
       
        currIcon.spriteName = (curType == UICurrencyType.Diamond) ? "7" : "8";
    }

    void KeyESC()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickClose();
        }
    }
}
