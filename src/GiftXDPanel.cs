/*
 * Gift panel for role 4. Enabling it shows the buy button and cost text only while role 4 is below
 * the max level; it also hides the touch joystick and starts the role model's HideAndShow cycle.
 * Escape, close and a successful purchase all go through ClosePanel, which restores the joystick
 * and hides the panel. The callback given to Setup runs once on close, or is handed to
 * Panel_JijiaGift when the player switches to it.
 */
using UnityEngine;
using ZPStudio;
using System;

public class GiftXDPanel : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently woken panel.
    /// </summary>
    public static GiftXDPanel Instance;
    public GameObject buyBtnObj;
    public GameObject alreadyBuyObj;

    private int rewardNum;
    public GameObject roleObj;
    public GameObject costDes;

    private System.Action cancelAction;

    public UILabel btnString;

    public void Awake()
    {
        Instance = this;
    }
    
    void Start() 
    {
        //卸载面板处于不可视区域
        if(transform.localPosition.z > -1200)
        {
            var pos = transform.localPosition;
            pos.z = -1200;
            transform.localPosition = pos;
        }
    }

    public void OnEnable()
    {
        //重置礼包
        bool isBuy = GameRecordUtil.GetRoleLevel(4) < ConfigManager.Instance.RoleMaxLevel;
        buyBtnObj.SetActive(isBuy);
        alreadyBuyObj.SetActive(!isBuy);
        costDes.SetActive(isBuy);

        UIManager.instance.ShowPayText(costDes.GetComponent<UILabel>(), "本次需支付资费20元，是否确认支付", 30);
        //显示
        if(transform.localPosition.z > -1200)
        {
            var pos = transform.localPosition;
            pos.z = -1200;
            transform.localPosition = pos;
        }

		//隐藏摇杆
		if(InitPlayer.touch != null && InitPlayer.touch.activeInHierarchy)
		{
			InitPlayer.touch.SetActive(false);
			// hideJoystick records that a gift panel hid the joystick, so ClosePanel re-shows only
			// a joystick that was actually hidden.
			InitPlayer.hideJoystick = true;
		}
		
		if(roleObj != null)
		{
			SpecialRole specialRole = roleObj.GetComponent<SpecialRole>();
			// The IsInvoking check keeps repeated enables from stacking repeating invokes, and
			// OnDisable cancels the cycle.
			if(specialRole != null && !specialRole.IsInvoking("HideAndShow"))
			{
				specialRole.InvokeRepeating("HideAndShow", 3.33f, 3.33f);
			}
		}

        UIManager.instance.ShowPayBtn(btnString, "立即购买", true);
    }
    
    void OnDisable()
    {
		if(roleObj != null)
		{
			SpecialRole specialRole = roleObj.GetComponent<SpecialRole>();
			if(specialRole != null && specialRole.IsInvoking("HideAndShow"))
			{
				specialRole.CancelInvoke("HideAndShow");
			}
		}
    }

    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            // Escape is ignored while the HongBaoDialog is open, so the panel behind it is not
            // closed.
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
			OnClose();
		}
    }
    
    public void Setup(System.Action cancelAction)
    {
        this.cancelAction = cancelAction;
    }

    private void ClosePanel()
    {
        //重置摇杆显示
        if(InitPlayer.hideJoystick)
        {
            InitPlayer.touch.SetActive(true);
            InitPlayer.hideJoystick = false;
        }
        UIManager.instance.HidePanel("Panel_DashengGift");

        GameObject loginGame = UIManager.instance.GetPanel("Panel_Login");
        // On the login screen, closing only hides the panel; over the level-complete panel it also
        // asks that panel to continue.
        if (loginGame != null && loginGame.activeSelf)
        {
            //主界面
        }
        else if (GameCompletePanel.self != null && GameCompletePanel.self.gameObject.activeSelf)
        {
            GameCompletePanel.self.ExecuteNext();
        }
    }

    public void OnClose()
    {
        ClosePanel();
        if (cancelAction != null)
        {
            cancelAction();
        }
        // Cleared after running so that a later close cannot call it a second time.
        cancelAction = null;
    }

    public void ClicktoLeft()
    {
        var obj = UIManager.instance.ShowPanel("Panel_JijiaGift", 1200);

        // The callback moves to the other panel and is cleared here, so only one panel holds it at
        // a time.
        var xeCom = obj.GetComponent<GiftXEPanel>();
        if (xeCom != null)
        {
            xeCom.Setup(cancelAction);
        }
        UIManager.instance.HidePanel("Panel_DashengGift");
        cancelAction = null;
    }

    public void ClicktoRight()
    {
        var obj = UIManager.instance.ShowPanel("Panel_JijiaGift", 1200);

        var xeCom = obj.GetComponent<GiftXEPanel>();
        if (xeCom != null)
        {
            xeCom.Setup(cancelAction);
        }
        UIManager.instance.HidePanel("Panel_DashengGift");
        cancelAction = null;
    }

    public void OnBuy()
    {
        // PaymentResult is called back with the outcome; on failure nothing changes and the panel
        // stays open.
        TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.Gift_XD_SX, this.PaymentResult);
    }

    public void PaymentResult(ChargeID id, bool isSuccess, object data)
    {
        if (isSuccess)
        {
            // On success this saves the DoubleRewardGot flag and closes through ClosePanel, so the
            // cancel callback does not run. It then switches an open role panel to role 4.
            DataUtil.SetBool("DoubleRewardGot",true);

            ClosePanel();
            //背包打开，刷新
            if (RoleRelatePanel.self != null && RoleRelatePanel.self.gameObject.activeInHierarchy)
            {
                RoleRelatePanel.self.ChangeCurRoleById(4);
            }
        }
    }
}
