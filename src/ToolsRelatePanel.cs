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

    public void OnAdjustBoxPos()
    {
        ToSuperGift.SetActive(GameRecordUtil.GetInt("FirstPayGift") != 100);
    }

    public void UpdateCurrencyCount()
    {
        ShowCurrency.Diamond.text = GameRecordUtil.GetCurrency(UICurrencyType.Diamond) + "";
        ShowCurrency.Coin.text = GameRecordUtil.GetCurrency(UICurrencyType.Coin) + "";
    }
}
