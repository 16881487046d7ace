/*
 * Runs the ride selection screen. The shown ride is kept in the static curRideID and copied into
 * the current ride stored by RideDataManager, and ShowCurRide redraws the model, labels, buttons
 * and prices after every change. Purchases come in three kinds (buy, upgrade, one-key max), paid
 * in diamonds or coins. If the balance covers the price, the ride is granted at once; if not, a
 * top-up opens, its success callback only sets curRideCallBack, and Update applies the grant later
 * through CallBackUpdateUI. Starting a game falls back to an owned ride or to none before the
 * mission panel opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Groups the widgets of the shown ride so they can be assigned in the inspector as one serialized
/// field; ShowCurRide fills the labels and ShowBtn toggles BtnLevel.
/// </summary>
[System.Serializable]
public class RideUI
{
    public GameObject RideGo;
    public UILabel RideNameUI;
    public UILabel RidelevelUI;
    public UILabel RideLifeUI;
    public UILabel RideBullteUI;
    public GameObject BtnLevel;
    public UISprite RideIconUI;
}

public class RidePanel : MonoBehaviour
{
    [Header("当前显示的坐骑UI")]
    public RideUI curRideUI;
    public UILabel CoinUI;
    public UILabel DiaUI;
    public Transform rideModelParent;
    private GameObject ride;
    private Animator rideAnimator;


    public GameObject[] rideChoose;
    public GameObject[] rideNoChoose;
    public GameObject rideHave;
    public GameObject rideNoHave;
    [Header("购买按钮")]
    public GameObject BtnBuy;
    [Header("一键满级按钮")]
    public GameObject BtnOenKey;
    public GameObject rideHaveMax;

    private UILabel buyHintMoney;
    private UILabel buyRideBtnHint;
    private UILabel oneKeyHintMoney;
    private UILabel levelUpHintMoney;
    [Header("已乘坐提示")]
    public GameObject[] HaveRideHint;
    [Header("全角色礼包")]
    public GameObject BtnAllRole;

    /// <summary>
    /// Static, so the shown ride is shared by all instances and kept across enable cycles; it can
    /// point at an unowned ride while the stored current ride is 0.
    /// </summary>
    public static int curRideID;
    /// <summary>
    /// Set by top-up success callbacks and handled once in Update by CallBackUpdateUI, which resets
    /// it to None.
    /// </summary>
    private RideCallBackType curRideCallBack = RideCallBackType.None;

    private void Awake()
    {
        // Child labels are looked up by name once, so each of these child names must exist under
        // its button.
        buyRideBtnHint = BtnBuy.transform.FindChild("Hint").GetComponent<UILabel>();
        buyHintMoney = BtnBuy.transform.FindChild("HintMoney").GetComponent<UILabel>();
        oneKeyHintMoney = BtnOenKey.transform.FindChild("HnitMoney").GetComponent<UILabel>();
        levelUpHintMoney = curRideUI.BtnLevel.transform.FindChild("MoneyHint").GetComponent<UILabel>();
    }

    private void OnEnable()
    {
        // Shows a random unowned ride when there is one; it is stored as the current ride only if
        // owned, otherwise 0 (no ride) is stored.
        GetRandomRideId();
        RideDataManager.instance.SetCurRideID(RideDataManager.instance.IsRideHave(curRideID) ? curRideID : 0);
        ShowCurRide();
        ShowCurrencyUI();
        if (UIManager.isShowGiftInRide)
        {
            ShowGiftManager.ShowGift("坐骑界面");
        }
    }

    private void Update()
    {
        // Polls the back key and applies at most one pending purchase result per frame.
        GetKeyEsc();
        CallBackUpdateUI();
    }

    public void ShowCurRide()
    {
        ShowRideHint();
        // Stops the previous animation sequence, including the self-restarting SetAnimation loop,
        // before the new model is shown.
        StopAllCoroutines();
        // Ride 1 is placed with a different model scale than the other rides.
        UIManager.instance.SetModel("prefab/Rider/UIRider/" + RideDataManager.instance.GetBaseRideInfo(curRideID).prefab, rideModelParent, Vector3.zero, curRideID == 1 ? new Vector3(12700, 12700, 12700) : new Vector3(3000, 3000, 3000), default(Vector3));
        StartCoroutine(ShowRideAnimation());
        ShowBtn();
        curRideUI.RideNameUI.text = RideDataManager.instance.GetRideName(curRideID);
        if (RideDataManager.instance.IsRideHave(curRideID))
        {
            curRideUI.RidelevelUI.text = RideDataManager.instance.GetRideLevel(curRideID) + string.Empty;
            curRideUI.RideLifeUI.text = RideDataManager.instance.GetRideLife(curRideID) + string.Empty;
            curRideUI.RideBullteUI.text = "无限";
        }
        else
        {
            // An unowned ride shows a fixed text on the rideNoHave label instead of level and
            // life; ShowBtn hides rideHave in this case, so old values stay out of view.
            rideNoHave.GetComponent<UILabel>().text = curRideID == 1 ? "人家还只是个恐龙蛋" : "成为战神的道路总是曲折的";
        }
    }

    //UI坐骑UI选择提示
    private void ShowRideHint()
    {
        for (int i = 0; i < rideChoose.Length; i++)
        {
            // With ride 1 selected, only index 0 shows the chosen state; for any other ride, every
            // index except 0 does.
            if (curRideID == 1)
            {
                rideChoose[i].SetActive(i == 0);
                rideNoChoose[i].SetActive(!(i == 0));
            }
            else
            {
                rideChoose[i].SetActive(!(i == 0));
                rideNoChoose[i].SetActive(i == 0);
            }

        }

        for (int i = 0; i < HaveRideHint.Length; i++)
        {
            // The marker index is curRideID - 1, e.g. owned ride 2 turns on HaveRideHint[1]; no
            // marker shows for an unowned ride.
            HaveRideHint[i].SetActive(i == curRideID - 1 && RideDataManager.instance.IsRideHave(curRideID));
        }
    }

    //设置按钮状态
    public void ShowBtn()
    {
        rideHave.SetActive(RideDataManager.instance.IsRideHave(curRideID));
        rideNoHave.SetActive(!RideDataManager.instance.IsRideHave(curRideID));
        // Below max level, an owned ride offers one-key max and an unowned ride offers buy; at max
        // all purchase buttons hide and rideHaveMax shows.
        if (!RideDataManager.instance.IsRideMax(curRideID))
        {
            RidePay ridePay = new RidePay();

            BtnOenKey.SetActive(RideDataManager.instance.IsRideHave(curRideID));
            BtnBuy.SetActive(!RideDataManager.instance.IsRideHave(curRideID));
            if (BtnOenKey.activeSelf)
            {
                ridePay = RideDataManager.instance.GetRidePay(RidePayType.坐骑一键满级, curRideID);
                // payType 1 is labelled as diamonds; any other code is labelled as coins.
                UIManager.instance.ShowPayText(oneKeyHintMoney, ridePay.payType == 1 ? ridePay.payCount + "钻石购买" : ridePay.payCount + "金币购买");
            }
            else if (BtnBuy.activeSelf)
            {
                ridePay = RideDataManager.instance.GetRidePay(RidePayType.坐骑购买, curRideID);
                UIManager.instance.ShowPayText(buyHintMoney, ridePay.payType == 1 ? ridePay.payCount + "钻石购买" : ridePay.payCount + "金币购买");
                UIManager.instance.ShowPayBtn(buyRideBtnHint, "购买", false);
            }

            if (RideDataManager.instance.IsRideHave(curRideID))
            {
                // The upgrade price is looked up by the current level, so a level 1 ride shows the
                // first leveCount entry.
                ridePay = RideDataManager.instance.GetRidePay(RidePayType.坐骑升级, curRideID, RideDataManager.instance.GetRideLevel(curRideID));
                levelUpHintMoney.text = ridePay.payCount+string.Empty;
            }
            curRideUI.BtnLevel.SetActive(true);
            rideHaveMax.SetActive(false);
        }
        else
        {
            curRideUI.BtnLevel.SetActive(false);
            BtnOenKey.SetActive(false);
            BtnBuy.SetActive(false);
            rideHaveMax.SetActive(true);
        }

        // The all-role gift button hides once the RoleGift record is 1 or all roles are obtained.
        if (GameRecordUtil.GetInt("RoleGift") == 1||GameRecordUtil.IsGetAllRole())
        {
            BtnAllRole.SetActive(false);
        }
        else
        {
            BtnAllRole.SetActive(true);
        }
    }

    public void ShowCurrencyUI()
    {
        CoinUI.text = "x" + GameRecordUtil.GetCurrency(UICurrencyType.Coin);
        DiaUI.text = "x" + GameRecordUtil.GetCurrency(UICurrencyType.Diamond);
    }

    IEnumerator ShowRideAnimation()
    {
        // Waits for the model placed by SetModel to be read as child 0 of rideModelParent.
        yield return new WaitForSeconds(0.5f);
        ride = rideModelParent.GetChild(0).gameObject;
        rideAnimator = ride.GetComponent<Animator>();
        if (curRideID == 1)
        {
            //恐龙动画
            rideAnimator.SetBool(AnimatorHash.UIklCome, true);
            yield return new WaitForSeconds(1);
            // Any exception from the animator call is swallowed, so the coroutine ends quietly.
            try
            {
                rideAnimator.SetBool(AnimatorHash.UIklCome, false);
            }
            catch
            {
                
            }
        }
        else
        {
            //机甲动画
            rideAnimator.SetBool(AnimatorHash.UIMechCome, true);
            // The model's first child shows only during the 2-second entrance and is hidden again
            // before the idle loop starts.
            ride.transform.GetChild(0).gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            WDebug.WLog("重置坐骑动画");
            try
            {
                rideAnimator.SetBool(AnimatorHash.UIMechCome, false);
                ride.transform.GetChild(0).gameObject.SetActive(false);
                StartCoroutine(SetAnimation());
            }
            catch
            {
                
            }
        }      
    }

    /// <summary>
    /// Loops without end: 2 s idle, UIMechShow true for 5 s, then false for 1 s, then it restarts
    /// itself. This 8-second cycle stops only through StopAllCoroutines in ShowCurRide or when this
    /// GameObject is deactivated.
    /// </summary>
    IEnumerator SetAnimation()
    {
        yield return new WaitForSeconds(2);
        try
        {            
            rideAnimator.SetBool(AnimatorHash.UIMechShow, true);
        }
        catch
        {
            
        }
        yield return new WaitForSeconds(5);
        try
        {
            rideAnimator.SetBool(AnimatorHash.UIMechShow, false);
        }
        catch
        {
            
        }
        yield return new WaitForSeconds(1);
        StartCoroutine(SetAnimation());
    }

    public void BtnBack()
    {
        musicManager.self.onClickBtn();
        UIManager.instance.ShowPanel(UIID.Role_Panel, 0, true);
        UIManager.instance.ShowPanel(UIID.PublicMenuPanel, 0, true);
        UIManager.instance.HidePanel("Ride_Panel", false);
    }

    public void BtnStartGame()
    {
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "坐骑界面", "关卡选择界面", "备注");
        // An owned ride or the no-ride choice starts at once; otherwise a purchase suggestion
        // appears, unless IsDianXin is true or there is no internet.
        if (RideDataManager.instance.IsRideHave(curRideID) || isText)
        {
            StartGame();
        }
        else
        {
            if (!ZPStudio.TSingleton<AldeniaSDK>.Instance.IsDianXin() && PaymentSDK.getInstance().isHaveInternet)
            {
                //是否购买
                RoleBuySuggest.Show(curRideID, true, clickCallBack, cancleCallBack);
            }
            else
            {
                WDebug.WLog("电信运营商或无网络无二次弹窗");
                StartGame();
            }
        }
    }


    public void BtnAllStar()
    {
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "坐骑界面", "全角色礼包界面", "备注");
        UIManager.instance.ShowPanel(UIID.GiftBagPanel, 800, true);
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearAll);
    }

    public void BtnVip()
    {
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "坐骑界面", "VIP界面", "备注");
        // Compares the levels of roles 4 and 8 with RoleMaxLevel: if role 4 is at max and role 8
        // is below it, Panel_JijiaGift opens, otherwise Panel_DashengGift.
        bool isRoleAllOpen = GameRecordUtil.GetRoleLevel(4) < ConfigManager.Instance.RoleMaxLevel;
        bool isRoleAllHigh = GameRecordUtil.GetRoleLevel(8) < ConfigManager.Instance.RoleMaxLevel;
        if (!isRoleAllOpen && isRoleAllHigh)
        {
            UIManager.instance.ShowPanel("Panel_JijiaGift", 1200, true);
        }
        else
        {
            UIManager.instance.ShowPanel("Panel_DashengGift", 1200, true);
        }
    }

    public void BtnBuyCoin()
    {
        GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true, null, true);
    }

    public void BtnBuyDia()
    {
        GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true, null, true);
    }


    /// <summary>
    ///  如果是购买，购买按钮点击结果
    ///  1.正常显示坐骑属性UI以及按钮状态
    ///  2.弹出充值框
    ///  3.支付成功更新坐骑，并更新UI属性及状态
    /// </summary>
    public void BtnBuyRide()
    {
        WDebug.WLog("购买坐骑");
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "坐骑界面", "购买坐骑" + RideDataManager.instance.GetBaseRideInfo(curRideID).name, "备注");
        RidePay ridePay = RideDataManager.instance.GetRidePay(RidePayType.坐骑购买, curRideID);
        // payType 1 pays in diamonds and 2 in coins; any other code does nothing.
        if (ridePay.payType == 1)
        {
            if (ridePay.payCount <= GameRecordUtil.GetCurrency(UICurrencyType.Diamond))
            {
                GameRecordUtil.CostCurrency(UICurrencyType.Diamond, ridePay.payCount, GetRideCostType(RidePayType.坐骑购买));
                // SetRideLevel only raises the level, so buying grants level 1 without lowering a
                // higher stored level.
                RideDataManager.instance.SetRideLevel(curRideID, 1);
                ShowCurRide();
                ShowCurrencyUI();
            }
            else
            {
                // If diamonds are short, a top-up opens with an amount chosen by ride id; its
                // success callback only queues RideCallBackType.购买, and BuyRideCallBack then
                // deducts the price and grants the ride on a later Update.
                GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, curRideID == 1 ? 120 : 200, true, () =>
                {
                    curRideCallBack = RideCallBackType.购买;
                }, false, (int)GetRideCostType(RidePayType.坐骑购买));
            }

        }
        else if (ridePay.payType == 2)
        {
            if (ridePay.payCount <= GameRecordUtil.GetCurrency(UICurrencyType.Coin))
            {
                GameRecordUtil.CostCurrency(UICurrencyType.Coin, ridePay.payCount, GetRideCostType(RidePayType.坐骑购买));
                RideDataManager.instance.SetRideLevel(curRideID, 1);
                ShowCurRide();
                ShowCurrencyUI();
            }
            else
            {
                // The coin top-up asks for exactly the ride price.
                GameRecordUtil.BuyCurrency(UICurrencyType.Coin, ridePay.payCount, true, () =>
                {
                    curRideCallBack = RideCallBackType.购买;
                }, false, (int)GetRideCostType(RidePayType.坐骑购买));
            }
        }
        else
        { }
    }

    /// <summary>
    /// 如果是升级，购买按钮点击结果
    ///  1.正常显示坐骑属性UI以及按钮状态
    ///  2.弹出充值框
    ///  3.支付成功更新坐骑，并更新UI属性及状态
    /// </summary>
    public void BtnUpdateRide()
    {
        WDebug.WLog("升级坐骑");
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "坐骑界面", "升级坐骑" + RideDataManager.instance.GetBaseRideInfo(curRideID).name, "备注");
        // The price is read at the current level before the level is raised, e.g. a level 2 ride
        // pays the second leveCount entry and becomes level 3.
        RidePay ridePay = RideDataManager.instance.GetRidePay(RidePayType.坐骑升级, curRideID, RideDataManager.instance.GetRideLevel(curRideID));
        Debug.Log("当前坐骑等级" + RideDataManager.instance.GetRideLevel(curRideID));
        Debug.Log("当前坐骑升级价格" + ridePay.payCount);
        if (ridePay.payType == 1)
        {
            if (ridePay.payCount <= GameRecordUtil.GetCurrency(UICurrencyType.Diamond))
            {
                GameRecordUtil.CostCurrency(UICurrencyType.Diamond, ridePay.payCount, GetRideCostType(RidePayType.坐骑升级));
                RideDataManager.instance.SetRideLevel(curRideID, RideDataManager.instance.GetRideLevel(curRideID) + 1);
                ShowCurRide();
                ShowCurrencyUI();
            }
            else
            {
                GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, curRideID == 1 ? 120 : 200, true, () =>
                {
                    curRideCallBack = RideCallBackType.升级;
                }, false, (int)GetRideCostType(RidePayType.坐骑升级));
            }

        }
        else if (ridePay.payType == 2)
        {
            if (ridePay.payCount <= GameRecordUtil.GetCurrency(UICurrencyType.Coin))
            {
                GameRecordUtil.CostCurrency(UICurrencyType.Coin, ridePay.payCount, GetRideCostType(RidePayType.坐骑升级));
                RideDataManager.instance.SetRideLevel(curRideID, RideDataManager.instance.GetRideLevel(curRideID) + 1);
                ShowCurRide();
                ShowCurrencyUI();
            }
            else
            {
                GameRecordUtil.BuyCurrency(UICurrencyType.Coin, ridePay.payCount, true, () =>
                {
                    curRideCallBack = RideCallBackType.升级;
                }, false, (int)GetRideCostType(RidePayType.坐骑升级));
            }
        }
        else
        { }
    }

    /// <summary>
    /// 如果是一键满级，购买按钮点击结果
    ///  1.正常显示坐骑属性UI以及按钮状态
    ///  2.弹出充值框
    ///  3.支付成功更新坐骑，并更新UI属性及状态
    /// </summary>
    public void BtnOneKeyRide()
    {
        WDebug.WLog("一键满级坐骑");
        ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(2, "坐骑界面", "一键满级坐骑" + RideDataManager.instance.GetBaseRideInfo(curRideID).name, "备注");
        RidePay oenKeyPay = RideDataManager.instance.GetRidePay(RidePayType.坐骑一键满级, curRideID, RideDataManager.instance.GetRideLevel(curRideID));
        WDebug.WLog("oenKeyPay.payTyp" + oenKeyPay.payType);
        if (oenKeyPay.payType == 1)
        {
            if (oenKeyPay.payCount <= GameRecordUtil.GetCurrency(UICurrencyType.Diamond))
            {
                GameRecordUtil.CostCurrency(UICurrencyType.Diamond, oenKeyPay.payCount, GetRideCostType(RidePayType.坐骑一键满级));
                // Jumps straight to level 3, the value of RideMaxLevel, whatever the current level
                // is.
                RideDataManager.instance.SetRideLevel(curRideID, 3);
                ShowCurRide();
                ShowCurrencyUI();
            }
            else
            {
                GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true, () =>
                {
                    curRideCallBack = RideCallBackType.一键满级;
                }, false, (int)GetRideCostType(RidePayType.坐骑一键满级));
            }

        }
        else if (oenKeyPay.payType == 2)
        {
            if (oenKeyPay.payCount <= GameRecordUtil.GetCurrency(UICurrencyType.Coin))
            {
                GameRecordUtil.CostCurrency(UICurrencyType.Coin, oenKeyPay.payCount, GetRideCostType(RidePayType.坐骑一键满级));
                RideDataManager.instance.SetRideLevel(curRideID, 3);
                ShowCurRide();
                ShowCurrencyUI();
            }
            else
            {
                // No callback is passed here, so no deferred upgrade is queued after a coin
                // top-up.
                GameRecordUtil.BuyCurrency(UICurrencyType.Coin, oenKeyPay.payCount, true);
            }

        }
        else
        { }
    }

    public void BtnLeftRide()
    {
        WDebug.WLog("切换左箭头");
        isText = false;
        // Wraps around: with 2 rides, going left from 1 gives 0, which resets to 2, and going
        // right from 2 resets to 1. The new id is stored as current even if it is not owned.
        curRideID--;
        if (curRideID < 1)
        {
            curRideID = RideDataManager.instance.GetRideCount();
        }
        RideDataManager.instance.SetCurRideID(curRideID);
        ShowCurRide();
    }

    public void BtnRightRide()
    {
        WDebug.WLog("切换右箭头");
        isText = false;
        curRideID++;
        if (curRideID > RideDataManager.instance.GetRideCount())
        {
            curRideID = 1;
        }
        RideDataManager.instance.SetCurRideID(curRideID);
        ShowCurRide();
    }

    public void BtnChooseRide_1()
    {
        isText = false;
        curRideID = 1;
        RideDataManager.instance.SetCurRideID(curRideID);
        ShowCurRide();
    }

    public void BtnChooseRide_2()
    {
        isText = false;
        curRideID = 2;
        RideDataManager.instance.SetCurRideID(curRideID);
        ShowCurRide();
    }

    /// <summary>
    /// Set by BtnNotRide to start without a ride; any ride choice clears it, and StartGame clears
    /// it after use.
    /// </summary>
    bool isText;
    public void BtnNotRide()
    {
        isText = true;
        // Only the stored current ride is cleared; curRideID keeps the shown ride, so the screen
        // still displays it.
        RideDataManager.instance.SetCurRideID(0);
        ShowCurRide();
    }

    private void cancleCallBack()
    {
        // Declining the purchase starts the game with the first owned ride in config order, or
        // with none.
        if (RideDataManager.instance.GetHaveRide(true).Count > 0)
        {
            curRideID = RideDataManager.instance.GetHaveRide(true)[0];
        }
        else
        {
            curRideID = 0;
        }
        StartGame();
    }

    private void clickCallBack()
    {
        BtnBuyRide();
    }

    private void StartGame()
    {
        // Picks the ride to use: the no-ride choice stores 0; otherwise an unowned selection falls
        // back to the first owned ride, or to 0 when none is owned.
        if (isText)
        {
            RideDataManager.instance.SetCurRideID(0);
            isText = false;
        }
        else
        {
            if (!RideDataManager.instance.IsRideHave(curRideID))
            {
                if (RideDataManager.instance.GetHaveRide(true).Count > 0)
                {
                    curRideID = RideDataManager.instance.GetHaveRide(true)[0];
                }
                else
                {
                    curRideID = 0;
                }
            }
            RideDataManager.instance.SetCurRideID(curRideID);
        }

        var missionPanel = UIManager.instance.GetPanel("Panel_MISSION_New");
        // If the mission panel already exists, it is told to refresh its pet display before it is
        // shown again.
        if (missionPanel != null)
        {
            missionPanel.GetComponent<MissionPanel>().getPetShow();
        }

        GameObject panel = UIManager.instance.ShowPanel("Panel_MISSION_New", 0, true);
        UIManager.instance.HidePanel("Ride_Panel", false);
        panel.GetComponent<MissionPanel>().SetPrePanel(gameObject);
    }

    private void GetRandomRideId()
    {
        List<int> haveRideIds = RideDataManager.instance.GetHaveRide(true);
        List<int> notHaveRideIds = RideDataManager.instance.GetHaveRide(false);

        if (notHaveRideIds.Count > 0)
        {
            // Random.Range with int bounds excludes the maximum, so any index of the list can be
            // picked.
            curRideID = notHaveRideIds[Random.Range(0, notHaveRideIds.Count)];
        }
        else
        {
            curRideID = haveRideIds[Random.Range(0, haveRideIds.Count)];
        }
    }

    private void CallBackUpdateUI()
    {
        // Handles the single pending action and then clears it, so each top-up success is applied
        // once.
        if (curRideCallBack != RideCallBackType.None)
        {
            switch (curRideCallBack)
            {
                case RideCallBackType.购买:
                    BuyRideCallBack();
                    break;
                case RideCallBackType.升级:
                    LevelRideCallBack();
                    break;
                case RideCallBackType.一键满级:
                    OneKeyRideCallBack();
                    break;
            }
            curRideCallBack = RideCallBackType.None;
        }
    }

    private void BuyRideCallBack()
    {
        // Deducts the price after the top-up and grants level 1, the same result as the direct
        // purchase path.
        RidePay ridePay = RideDataManager.instance.GetRidePay(RidePayType.坐骑购买, curRideID);
        UICurrencyType cosType = ridePay.payType == 1 ? UICurrencyType.Diamond : UICurrencyType.Coin;
        GameRecordUtil.CostCurrency(cosType, ridePay.payCount, GetRideCostType(RidePayType.坐骑购买));
        RideDataManager.instance.SetRideLevel(curRideID, 1);
        ShowCurRide();
        ShowCurrencyUI();
    }

    private void LevelRideCallBack()
    {
        // The level before the raise is used both for the price lookup and for the +1 step.
        RidePay ridePay = RideDataManager.instance.GetRidePay(RidePayType.坐骑升级, curRideID, RideDataManager.instance.GetRideLevel(curRideID));
        UICurrencyType cosType = ridePay.payType == 1 ? UICurrencyType.Diamond : UICurrencyType.Coin;

        GameRecordUtil.CostCurrency(cosType, ridePay.payCount, GetRideCostType(RidePayType.坐骑升级));
        RideDataManager.instance.SetRideLevel(curRideID, RideDataManager.instance.GetRideLevel(curRideID) + 1);
        ShowCurRide();
        ShowCurrencyUI();
    }

    private void OneKeyRideCallBack()
    {
        RidePay oenKeyPay = RideDataManager.instance.GetRidePay(RidePayType.坐骑一键满级, curRideID, RideDataManager.instance.GetRideLevel(curRideID));
        UICurrencyType cosType = oenKeyPay.payType == 1 ? UICurrencyType.Diamond : UICurrencyType.Coin;

        GameRecordUtil.CostCurrency(cosType, oenKeyPay.payCount, GetRideCostType(RidePayType.坐骑一键满级));
        RideDataManager.instance.SetRideLevel(curRideID, 3);
        ShowCurRide();
        ShowCurrencyUI();
    }

    /// <summary>
    /// Cost types are enum offsets from Ride_KongLong: buy adds id - 1, one-key adds id - 1 + 2 and
    /// upgrade adds id - 1 + 4, e.g. an upgrade of ride 2 gives Ride_KongLong + 5.
    /// </summary>
    private UICurrencyType GetRideCostType(RidePayType rideType)
    {
        UICurrencyType costType = UICurrencyType.None;
        if (rideType == RidePayType.坐骑购买)
        {
            costType = UICurrencyType.Ride_KongLong + (curRideID - 1);
        }
        else if (rideType == RidePayType.坐骑升级)
        {
            costType = UICurrencyType.Ride_KongLong + (curRideID - 1) + 4;
        }
        else
        {
            costType = UICurrencyType.Ride_KongLong + (curRideID - 1) + 2;
        }
        return costType;
    }

    private void GetKeyEsc()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            WDebug.WLog("返回键");
            // The back key is ignored while a window panel or the purchase suggestion is open; an
            // open gift bag is closed first, and only if none of these is open does the screen go
            // back.
            if (UIManager.instance.IsWindowPanel())
            {
                return;
            }
            GameObject roleBuySuggest = UIManager.instance.GetPanel("RoleBuySuggest");
            if (roleBuySuggest != null && roleBuySuggest.activeSelf)
            {
                return;
            }

            GameObject giftBag = UIManager.instance.GetPanel(UIID.GiftBagPanel);
            if (giftBag != null && giftBag.activeSelf)
            {
                UIManager.instance.HidePanel(UIID.GiftBagPanel, false);
                return;
            }

            BtnBack();
        }
    }
}
