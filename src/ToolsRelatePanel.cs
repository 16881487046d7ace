/*
 * Each time the panel is enabled, it refreshes the diamond and coin labels from saved currency and
 * shows the super-gift button unless the saved FirstPayGift value is 100. OnBack plays the click
 * sound, shows the role and public menu panels, and hides this one.
 */
using UnityEngine;

/// <summary>
/// 道具界面（Tools_Panel）
/// </summary>
public class ToolsRelatePanel : MonoBehaviour
{
    public static ToolsRelatePanel self;
    public GoodsShow ShowCurrency;
    public GameObject ToSuperGift;

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        UpdateCurrencyCount();
        OnAdjustBoxPos();
    }

    public void OnAdjustBoxPos()
    {
        // Any value other than exactly 100 keeps the button shown.
        ToSuperGift.SetActive(GameRecordUtil.GetInt("FirstPayGift") != 100);
    }

    public void UpdateCurrencyCount()
    {
        ShowCurrency.Diamond.text = GameRecordUtil.GetCurrency(UICurrencyType.Diamond) + "";
        ShowCurrency.Coin.text = GameRecordUtil.GetCurrency(UICurrencyType.Coin) + "";
    }

    //超值特惠
    public void OnSuperGift()
    {
        UIManager.instance.ShowPanel("Panel_SuperGift", 1100);
    }

    //返回选人界面
    public void OnBack()
    {
        musicManager.self.onClickBtn();
        UIManager.instance.ShowPanel(UIID.Role_Panel, 0, true);
        UIManager.instance.ShowPanel(UIID.PublicMenuPanel, 0, true);
        UIManager.instance.HidePanel("Tools_Panel", false);
    }
}
