/*
 * Runs the currency shop screen. Awake builds six shop entries from the goods list, and OnEnable
 * and successful payments refresh the highlight and the coin and diamond labels. Buying starts a
 * payment for the focused entry's pay id, and successCallBack refreshes the view only when the
 * payment reports success. Escape is polled every frame while enabled and hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 货币商店界面
/// </summary>
public class CurrShopPanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the instance that awoke last is the one referenced.
    /// </summary>
    public static CurrShopPanel instance;
    public GameObject shopParents;            //所有物品父节点
    public GameObject shopItemUI;             //商品预制体
    public ShopCreatorGrid curFocus;          //当前焦点
    public List<ShopCreatorGrid> shopItemUIList;   //商品UI集合

    [Header("金币数量")]
    public UILabel coinText;                 //金币数量
    [Header("钻石数量")]
    public UILabel diaText;                  //钻石数量

    void Awake()
    {
        instance = this;
        CreatCurrList();
    }

    void OnEnable()
    {
        UpdateUI();
    }

    void Update()
    {
        keyEsc();
    }

    /// <summary>
    /// 创建商品列表
    /// </summary>
    private void CreatCurrList()
    {
        List<ToolsData> toolsList = ConfigManager.Instance.GetGoodsList();
        // Always creates six entries, so the goods list must hold at least six items or
        // toolsList[i] throws.
        for (int i = 0; i < 6; i++)
        {
            GameObject go = NGUITools.AddChild(shopParents, shopItemUI);
            go.name = "Shop_" + i;
            ShopCreatorGrid grid = go.GetComponent<ShopCreatorGrid>();
            grid.CreateGridData(toolsList[i]);
            shopItemUIList.Add(grid);
        }
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    public void OnBuy()
    {
        // curFocus must be set before this runs, because its payID is cast directly to ChargeID.
        PaymentManager.Instance.StartPayment((ChargeID)curFocus.hd.payID,successCallBack);
    }

    private void successCallBack(ChargeID id, bool isSuccess, object data)
    {
        if (isSuccess)
        {
            WDebug.WLog("购买成功回调");
            UpdateUI();
        }
    }
    /// <summary>
    /// 更新当前界面
    /// </summary>
    public void UpdateUI()
    {
        for (int i = 0; i < shopItemUIList.Count; i++)
        {
            // Only the entry equal to curFocus shows its highlight; when curFocus is null, none
            // do.
            shopItemUIList[i].mHighbg.SetActive(shopItemUIList[i] == curFocus);
        }
        coinText.text = GameRecordUtil.GetCurrency(UICurrencyType.Coin)+"";
        diaText.text = GameRecordUtil.GetCurrency(UICurrencyType.Diamond)+"";
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void ClickClose()
    {
        UIManager.instance.HidePanel(UIID.CurrShopPanel);
    }

    public static void Show()
    {
        UIManager.instance.ShowPanel(UIID.CurrShopPanel, 1500);
    }

    private void keyEsc()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ClickClose();
        }
    }
}
