/*
 * Gift panel for role 8, built like the role 4 panel. Enabling it shows the buy controls and cost
 * text only while role 8 is below the max level, and hides the touch joystick. Closing restores
 * the joystick and hides Panel_JijiaGift. The callback given to Setup runs once on close, or moves
 * to Panel_DashengGift when the player switches panels.
 */
using UnityEngine;
using ZPStudio;
using System;

public class GiftXEPanel : MonoBehaviour 
{
    public static GiftXEPanel Instance;
    public GameObject buyBtnObj;
    public GameObject alreadyBuyObj;
    public GameObject costDes;

    private int rewardNum;
    private System.Action cancelAction;

    public UILabel btnString;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        //卸载面板处于不可视区域
        if (transform.localPosition.z > -1200)
        {
            var pos = transform.localPosition;
            pos.z = -1200;
            transform.localPosition = pos;
        }
    }

    public void OnEnable()
    {
        //重置礼包
        bool isBuy = GameRecordUtil.GetRoleLevel(8) < ConfigManager.Instance.RoleMaxLevel;
        buyBtnObj.SetActive(isBuy);
        alreadyBuyObj.SetActive(!isBuy);
        costDes.SetActive(isBuy);
        UIManager.instance.ShowPayText(costDes.GetComponent<UILabel>(), "本次需支付资费15元，是否确认支付", 30);

        //显示
        if (transform.localPosition.z > -1200)
        {
            var pos = transform.localPosition;
            pos.z = -1200;
            transform.localPosition = pos;
        }
        //隐藏摇杆
		if(InitPlayer.touch != null && InitPlayer.touch.activeInHierarchy)
		{
			InitPlayer.touch.SetActive(false);
			// The shared hideJoystick flag lets either gift panel restore the joystick that the
			// other one hid.
			InitPlayer.hideJoystick = true;
		}
        UIManager.instance.ShowPayBtn(btnString, "立即购买", true);
    }

    void OnDisable()
    {
    }

    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
            // Escape is ignored while the HongBaoDialog is open.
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
        UIManager.instance.HidePanel("Panel_JijiaGift");

        GameObject loginGame = UIManager.instance.GetPanel("Panel_Login");
        // Over the level-complete panel, closing asks that panel to continue; on the login screen
        // it only hides.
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
        // Cleared after running so that the callback fires at most once.
        cancelAction = null;
    }

    public void ClicktoLeft()
    {
        var obj = UIManager.instance.ShowPanel("Panel_DashengGift", 1200);

        // Passes the callback on to the role 4 panel and drops it here, so only one panel holds
        // it.
        var xdCom = obj.GetComponent<GiftXDPanel>();
        if (xdCom != null)
        {
            xdCom.Setup(cancelAction);
        }
        UIManager.instance.HidePanel("Panel_JijiaGift");
        cancelAction = null;
    }

    public void ClicktoRight()
    {
        var obj = UIManager.instance.ShowPanel("Panel_DashengGift", 1200);

        var xdCom = obj.GetComponent<GiftXDPanel>();
        if (xdCom != null)
        {
            xdCom.Setup(cancelAction);
        }
        UIManager.instance.HidePanel("Panel_JijiaGift");
        cancelAction = null;
    }

    public void OnBuy()
    {
        // The outcome comes back through PaymentResult; a failed payment leaves the panel open.
        TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.Gift_XE_JJ, this.PaymentResult);
    }

    public void PaymentResult(ChargeID id, bool isSuccess, object data)
    {
        if (isSuccess)
        {
            // On success the flag is saved and the panel closes without running the cancel
            // callback. An open role panel then switches to role 8.
            DataUtil.SetBool("DoubleRewardGot",true);

            ClosePanel();
            //背包打开，刷新
            if (RoleRelatePanel.self != null && RoleRelatePanel.self.gameObject.activeInHierarchy)
            {
                RoleRelatePanel.self.ChangeCurRoleById(8);
            }
        }
    }
}
