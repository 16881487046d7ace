/*
 * Drives the shared menu bar. It shows the diamond and coin balances, and its click handlers open
 * shop, gift, lottery, box, pet and tool panels through UIManager, play the click sound and send
 * page logs. The static self reference set in Awake lets other code reach the live instance.
 * StartGame is the main branch: an unlocked role either continues from the completion panel or
 * goes to ride selection, while a locked role gets a gift offer or falls back to role 1, depending
 * on carrier and network checks.
 */
using UnityEngine;
using ZPStudio;

public class PublicMenuPanel : MonoBehaviour
{
    public static PublicMenuPanel self;
    public GoodsShow ShowCurrency;
    public UILabel startLabel;
    public UIButton BtnTeQuan;

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        if (startLabel != null)
        {
            // isOverNext picks between the continue text and the start text, matching the branch
            // StartGame takes.
            startLabel.text = TmpRecordMgr.Instance.isOverNext ? "继续闯关" : "开始游戏";
        }
        // Balances are reread on every enable, so the display catches up with purchases made while
        // the panel was hidden.
        UpdateCurrencyCount();
    }

    //刷新金币数量
    public void UpdateCurrencyCount()
    {
        // Totals are pulled from GameRecordUtil on each call and turned into strings by
        // concatenating with an empty string.
        ShowCurrency.Diamond.text = GameRecordUtil.GetCurrency(UICurrencyType.Diamond) + "";
        ShowCurrency.Coin.text = GameRecordUtil.GetCurrency(UICurrencyType.Coin) + "";
    }
    //金币购买金币
    public void ClickBuyCoin()
    {
        GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true);
    }
    //金币购买钻石
    public void ClickBuyDiam()
    {
        GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true);
    }
    //购买体力
    public void ClickBuyPhysi()
    {
    }
    // 点击进入特权界面
    public void ClickBtnTeQuan()
    {
        // Each flag is true while that hero is below the configured max level. Only the case where
        // Sangchi is maxed and Qi is not opens the Jijia gift. For example, both below max or both
        // maxed falls through to the Dasheng gift.
        bool RoleSangchi = (int)GameRecordUtil.GetRoleLevel((int)HeroID.Sangchi) < ConfigManager.Instance.RoleMaxLevel;
        bool RoleQi = (int)GameRecordUtil.GetRoleLevel((int)HeroID.Qi) < ConfigManager.Instance.RoleMaxLevel;
        if ((!RoleSangchi) && RoleQi)
        {
            UIManager.instance.ShowPanel("Panel_JijiaGift", 1200);
        }
        else
        {
            UIManager.instance.ShowPanel("Panel_DashengGift", 1200);
        }
    }
    //返回按钮
    public void OnBack()
    {
        musicManager.self.onClickBtn();
        gameObject.SetActive(false);
        UIManager.instance.HidePanel(UIID.Role_Panel, false);

        // The async load of the opening scene is handed to the loading panel together with the
        // LogoMAIN and opening names.
        AsyncOperation loadOperation = Application.LoadLevelAsync("opening");
        UIManager.instance.ShowPanel("Panel_LOADING", 500).GetComponent<LoadingPanel>().setNextPanel(loadOperation, "LogoMAIN", false, "opening");
    }
    //排行按钮
    public void OnAction()
    {
        musicManager.self.onClickBtn();
        AldeniaSDK.Instance.openRank();
    }

    public void OnLuckyBeta()
    {
        WDebug.WLog("大抽奖！！！");
        UIManager.instance.ShowPanel("Panel_Lottery", 1000);
        musicManager.self.onClickBtn();
    }
    //超值特惠
    public void OnSuperGift()
    {
        // A stored FirstPayGift value of 100 suppresses the offer entirely; any other value opens
        // it.
        if (GameRecordUtil.GetInt("FirstPayGift") == 100)
        {
            return;
        }
        UIManager.instance.ShowPanel("Panel_SuperGift", 1100);
    }
    //开宝箱
    public void OnBoxOpen()
    {
        WDebug.WLog("开宝箱！！！");
        UIManager.instance.ShowPanel("BoxOpenPanel", 400);
        musicManager.self.onClickBtn();
    }
    //开始游戏
    public void StartGame()
    {
        musicManager.self.onClickBtn();
        // The role saved under RoleID decides the path: owned roles play, locked ones get a
        // purchase prompt.
        if (GameRecordUtil.IsRoleOpen(GameRecordUtil.GetInt("RoleID")))
        {
            if (TmpRecordMgr.Instance.isOverNext)
            {
                // Continuing reuses the completion panel's OnNext, so this menu and the role panel
                // are hidden first.
                GameObject panle = UIManager.instance.GetPanel("game_COMPLETE");
                gameObject.SetActive(false);
                UIManager.instance.HidePanel(UIID.Role_Panel, false);
                panle.GetComponent<GameCompletePanel>().OnNext();
            }
            else
            {
                UIManager.instance.ShowPanel("Ride_Panel");
                UIManager.instance.HidePanel(UIID.PublicMenuPanel, false);
            }
            UIManager.instance.HidePanel(UIID.Role_Panel, false);
        }
        else
        {
            // Gift popups are only offered off the IsDianXin carrier and with an internet
            // connection; otherwise the role falls back to id 1 with a not-purchased tip.
            if (!AldeniaSDK.Instance.IsDianXin() && PaymentSDK.getInstance().isHaveInternet)
            {
                // Handed to the gift panel; when that panel invokes it, the selection switches to
                // role 1.
                System.Action mCallBack = () =>
                {
                    RoleRelatePanel.self.ChangeCurRoleById(1);
                };

                int curHeroId = RoleRelatePanel.self.curHeroData.heroId;
                if (curHeroId == (int)HeroID.Sangchi)
                {
                    GameObject panel = UIManager.instance.ShowPanel("Panel_DashengGift", 1200);
                    var script = panel.GetComponent<GiftXDPanel>();
                    if (script != null) script.Setup(mCallBack);
                }
                else if (curHeroId == (int)HeroID.Qi)
                {
                    GameObject panel = UIManager.instance.ShowPanel("Panel_JijiaGift", 1200);
                    var script = panel.GetComponent<GiftXEPanel>();
                    if (script != null) script.Setup(mCallBack);
                }
                else
                {
                    // Heroes other than Sangchi and Qi get the generic role purchase prompt.
                    UIManager.instance.ShowPanel("RoleBuySuggest", 600);
                }
            }
            else
            {
                WDebug.WLog("电信运营商或无网络无二次弹窗");
                RoleRelatePanel.self.ChangeCurRoleById(1);
                UITipsShow.self.showAlertTip("未购买该角色");
            }
        }
    }

    //宠物
    public void ClicktoPet()
    {
        musicManager.self.onClickBtn();
        UIManager.instance.HidePanel(UIID.PublicMenuPanel, false);
        UIManager.instance.HidePanel(UIID.Role_Panel, false);
		UIManager.instance.ShowPanel(UIID.PetPanel_W); 
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(1, "角色选择", "宠物界面", "备注");
    }

    //道具
    public void ClicktoTools()
    {
        musicManager.self.onClickBtn();
        UIManager.instance.HidePanel(UIID.PublicMenuPanel, false);
        UIManager.instance.HidePanel(UIID.Role_Panel, false);
        UIManager.instance.ShowPanel("Tools_Panel");
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(1, "角色选择", "道具商城", "备注");
    }

    //武器
    public void ClicktoWeapon()
    {
        musicManager.self.onClickBtn();
        UIManager.instance.HidePanel(UIID.Role_Panel, false);
        WDebug.WLog("武器系统！");
    }
}
