/*
 * Handles purchase confirmation panels. RoleBuySuggest has two modes chosen by the static IsRide
 * flag. Hero mode reads the saved role's config and prices it in RMB, diamonds or coins, while
 * ride mode prices the ride set by Show in diamonds. Static fields carry the ride id and callbacks
 * from Show into OnEnable, and both buttons reset IsRide. RoleGiftPanel shows a gift offer for one
 * of two roles and pulses its intro animation; on close or successful payment it hands control
 * back to the game completion panel.
 */
using UnityEngine;

public class RoleBuySuggest : MonoBehaviour
{
    public UISprite HeadSprite;
    public UILabel NameLabel;
    public UILabel CostLabel;
    public UILabel CostLabel2;


    public static RoleBuySuggest Instance = null;
    int heroId;
    HeroData data;

    public delegate void OnClickBuyCallBack();
    public static OnClickBuyCallBack mClickBuy;

    public delegate void OnClicCancleCallBack();

    /// <summary>
    /// Static so Show can set the mode before the panel is enabled; OnEnable reads it.
    /// </summary>
    public static bool IsRide = false;
    static int RideID = 0;
    private RideXML RideData = null;
    public static OnClicCancleCallBack CancleCallBack = null;


    void Awake()
    {
        Instance = this;
    }
    void OnEnable()
    {

        if (!IsRide)
        {
            heroId = GameRecordUtil.GetInt(RecordID.RoleID);
            data = ConfigManager.Instance.GetHeroConfig(heroId);

            HeadSprite.spriteName = data.headImage;
            NameLabel.text = data.desc;

            // For RMB, the price comes from the pay config and is divided by 100 for display, so a
            // cost of 600 shows as 6. For diamond and coin prices, payID itself is the amount.
            if (data.payType == (int)CurrencyType.RMB)
            {
                PayCost payxml = ConfigManager.Instance.GetPayConfig((ChargeID)data.payID);
                UIManager.instance.ShowPayText(CostLabel, "是否花费" + (payxml.rmbcost / 100) + "元", 25);
                UIManager.instance.ShowPayBtn(CostLabel2, (payxml.rmbcost / 100) + "元购买", false);
            }
            else if (data.payType == (int)CurrencyType.DIAMOND)
            {
                UIManager.instance.ShowPayText(CostLabel, "是否花费" + data.payID + "钻石", 25);
                UIManager.instance.ShowPayBtn(CostLabel2, data.payID + "钻石购买", false);
            }
            else if (data.payType == (int)CurrencyType.COIN)
            {
                UIManager.instance.ShowPayText(CostLabel, "是否花费" + data.payID + "金币", 25);
                UIManager.instance.ShowPayBtn(CostLabel2, data.payID + "金币购买", false);
            }
            // Hero mode always replaces any click callback with the role panel's purchase handler.
            SetClickCallBack(RoleRelatePanel.self.OnRoleBuy);
        }
        else
        {
            RideData = MonoSingleton<RideDataManager>.instance.GetBaseRideInfo(RideID);
            HeadSprite.spriteName = RideData.headImg;
            NameLabel.text = RideData.name;

            UIManager.instance.ShowPayText(CostLabel, "是否花费" + RideData.buyCount + "钻石", 25);
            UIManager.instance.ShowPayBtn(CostLabel2, RideData.buyCount + "钻石购买", false);
        }
    }

    public void ClickBtnCancel()
    {
        UIManager.instance.HidePanel("RoleBuySuggest");
        // Only ride mode uses the stored cancel callback; hero mode resets the selected role
        // instead.
        if (IsRide)
        {
            if (CancleCallBack != null)
                CancleCallBack();
        }
        else
        {
            RoleRelatePanel.self.ChangeCurRoleById((int)HeroID.Hei);//回到黑猫
        }
        // Reset so the next opening defaults to hero mode unless Show sets it again.
        IsRide = false;
    }

    public void SetClickCallBack(OnClickBuyCallBack mCall)
    {
        mClickBuy = mCall;
    }


    public void OnBuy()
    {
        if (mClickBuy != null)
            mClickBuy();

        UIManager.instance.HidePanel("RoleBuySuggest");
        IsRide = false;
    }

    void OnDisable()
    {
        // Clearing on disable means a buy callback lives only while the panel is shown; Show
        // assigns it again before showing.
        mClickBuy = null;
    }


    /// <summary>
    /// Entry point for ride purchases: it stores the id, mode and callbacks in the static fields,
    /// then opens the panel so OnEnable can read them.
    /// </summary>
    public static void Show(int curRdieId, bool isRide = true, RoleBuySuggest.OnClickBuyCallBack clickCallBack = null, RoleBuySuggest.OnClicCancleCallBack cancleCallBack = null)
    {
        RideID = curRdieId;
        IsRide = isRide;
        mClickBuy = clickCallBack;
        CancleCallBack = cancleCallBack;
        UIManager.instance.ShowPanel("RoleBuySuggest");
    }
}

public class RoleGiftPanel : MonoBehaviour
{

    public UISprite roleSpr;

    //小舍暗冲
    public GameObject roleXD_SX;
    //小鳍鸡甲
    public GameObject roleXE_JJ;

    SuggestsConfig currentConfig;

    Animator animator;

    public static void Create(SuggestsConfig config)
    {
        GameObject go = UIManager.instance.ShowPanel("RoleGiftPanel");
        RoleGiftPanel panel = go.GetComponent<RoleGiftPanel>();
        panel.Init(config);
    }

    public void Init(SuggestsConfig config)
    {
        currentConfig = config;
        roleSpr.spriteName = config.icon;
        // Only Gift_XD_SX selects the first role model; any other payID shows the second.
        if (config.payID == (int)ChargeID.Gift_XD_SX)
        {
            roleXD_SX.SetActive(true);
            roleXE_JJ.SetActive(false);
            animator = roleXD_SX.GetComponentInChildren<Animator>();
        }
        else
        {
            roleXD_SX.SetActive(false);
            roleXE_JJ.SetActive(true);
            animator = roleXE_JJ.GetComponentInChildren<Animator>();
        }

        // comein is set true and cleared 0.1 seconds later by HideComeIn, giving the animator a
        // short pulse.
        int idComeIn = Animator.StringToHash("comein");
        animator.SetBool(idComeIn, true);
        Invoke("HideComeIn", 0.1f);
    }

    void HideComeIn()
    {
        int idComeIn = Animator.StringToHash("comein");
        animator.SetBool(idComeIn, false);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("RoleGiftPanel");
        // Closing resumes the completion flow, whether the player bought or not.
        GameCompletePanel.self.ExecuteNext();
    }

    public void OnBuy()
    {
        ZPStudio.TSingleton<PaymentManager>.Instance.StartPayment((ChargeID)currentConfig.payID, PayCallBack, null, null);
    }

    void PayCallBack(ChargeID chargeId, bool isSuccess, object data)
    {
        // A failed payment leaves the panel open.
        if (!isSuccess)
        {
            return;
        }
        OnClose();
    }
}
