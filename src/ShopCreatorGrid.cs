/*
 * Shop cell showing the description and yuan price of the pay config that its ToolsData points to.
 * A click makes it CurrShopPanel's focus and then redraws that panel.
 */
using UnityEngine;

/// <summary>
/// 货币商店的商品格子
/// </summary>
public class ShopCreatorGrid : MonoBehaviour
{
    public ToolsData hd;
    public GameObject mHighbg;
    public UILabel nameLabel;
    public UILabel priceLabel;

    public void CreateGridData(ToolsData data)
    {
        hd = data;
        PayCost cost = ConfigManager.Instance.GetPayConfig((ChargeID)hd.payID);
        nameLabel.text = cost.desc;
        priceLabel.text = cost.GetYuan() + "元";
    }

    void OnClick()
    {
        CurrShopPanel.instance.curFocus = this;
        CurrShopPanel.instance.UpdateUI();
    }
}
