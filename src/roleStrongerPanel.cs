/*
 * Role upgrade popup for the current role. On enable it scales in and refreshes the heart displays
 * for the current and next level, plus the upgrade labels. OnUpdate raises a level-1 role for free
 * and starts a paid charge for higher levels, while OnAllUpdate buys the max-level charge. Closing
 * refreshes the data of StrongerChoosePanel2.
 */
using UnityEngine;

using ZPStudio;

public class roleStrongerPanel : MonoBehaviour
{
    public RoleProperty curLife;	//当前血量UI
    public RoleProperty nextLife;	//升级后血量UI
    GameObject all;
    public UILabel updateCost;
    public UILabel fillCost;
    public UILabel update;
    public UILabel updatefill;
    void Awake()
    {
        all = transform.FindChild("all").gameObject;
        fillCost.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan() + "元";
    }

    void OnEnable()
    {
        all.transform.localScale = 0.1f * Vector3.one;
        TweenScale.Begin(all, 0.25f, Vector3.one);
        UpdateShows();
    }

    void Update()
    {
        //可做返回键功能
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // 如果当前是红包界面，不响应其他界面
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }

            // Escape is ignored while the red-packet dialog or the currency shop is open, so it
            // does not close this panel behind them.
            GameObject ShopPanel = UIManager.instance.GetPanel("CurrencyBuyPanel_2");
            if (ShopPanel != null && ShopPanel.activeSelf)
            {
                return;
            }
            OnClose();
        }	
	}

    /// <summary>
    /// 刷新等级显示情况
    /// </summary>
    public void UpdateShows()
    {
        int roleLevel = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID));
        ComFunction.self.ChangeImgName(curLife.lives, roleLevel, "aixin", "aixin01", false);
        // The next-level display is capped at the configured maximum. For example, with a maximum
        // of 5, a level-5 role shows 5 on both sides.
        bool isMaxLevel = (roleLevel + 1 > ConfigManager.Instance.RoleMaxLevel);
        int newLevel = isMaxLevel ? ConfigManager.Instance.RoleMaxLevel : roleLevel + 1;
        ComFunction.self.ChangeImgName(nextLife.lives, newLevel, "aixin", "aixin01", false);
        if (isMaxLevel)
        {
            update.text = "满级";
            updatefill.text = "满级";
            fillCost.text = string.Empty;
            updateCost.text = string.Empty;
        }
        else
        {
            update.text = "升级";
            updatefill.text = "角色一键满级";

            if (roleLevel > 1)
            {
                // Paid levels map onto consecutive charge ids starting at 9: level 2 uses charge 9
                // and level 3 uses charge 10. Level 1 is shown as free.
                PayCost configPay = ConfigManager.Instance.GetPayConfig((ChargeID)(9 + (roleLevel - 2)));
                updateCost.text = configPay.GetYuan() + "元";
            }
            else
            {
                updateCost.text = "免费";
            }
        }
    }

    public void OnUpdate()
    {
        musicManager.self.onClickBtn();
        int curRoleID = GameRecordUtil.GetInt("RoleID");
        
        int roleLevel = GameRecordUtil.GetRoleLevel(curRoleID);

        if (roleLevel>=ConfigManager.Instance.RoleMaxLevel)
        {
            UITipsShow.self.showAlertTip("当前角色已满级！");
            return;
        }
        // Only level 1 is raised at once. Other levels start a payment using the same id formula
        // as UpdateShows, and this method neither changes the level nor refreshes the display for
        // them.
        if (roleLevel == 1)
        {
            GameRecordUtil.AddRoleLevel(curRoleID, 1);
            UpdateShows();
        }
        else
        {
            PaymentManager.Instance.StartPayment((ChargeID)(9 + (roleLevel - 2)));
        }
    }

    public void OnAllUpdate()
    {
        musicManager.self.onClickBtn();
        if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID"))>=ConfigManager.Instance.RoleMaxLevel)
        {
            UITipsShow.self.showAlertTip("当前角色已满级！");
            return;
        }
        PaymentManager.Instance.StartPayment(ChargeID.RoleAdd_Max);
    }

    public void OnClose()
    {
        // GetPanel returns null if StrongerChoosePanel2 was never shown, so that panel must
        // already be pooled before this one closes.
        UIManager.instance.GetPanel("StrongerChoosePanel2").GetComponent<StrongerChoosePanel>().UpdateAllDatas();
        gameObject.SetActive(false);
    }
}
