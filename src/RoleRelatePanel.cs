/*
 * Runs the hero-selection screen. The chosen hero is stored as a 1-based ID under RecordID.RoleID
 * and mirrored as the 0-based roleIndex; labels, upgrade and buy buttons are filled from
 * ConfigManager for that hero's saved level. Heroes change by horizontal swipes, by a random pick
 * each time the panel is shown again, or by direct calls, and every change path updates both the
 * record and roleIndex before refreshing the UI. OnEnable arranges gift buttons into two slots,
 * refreshes the list of locked heroes and starts the entrance animation, which chains tween
 * callbacks by method name. Update handles Escape, swipes and clearing of the animator bools once
 * their states are reached.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZPStudio;

public class RoleRelatePanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it points to the most recent instance to wake; OnPaymentResult reaches
    /// weaponEff through it.
    /// </summary>
    public static RoleRelatePanel self;
    private float[] ViewposX = new float[2] { -10, -10 };
    public GameObject ComeINLight;
    public GameObject StayLight;
    public UISprite bulletBg; 
    public UISprite CostIcon;
    public UILabel CostLabel;
    public UILabel costDesLabel;
    public UILabel levelshow;
    public UILabel curLevel;
    public UILabel curLife;
    public UILabel curBullet;

    /// <summary>
    /// Holds the LevelAdd, LevelFull and BuyRole buttons and the buyCost label that
    /// UpdateChangeData and CurrentRoleUnLockLogic show and hide.
    /// </summary>
    public PayPoint paybtns;
    /// <summary>
    /// Shows how many levels remain to the maximum; its parent is hidden at max level and for
    /// locked heroes.
    /// </summary>
    public UILabel Morelevel;


    /// <summary>
    /// The gift buttons below are moved by CheckRoleGIft and OnAdjustBoxPos between the holding
    /// parent topRight and the two display slots.
    /// </summary>
    public GameObject ToBox;
    public GameObject ToSuperGift;
    public GameObject ToRoleGift;
    public GameObject ToXdGift;
    
    public GameObject PetGift;
        public GameObject ToXeGift;
    /// <summary>
    /// AppearEff supplies the from/to values and durations; AppearConEff supplies the objects the
    /// entrance tweens move.
    /// </summary>
    public AppearShow AppearEff;//动效
    public AppearControl AppearConEff;//动效
    public GameObject weaponEff;
    public GameObject[] Roles;
    [HideInInspector]
    public string[] RoleName;
    public UILabel RoleNameLabel;
    private Vector3 roleInitPos;
    private float showOffset;
    public GameObject Guide;
    public UILabel startLabel;
    
    /// <summary>
    /// Two display slots; a slot counts as free when it has no children, which is how CheckRoleGIft
    /// decides where the next button goes.
    /// </summary>
    public Transform GiftTrans1;
    public Transform GiftTrans2;
    
    public Transform topRight;
    [Header("全角色按钮")]
    public GameObject BtnAllRole;
     [Header("全宠物按钮")]
    public GameObject BtnAllPet;
    [HideInInspector]
    public int[] comeinFirst;
    [HideInInspector]
    public int[] toStand;
    /// <summary>
    /// Stays false until Start runs. Unity calls OnEnable before Start on the first enable, so the
    /// first OnEnable skips the entrance tween and InitShow does not pick a random hero then.
    /// </summary>
    private bool isStart = false;
    private bool isBuyXD_SX = false;
    private bool isBuyXE_JJ = false;

    /// <summary>
    /// Increased once per Update frame.
    /// </summary>
    private int updateTime;

    bool islastEquil;



    private bool isChangeColor;


    public Vector2 scrollPosition = Vector2.zero;
    //触控初始点
    float mouseInX;
    /// <summary>
    /// Computed once from the screen size. It is the reset value for first and second after each
    /// gesture, so a gesture with no tracked positions yields a zero delta.
    /// </summary>
    private Vector2 DefaultCenterPoint = new Vector2(Screen.width / 2, Screen.height / 2);
    public Vector2 lastDeltaPos;
    /// <summary>
    /// Screen-pixel position where the tracked touch began; second holds its latest moved position.
    /// </summary>
    public Vector2 first = new Vector2();
    public Vector2 second = new Vector2();

    //角色管理
    private int roleIndex;
    private int WeaponIndex;
    [HideInInspector]
    public int buycost;
    public bool winNeedCost = false;

    public float runtime = 0.7f;
    public float turntime = 0.2f;


    [HideInInspector]
    public Animator[] animators;


    public UISprite petSprite;
    public GameObject petGuideContent;
    public UILabel petlabel;

    /// <summary>
    /// 1-based IDs of heroes not yet open. UpdateLockRoles keeps it current and RandomRole draws
    /// from it.
    /// </summary>
    private List<int> unlockID = new List<int>();//所有未解锁的角色

    /// <summary>
    /// Loads the saved hero before the first frame. The level is passed zero-based, so a locked
    /// hero at level 0 passes −1, and UpdateChangeData then shows the purchase state.
    /// </summary>
    private void Awake()
    {
        self = this;

        roleIndex = GameRecordUtil.GetInt(RecordID.RoleID) - 1;//当前英雄的下标


        UpdateChangeData(roleIndex, GameRecordUtil.GetRoleLevel(roleIndex+1)-1);
    }
    /// <summary>
    /// Selects the saved hero and plays the entrance only when an Animator exists at roleIndex; the
    /// Length check covers a saved ID past the end of the array.
    /// </summary>
    void Start()
    {
        isStart = true;
        if (animators.Length >roleIndex && animators[roleIndex] != null)
        {
            RoleToAnother1();
            PanelComeOutLogic();
		}
	}
   
    /// <summary>
    /// A FirstPayGift record of 100 marks that gift as finished (OnSuperGift also refuses at 100).
    /// Otherwise its button goes into slot 2, leaving slot 1 free. It runs before CheckRoleGIft
    /// because that method decides placement by counting slot children.
    /// </summary>
    public void OnAdjustBoxPos()
    {
        if (GameRecordUtil.GetInt("FirstPayGift")!=100)		
        {	
			ToSuperGift.transform.parent = GiftTrans2;
            ToSuperGift.transform.localPosition = Vector3.zero;
            if(!ToSuperGift.activeSelf)
                ToSuperGift.SetActive(true);
        }
        else if (ToSuperGift.activeSelf)
        {
            ToSuperGift.SetActive(false);
            ToSuperGift.transform.parent = topRight;

        }
        CheckRoleGIft();
    }

    /// <summary>
    /// Fills the free slots in priority order: all-role gift, hero 4 gift, pet gift, hero 8 gift.
    /// It returns as soon as both slots hold a child. Example: super gift in slot 2, every hero
    /// unlocked, hero 4 below max level gives hero 4's gift in slot 1; both slots are then full, so
    /// it returns with the pet and hero 8 buttons already hidden.
    /// </summary>
    public void CheckRoleGIft()
    {
		if(!RoleCreator.Instance) return;
		// Parks the four buttons under topRight first, so only the super gift button can already
		// occupy a slot when the counting starts.
		ToRoleGift.transform.parent = topRight;
		ToXdGift.transform.parent = topRight;
		ToXeGift.transform.parent = topRight;
		PetGift.transform.parent = topRight;
        // Stays true only if every hero from 1 to the RoleCreator count has level 1 or more.
        bool unlock=true;
        for(int i=1;i<=RoleCreator.Instance.Roles.Count;i++)
        {
            if(GameRecordUtil.GetRoleLevel(i) < 1)
            {
                unlock = false;
                break;
            }
        }
        //所有角色未解锁
        if(!unlock)
        {
             // Hides the lower-priority buttons here; if a slot is still free, later steps can
             // show them again.
             ToRoleGift.SetActive(true);
			if(GiftTrans1.childCount == 0)
			{
                ToRoleGift.transform.parent = GiftTrans1;
                 ToRoleGift.transform.localPosition = Vector3.zero;
			}
			else if(GiftTrans2.childCount==0)
			{
                ToRoleGift.transform.parent = GiftTrans2;
                ToRoleGift.transform.localPosition = Vector3.zero;
			}
             ToXdGift.SetActive(false);
            ToXeGift.SetActive(false);
            PetGift.SetActive(false);
			// Both slots are filled, so no lower-priority gift gets a place.
			if(GiftTrans1.childCount!=0&&GiftTrans2.childCount!=0) return;

        }
        else
        {
            ToRoleGift.SetActive(false);
            ToRoleGift.transform.parent = topRight;
        }

        // Hero 4's gift is offered until hero 4 reaches RoleMaxLevel.
        if (GameRecordUtil.GetRoleLevel(4) >= ConfigManager.Instance.RoleMaxLevel)
		{
			ToXdGift.SetActive(false);
            ToXdGift.transform.parent = topRight;

		}
		else
		{
			 ToXdGift.SetActive(true);
			 if(GiftTrans1.childCount == 0)
			{
                ToXdGift.transform.parent = GiftTrans1;
                ToXdGift.transform.localPosition = Vector3.zero;
			}
			else if(GiftTrans2.childCount==0)
			{
                ToXdGift.transform.parent = GiftTrans2;
               ToXdGift.transform.localPosition = Vector3.zero;
			}
            ToXeGift.SetActive(false);
            PetGift.SetActive(false);
              if (GiftTrans1.childCount != 0 && GiftTrans2.childCount != 0) return;
        }

        //宠物礼包
        if (Pet_Manager.GetPetUnlockNum() >= 8)
        {
            PetGift.SetActive(false);
            PetGift.transform.parent = topRight;
        }
        else
        {
            ToXeGift.SetActive(false);
            PetGift.SetActive(true);
            if (GiftTrans1.childCount == 0)
            {
                PetGift.transform.parent = GiftTrans1;
                PetGift.transform.localPosition = Vector3.zero;
            }
            else if (GiftTrans2.childCount == 0)
            {
                PetGift.transform.parent = GiftTrans2;
                PetGift.transform.localPosition = Vector3.zero;
            }
            if (GiftTrans1.childCount != 0 && GiftTrans2.childCount != 0) return;
        }

        // Only reached while a slot is still free after the earlier steps.
        if (GameRecordUtil.GetRoleLevel(8) >= ConfigManager.Instance.RoleMaxLevel)
        {
            ToXeGift.SetActive(false);
            ToXeGift.transform.parent = topRight;

        }
        else
        {
            ToXeGift.SetActive(true);
            if (GiftTrans1.childCount == 0)
            {
                ToXeGift.transform.parent = GiftTrans1;
                ToXeGift.transform.localPosition = Vector3.zero;
            }
            else if (GiftTrans2.childCount == 0)
            {
                ToXeGift.transform.parent = GiftTrans2;
                ToXeGift.transform.localPosition = Vector3.zero;
            }
            return;
        }
    }

    /// <summary>
    /// Invoked by name from OnLightComin, so the string there must match this method's name.
    /// </summary>
    private void OnLightStay()
    {
        ComeINLight.SetActive(false);
        StayLight.SetActive(false);
    }

    /// <summary>
    /// Starts the comeIn animation of the current hero and turns the lights off half a second later
    /// through OnLightStay.
    /// </summary>
    public void OnLightComin()
    {
        ComeINLight.SetActive(false);
        if (animators[roleIndex] != null)
        {
            animators[roleIndex].SetBool(comeinFirst[roleIndex], true);
        }


        Invoke("OnLightStay", 0.5f);
    }

    public void OnLightClose()
    {
        StayLight.SetActive(false);
        ComeINLight.SetActive(false);
    }

    /// <summary>
    /// Runs each time the panel is shown. Gift buttons are arranged before the chest button update,
    /// and UpdateLockRoles runs before InitShow because RandomRole reads unlockID. The chest button
    /// is visible only while the ChestNum record is above zero.
    /// </summary>
    void OnEnable()
    {
        first = DefaultCenterPoint;
        second = DefaultCenterPoint;
        weaponEff.SetActive(false);

        if (startLabel != null)
            startLabel.text = TmpRecordMgr.Instance.isOverNext ? "继续闯关" : "开始游戏";

        isChangeColor = true;
        int boxNums = GameRecordUtil.GetInt(RecordID.ChestNum);
        OnAdjustBoxPos();
        if(boxNums<=0)
             ToBox.SetActive(false);
        else
            ToBox.SetActive(true);


        UpdateLockRoles();
        if (isStart)
        {
            if(animators!=null)
            {
                if (animators[roleIndex] != null)
                {
                    PanelComeOutLogic();
                }
            }
        }

        musicManager.self.onChoseRole();

		//判断角色礼包
        if(DataUtil.GetBool("isFristGame"))
        {
            checkAllRoleGift();
        }else
        {
            DataUtil.SetBool("isFristGame",true);
        }
        InitShow();
    }

    /// <summary>
    /// After Start has run, a random hero is picked each time the panel is shown, unless the SDK
    /// flag checked here is set; otherwise the labels are refreshed for the saved hero.
    /// UIManager.isShowGiftInRole then decides whether a gift popup opens.
    /// </summary>
    void InitShow()
    {
        ShowBtn();
        if (isStart)
        {
            if(!AldeniaSDK.Instance.IsDianXin())
                RandomRole();
            else
                UpdateAll();
        }
        else
        {
            UpdateAll();
		}
        if(UIManager.isShowGiftInRole)
            ShowGiftManager.ShowGift("选人界面");
    }

	//开局后角色送礼
	public void checkAllRoleGift()
	{
        if (!RoleCreator.Instance)
            return;
        if (AldeniaSDK.Instance.IsDianXin()) return;
		bool unlock=true;
		for(int i=1;i<=RoleCreator.Instance.Roles.Count;i++)
		{
			if(GameRecordUtil.GetRoleLevel(i) < 1)
			{
				unlock = false;
				break;
			}
		}
		if(unlock) return;


	}

    /// <summary>
    /// Scans IDs 1..RoleCount. Closed heroes are added once, since Contains prevents duplicates,
    /// and opened ones are removed, so the list stays correct across repeated enables without being
    /// cleared. Example: with 5 heroes and heroes 2 and 5 closed the list is [2, 5]; after hero 2
    /// is bought it becomes [5].
    /// </summary>
    void UpdateLockRoles()
    {
        for (int i = 1; i <= ConfigManager.Instance.RoleCount; i++)
        {
            if (!GameRecordUtil.IsRoleOpen(i))
            {
                if (!unlockID.Contains(i))
                    unlockID.Add(i);
            }
            else
            {
                unlockID.Remove(i);
            }
        }
    }

    //换下一个角色
    public int OnNextRoleLogic(bool noRand = false)
    {
        return roleIndex;
    }

    /// <summary>
    /// Called from OnDisable. It puts the side panels back at their start positions and the title
    /// at its start rotation, and stops the title tween, so the next entrance starts from the
    /// configured from values.
    /// </summary>
    void ObjInit()
    {
        if (AppearConEff.bottom != null)
        {
            AppearConEff.bottom.transform.localPosition = AppearEff.bottom.from;
        }

        if (AppearConEff.left != null)
        {
            AppearConEff.left.transform.localPosition = AppearEff.left.from;
        }

        if (AppearConEff.right != null)
        {
            AppearConEff.right.transform.localPosition = AppearEff.right.from;
        }

        if (AppearConEff.Title != null)
        {
            AppearConEff.Title.transform.localRotation = Quaternion.Euler(AppearEff.Title.from);
            TweenRotation com = AppearConEff.Title.GetComponent<TweenRotation>();
            if (com != null)
            {
                com.enabled = false;
            }
        }
    }

    /// <summary>
    /// Moves the bottom, left and right parts from their from to their to positions over outTime1,
    /// skipping any part whose from equals its to. Only the right tween carries a finish callback,
    /// so the rest of the chain runs only when the right part exists and actually moves.
    /// </summary>
    void PanelComeOutLogic()
    {

        if (AppearConEff.bottom != null && AppearEff.bottom.from != AppearEff.bottom.to)
        {
            // Begin starts a tween toward the target; ResetToBeginning and the explicit from/to
            // then restart it from the configured from instead of the object's current position.
            TweenPosition bottomTween = TweenPosition.Begin(AppearConEff.bottom, AppearEff.outTime1, AppearEff.bottom.to);
            bottomTween.ResetToBeginning();
            bottomTween.from = AppearEff.bottom.from;
            bottomTween.to = AppearEff.bottom.to;
            bottomTween.PlayForward();
        }

        if (AppearConEff.left != null && AppearEff.left.from != AppearEff.left.to)
        {
            TweenPosition leftTween = TweenPosition.Begin(AppearConEff.left, AppearEff.outTime1, AppearEff.left.to);
            leftTween.ResetToBeginning();
            leftTween.from = AppearEff.left.from;
            leftTween.to = AppearEff.left.to;
            leftTween.PlayForward();
        }

        if (AppearConEff.right != null && AppearEff.right.from != AppearEff.right.to)
        {
            TweenPosition rightTween = TweenPosition.Begin(AppearConEff.right, AppearEff.outTime1, AppearEff.right.to);
            rightTween.ResetToBeginning();
            rightTween.from = AppearEff.right.from;
            rightTween.to = AppearEff.right.to;
            rightTween.PlayForward();
            // The tween calls ComeOutEnd1 by name on this object when it finishes.
            rightTween.eventReceiver = this.gameObject;
            rightTween.callWhenFinished = "ComeOutEnd1";
        }
    }

    /// <summary>
    /// Second stage: rotates the title over outTime2, then calls ComeOutEnd2 by name.
    /// </summary>
    public void ComeOutEnd1()
    {
        if (AppearConEff.Title != null && AppearEff.Title.from != AppearEff.Title.to)
        {
            TweenRotation ao = TweenRotation.Begin(AppearConEff.Title, AppearEff.outTime2, Quaternion.Euler(AppearEff.Title.to));
            ao.ResetToBeginning();
            ao.from = AppearEff.Title.from;
            ao.to = AppearEff.Title.to;
            ao.PlayForward();
            ao.eventReceiver = this.gameObject;
            ao.callWhenFinished = "ComeOutEnd2";
        }     
    }

    /// <summary>
    /// Third stage. It rotates Rotate[1] if the saved hero is open and Rotate[0] if not. Open
    /// heroes continue to ComeOutEnd3_1, which also animates Rotate[2]; locked heroes go straight
    /// to ComeOutEnd3_e.
    /// </summary>
    public void ComeOutEnd2()
    {
        if (AppearConEff.Rotate != null && AppearEff.Rotate.from != AppearEff.Rotate.to)
        {
            TweenRotation ao;
            bool flag = GameRecordUtil.IsRoleOpen(GameRecordUtil.GetInt("RoleID"));
            GameObject go;
            if(flag)
                go = AppearConEff.Rotate[1];
            else
                go = AppearConEff.Rotate[0];
            if (go != null)
            {
                go.SetActive(true);
                ao = TweenRotation.Begin(go, AppearEff.outTime3, Quaternion.Euler(AppearEff.Rotate.to));
                ao.ResetToBeginning();
                ao.from = AppearEff.Rotate.from;
                ao.to = AppearEff.Rotate.to;
                ao.duration = AppearEff.outTime2;
                ao.PlayForward();
                ao.eventReceiver = this.gameObject;

                if(flag)
                    ao.callWhenFinished = "ComeOutEnd3_1";//解锁的角色动画
                else
                    ao.callWhenFinished = "ComeOutEnd3_e";//未解锁的角色动画
            }
        }     
    }

    /// <summary>
    /// Shows and rotates Rotate[2] over outTime3, so Rotate needs at least three entries. The chain
    /// ends at ComeOutEnd3_e.
    /// </summary>
    public void ComeOutEnd3_1()
    {
        if (AppearConEff.Rotate != null && AppearEff.Rotate.from != AppearEff.Rotate.to)
        {
            AppearConEff.Rotate[2].SetActive(true);
            TweenRotation ao = TweenRotation.Begin(AppearConEff.Rotate[2], AppearEff.outTime3, Quaternion.Euler(AppearEff.Rotate.to));
            ao.ResetToBeginning();
            ao.from = AppearEff.Rotate.from;
            ao.to = AppearEff.Rotate.to;
            ao.PlayForward();
            ao.eventReceiver = this.gameObject;
            ao.callWhenFinished = "ComeOutEnd3_e";
        }
    }

    /// <summary>
    /// Named as the finish callback by the last tweens of the chain, so renaming it breaks that
    /// link.
    /// </summary>
    public void ComeOutEnd3_e()
    {
    }

    private void reSetRoleShow()
    {
        if (animators != null)
        {
            for (int i = 0; i < Roles.Length; i++)
            {
                Vector3 pos = Roles[i].transform.localPosition;
                pos.x = 0;
                Roles[i].transform.localPosition = pos;
                Roles[i].transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }

    void OnDisable()
    {
        ObjInit();
	}

	/// <summary>
	/// Escape is ignored while the HongBao dialog is active. It calls PublicMenuPanel.OnBack only
	/// when none of the listed overlay panels is active, and does nothing here otherwise. After
	/// that, every frame runs swipe handling and clears the animator bools.
	/// </summary>
	void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            GameObject lotteryObj = UIManager.instance.GetPanel("Panel_Lottery");
            GameObject boxOPenObj = UIManager.instance.GetPanel("BoxOpenPanel");
            GameObject RoleupObj = UIManager.instance.GetPanel("RoleupPanel");
            GameObject addCurrObj = UIManager.instance.GetPanel("CurrencyBuyPanel_2");
            GameObject allGiftObj = UIManager.instance.GetPanel("Panel_SuperGift");
            GameObject giftBagObj = UIManager.instance.GetPanel(UIID.GiftBagPanel);
            GameObject jijiaObj = UIManager.instance.GetPanel("Panel_JijiaGift");
            GameObject dashengObj = UIManager.instance.GetPanel("Panel_DashengGift");
            GameObject buySuggestObj = UIManager.instance.GetPanel("RoleBuySuggest");
            GameObject currShopObj = UIManager.instance.GetPanel(UIID.CurrShopPanel);
            GameObject sureCurrObj = UIManager.instance.GetPanel("SureBuyCurrPanel");
            if (!((lotteryObj != null && lotteryObj.activeSelf) ||
                (boxOPenObj != null && boxOPenObj.activeSelf) ||
                (RoleupObj != null && RoleupObj.activeSelf) ||
                (addCurrObj != null && addCurrObj.activeSelf) ||
                (allGiftObj != null && allGiftObj.activeSelf) ||
                (giftBagObj != null && giftBagObj.activeSelf) ||
                (buySuggestObj != null && buySuggestObj.activeSelf) ||
                (dashengObj != null && dashengObj.activeSelf) ||
                (jijiaObj != null && jijiaObj.activeSelf) || (currShopObj != null && currShopObj.activeSelf) ||
                (sureCurrObj != null && sureCurrObj.activeSelf)))

            {
                PublicMenuPanel.self.OnBack();
                return;
            }
        }

        OnScrollDragLogic();

        updateTime++;

      

        CheckRunInRunOut();
    }
    void OnGUI()
    {}

    #region 角色切换

    /// <summary>
    /// Tracks only the first touch. Any HongBaoDialog instance, active or not, blocks swiping here,
    /// while Update checks activeSelf.
    /// </summary>
    private void OnScrollDragLogic()
    {
        if (Input.touchCount > 0)
        {
            
            if (HongBaoDialog.Instance != null)
            {
                return;
            }

            // A touch that begins while an overlay is open leaves first at its reset value.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                GameObject lotteryObj = UIManager.instance.GetPanel("Panel_Lottery");
                GameObject boxOPenObj = UIManager.instance.GetPanel("BoxOpenPanel");
                GameObject RoleupObj = UIManager.instance.GetPanel("RoleupPanel");
                GameObject addCurrObj = UIManager.instance.GetPanel("CurrencyBuyPanel_2");
                GameObject allGiftObj = UIManager.instance.GetPanel("Panel_SuperGift");
                GameObject giftBagObj = UIManager.instance.GetPanel(UIID.GiftBagPanel);
                GameObject buySuggestObj = UIManager.instance.GetPanel("RoleBuySuggest");
                GameObject dashengObj = UIManager.instance.GetPanel("Panel_DashengGift");
                GameObject jijiaObj = UIManager.instance.GetPanel("Panel_JijiaGift");
                if ((lotteryObj != null && lotteryObj.activeSelf) ||
                    (boxOPenObj != null && boxOPenObj.activeSelf) ||
                    (RoleupObj != null && RoleupObj.activeSelf) ||
                    (addCurrObj != null && addCurrObj.activeSelf) ||
                    (allGiftObj != null && allGiftObj.activeSelf) ||
                    (giftBagObj != null && giftBagObj.activeSelf) ||
                    (buySuggestObj != null && buySuggestObj.activeSelf) ||
                    (dashengObj != null && dashengObj.activeSelf) ||
                    (jijiaObj != null && jijiaObj.activeSelf)||
                    (jijiaObj != null && jijiaObj.activeSelf))
                {
                    WDebug.WLog("");
                }
                else
                {
                    first = Input.GetTouch(0).position;

                }
            }

            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                second = Input.GetTouch(0).position;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                GameObject lotteryObj = UIManager.instance.GetPanel("Panel_Lottery");
                GameObject boxOPenObj = UIManager.instance.GetPanel("BoxOpenPanel");
                GameObject RoleupObj = UIManager.instance.GetPanel("RoleupPanel");
                GameObject addCurrObj = UIManager.instance.GetPanel("CurrencyBuyPanel_2");
                GameObject allGiftObj = UIManager.instance.GetPanel("Panel_SuperGift");
                GameObject giftBagObj = UIManager.instance.GetPanel(UIID.GiftBagPanel);
                GameObject buySuggestObj = UIManager.instance.GetPanel("RoleBuySuggest");
                if ((lotteryObj != null && lotteryObj.activeSelf) ||
                    (boxOPenObj != null && boxOPenObj.activeSelf) ||
                    (RoleupObj != null && RoleupObj.activeSelf) ||
                    (addCurrObj != null && addCurrObj.activeSelf) ||
                    (allGiftObj != null && allGiftObj.activeSelf) ||
                    (giftBagObj != null && giftBagObj.activeSelf) ||
                    (buySuggestObj != null && buySuggestObj.activeSelf))
                {
                    first = DefaultCenterPoint;
                    second = DefaultCenterPoint;
                    return;
                }

                lastDeltaPos = second - first;
                float endY = second.y / Screen.height;
                float startY = first.y / Screen.height;



                // A swipe counts only when both its start and end heights lie between 30% and 85%
                // of the screen height and it moves more than 20 pixels horizontally. Example: on
                // a 1080-pixel-high screen, start (500, 540) and end (420, 560) give ratios 0.5
                // and about 0.52 and dx = −80. The swipe goes left, so OnRightClick moves from
                // hero 3 to hero 2.
                if (endY <= 0.85f && endY >= 0.3f && startY <= 0.85f && startY >= 0.3f)
                {
                    if (Mathf.Abs(lastDeltaPos.x) > 20)
                    {
                        if (second.x < first.x)
                        {
                            OnRightClick();
                        }
                        else
                        {
                            OnLeftClick();
                        }
                    }
                }


                // Resets both points so the next gesture starts from a zero delta.
                first = DefaultCenterPoint;
                second = DefaultCenterPoint;
            }
        }
    }
    #endregion

    #region 礼包相关
    /// <summary>
    /// Does nothing once FirstPayGift is 100; otherwise it opens the first-pay gift panel and logs
    /// the page view.
    /// </summary>
    public void OnSuperGift()
    {
        if (GameRecordUtil.GetInt("FirstPayGift") == 100) return;
        UIManager.instance.ShowPanel("Panel_SuperGift", 1100, true);
        LogSender.Instance.sendPageLog(2, "角色选择", "首冲礼包", "备注");
    }

    /// <summary>
    /// Each gift handler opens the shared GiftBagPanel and then sets its type through
    /// GiftBagPanel.self, which must be assigned by the time ShowPanel returns.
    /// </summary>
    public void OnXDGift()
    {
        UIManager.instance.ShowPanel(UIID.GiftBagPanel, 500, true);
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearMaster);
        LogSender.Instance.sendPageLog(2, "角色选择", "熊大礼包", "备注");
    }

    public void OnXEGift()
    {
        UIManager.instance.ShowPanel(UIID.GiftBagPanel, 500, true);
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearMechine);
        LogSender.Instance.sendPageLog(2, "角色选择", "熊二礼包", "备注");
    }

    public void OnPetGift()
    {
        UIManager.instance.ShowPanel(UIID.GiftBagPanel, 500, true);
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.PetAll);
        LogSender.Instance.sendPageLog(2, "角色选择", "宠物礼包", "备注");
    }

    public void OnRoleGift()
    {
        UIManager.instance.ShowPanel(UIID.GiftBagPanel, 500, true);
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearAll);
        LogSender.Instance.sendPageLog(2, "角色选择", "角色礼包", "备注");
    }
    #endregion

    /// <summary>
    /// Selects the hero with ID HeroID.Hei and refreshes the labels.
    /// </summary>
    public void setToXiongda()
    {
        setToRole((int)HeroID.Hei);
        UpdateAll();
    }
    /// <summary>
    /// nextid is 1-based. This clears the comeIn bool on the target hero's animator, not the
    /// outgoing one, then saves the ID, syncs roleIndex and asks RoleCreator to place that hero at
    /// its stay position.
    /// </summary>
    void setToRole(int nextid)
    {
        if (animators[nextid - 1] != null)
        {
            animators[nextid - 1].SetBool(comeinFirst[nextid - 1], false);
        }
        GameRecordUtil.SetInt(RecordID.RoleID, nextid);
        roleIndex = nextid - 1;
        RoleCreator.Instance.OnStayPos(nextid);
    }

    /// <summary>
    /// Passes the saved hero's level zero-based, which is the form UpdateChangeData expects.
    /// </summary>
    private  void UpdateAll()
    {
        UpdateChangeData(roleIndex, GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID))-1);
    }

    //角色升级
    public void OnlevelUp()
    {
        musicManager.self.onClickBtn();

        if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID)) >= ConfigManager.Instance.RoleMaxLevel)//已经满级
        {
            UITipsShow.self.showAlertTip("当前角色已满级！");
            return;
        }
        UIManager.instance.ShowPanel("RoleupPanel", 1200, true);
    }

    //直接升满级
    public void OnlevelOver()
    {
        musicManager.self.onClickBtn();
        if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) >= ConfigManager.Instance.RoleMaxLevel)//已经满级
        {
            UITipsShow.self.showAlertTip("当前角色已满级！");
            return;
        }
        PaymentManager.Instance.StartPayment(ChargeID.RoleAdd_Max);
    }


    //直接购买
    public void OnRoleBuy()
    {
        musicManager.self.onClickBtn();
        winNeedCost = false;
        HeroData curHero = ConfigManager.Instance.GetHeroConfig(roleIndex + 1);
        if (curHero.payType == 3)
        {
            if(UIManager.isSpecialUser)
            {
                UICurrencyType currencyType=ItemManager.Instance.RoleId2ItemId(curHero.heroId);
                SpecialUserPanel.Show(currencyType, (ChargeID)curHero.payID, null, (int)currencyType, 1);
            }
            else
                PaymentManager.Instance.StartPayment((ChargeID)curHero.payID);
        }
        else
        {
            if (GameRecordUtil.CostCurrency((UICurrencyType)curHero.payType, curHero.payID))
            {
                GameRecordUtil.AddRoleLevel(roleIndex+1, 2);
                PublicMenuPanel.self.UpdateCurrencyCount();
                OnPaymentResult();
                LogSender.Instance.sendCurrencyCostLog((UICurrencyType)curHero.payType, curHero.payID, ItemManager.Instance.RoleId2ItemId(roleIndex + 1));
            }
            else
            {
                buycost = curHero.payID;
                winNeedCost = true;
                //不够打开购买界面
                if (curHero.payType == 1)
                {
                    // If diamonds are short, a 200-diamond purchase is offered when even 120 more
                    // would not cover the price, and a 120-diamond one otherwise. Example: price
                    // 300 with 100 held gives 220 < 300, so 200 is offered; with 250 held, 370
                    // covers it, so 120 is offered. Any other shortage offers 10000 coins.
                    int havnub = GameRecordUtil.GetCurrency(UICurrencyType.Diamond);
                   
                    if (havnub + 120 < curHero.payID)
                    {
                        GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 200, true, null, unlockType: (int)ItemManager.Instance.RoleId2ItemId(curHero.heroId));
                    }
                    else
                    {
                        GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true, null, unlockType: (int)ItemManager.Instance.RoleId2ItemId(curHero.heroId));
                    }
                    
                }
                else
                {
                    GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true, null, unlockType: (int)ItemManager.Instance.RoleId2ItemId(curHero.heroId));
                }
            } 
        }
    }

    //消费后的逻辑
    public void OnPaymentResult()
    {
        int level = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID));
        WDebug.WLog("level:" + level);
        UpdateChangeData(roleIndex, level-1);
        self.weaponEff.SetActive(false);
        self.weaponEff.SetActive(true);
        CheckRoleGIft();
        if(RoleBuySuggest.Instance!=null&&RoleBuySuggest.Instance.gameObject.activeSelf)
        {
            UIManager.instance.HidePanel("RoleBuySuggest", false);
        }
     }



    #region UI消耗逻辑
    /// <summary>
    /// level is zero-based, and the config for level+1 is fetched. There are three outcomes: the
    /// max-level display, the upgrade display for an open hero below max, or the purchase display.
    /// The open state is read from the saved hero, not from roleID, which only selects the name. If
    /// no config exists and level is 0 or more, nothing below ShowBtn changes.
    /// </summary>
    public void UpdateChangeData(int roleID, int level)
    {
        ShowBtn();
        HeroLevelConfig levelConfig = ConfigManager.Instance.GetHeroLevelConfig(level + 1);
        if(RoleName!=null&&RoleName.Length>roleID)
            RoleNameLabel.text = RoleName[roleID];
        if (levelConfig != null )
        {
            if (level + 1 >= ConfigManager.Instance.RoleMaxLevel)
            {
                Morelevel.transform.parent.gameObject.SetActive(false);
                // Stops the pulsing scale tween on the upgrade button's parent and resets its
                // scale so the button rests at normal size.
                paybtns.LevelAdd.transform.parent.GetComponent<TweenScale>().enabled = false;
                paybtns.LevelAdd.transform.parent.localScale = Vector3.one;
                levelshow.text = "Lv" + levelConfig.level;
                level = ConfigManager.Instance.RoleMaxLevel - 1;
                paybtns.BuyRole.gameObject.SetActive(false);
                curLevel.text = "x" + levelConfig.level;
                curLife.text = "x" + levelConfig.life;
                curBullet.text = "x" + levelConfig.bulletSize;
                if (!paybtns.LevelAdd.gameObject.activeSelf)
                    paybtns.LevelAdd.gameObject.SetActive(true);
                paybtns.LevelAdd.transform.FindChild("Label").GetComponent<UILabel>().text = "满级";

            }
            else  if(GameRecordUtil.IsRoleOpen(GameRecordUtil.GetInt("RoleID")))
            {
                levelshow.text = "Lv" + levelConfig.level;
                if (!Morelevel.transform.parent.gameObject.activeSelf)
                {
                    Morelevel.transform.parent.gameObject.SetActive(true);
                    paybtns.LevelAdd.transform.parent.GetComponent<TweenScale>().enabled = true;
                }
                paybtns.LevelAdd.transform.FindChild("Label").GetComponent<UILabel>().text ="升级";
                // Remaining levels equal RoleMaxLevel minus the current level; for example, max 10
                // at level 3 shows "7".
                Morelevel.text = "" + (ConfigManager.Instance.RoleMaxLevel - levelConfig.level);
                curLevel.text = "x" + levelConfig.level;
                curLife.text = "x" + levelConfig.life;
                curBullet.text = "x" + levelConfig.bulletSize;
                if (!paybtns.LevelAdd.gameObject.activeSelf)
                    paybtns.LevelAdd.gameObject.SetActive(true);
                paybtns.LevelAdd.enabled = true;
                paybtns.LevelFull.enabled = true;
                if (paybtns.BuyRole.gameObject.activeSelf)
                {
                    paybtns.BuyRole.gameObject.SetActive(false);
				}
			}
			else
			{
				CurrentRoleUnLockLogic();
			}
		}
		else if (level<0)
		{
			CurrentRoleUnLockLogic();
		}

	}

	//当前角色没有解锁
	void CurrentRoleUnLockLogic()
	{
		levelshow.text ="未解锁";
		Morelevel.transform.parent.gameObject.SetActive(false);

		curLevel.text = "x" + 1;
		curLife.text ="x" + 1;
		HeroLevelConfig levelConfig = ConfigManager.Instance.GetHeroLevelConfig(1);
		curBullet.text = "x" + levelConfig.bulletSize;

		HeroData heroConfig = ConfigManager.Instance.GetHeroConfig(roleIndex + 1);

        if (heroConfig.payType == (int)CurrencyType.RMB)
        {
        }
        else if (heroConfig.payType == (int)CurrencyType.DIAMOND)
        {
            paybtns.buyCost.text = "  " + heroConfig.payID;
        }
        else if (heroConfig.payType == (int)CurrencyType.COIN)
        {
            paybtns.buyCost.text = "  " + heroConfig.payID;
        }
        paybtns.buyCost.gameObject.SetActive(!(heroConfig.payType == (int)CurrencyType.RMB));
        UIManager.instance.ShowPayBtn(CostLabel, "购买");
        UIManager.instance.ShowPayText(costDesLabel, heroConfig.payType != (int)CurrencyType.RMB ? string.Empty : string.Format("资费{0}元", ConfigManager.Instance.GetPayConfig((ChargeID)heroConfig.payID).GetYuan()));
        if (paybtns.LevelAdd.gameObject.activeSelf)
			paybtns.LevelAdd.gameObject.SetActive(false);
        if (paybtns.LevelFull.gameObject.activeSelf)
			paybtns.LevelFull.gameObject.SetActive(false);


        if (!paybtns.BuyRole.gameObject.activeSelf)
        {
            paybtns.BuyRole.gameObject.SetActive(true);
        }

        CostIcon.gameObject.SetActive(true);
        if (heroConfig.payType == (int)CurrencyType.DIAMOND)
        {
            CostIcon.spriteName = "zuanshi";
        }
        else if (heroConfig.payType == (int)CurrencyType.COIN)
        {
            CostIcon.spriteName = "jinbi";
        }
        else if (heroConfig.payType == (int)CurrencyType.RMB)
        {
            CostIcon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs every frame. Once layer 0 of an animator is in the comeIn or stand state, the matching
    /// bool is cleared, so the bool starts its animation once rather than repeating it. comeinFirst
    /// and toStand are indexed with the same i, so they must be at least as long as animators.
    /// </summary>
    public void CheckRunInRunOut()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            AnimatorStateInfo currInfo = animators[i].GetCurrentAnimatorStateInfo(0);
            if (currInfo.IsName("comeIn"))
            {
                animators[i].SetBool(comeinFirst[i], false);
            }
            if (currInfo.IsName("stand"))
            {
                animators[i].SetBool(toStand[i], false);
            }
        }
    }



    #endregion

    #region 每日挑战前选人

    public void RoleToAnother1()
    {
        RoleTo();
    }

    /// <summary>
    /// Re-applies the saved hero ID through setToRole and refreshes; Start uses it through
    /// RoleToAnother1.
    /// </summary>
    public void RoleTo()
    {
        setToRole(GameRecordUtil.GetInt(RecordID.RoleID));
        UpdateAll();
    }


    public void alltoOneBtn()
    {
    }

    public void updateHeroCloth(int id)
    {
    }
    #endregion




    #region 宠物白点

    /// <summary>
    /// Raises the pet sprite and label depths to 11 and 12 so they draw over lower-depth widgets,
    /// then shows the guide content.
    /// </summary>
    public void petGuide()
    {
        petSprite.depth = 11;
        petlabel.depth = 12;
        petGuideContent.SetActive(true);
    }

    /// <summary>
    /// Opens the chest panel and plays the click sound.
    /// </summary>
    public void OnBoxOpen()
    {
        WDebug.WLog("开宝箱！！！");
        UIManager.instance.ShowPanel("BoxOpenPanel", 800, true);
        musicManager.self.onClickBtn();
    }
    #endregion




    #region 滑动切换角色

    /// <summary>
    /// Heroes 4 and 8 come first: if both are closed, each is picked on half of the 0–99 draws; if
    /// only one is closed, that one is picked. Otherwise a random closed hero from unlockID is
    /// picked; Random.Range with int arguments excludes the upper bound, so every index is valid.
    /// With nothing closed, the current hero stays.
    /// </summary>
    private void RandomRole()
    {
        WDebug.WLog("随机角色");
        bool kpx = GameRecordUtil.IsRoleOpen(4);
        bool jfs = GameRecordUtil.IsRoleOpen(8);
        int roleId = 0;
        if(!kpx && !jfs)
        {
            if(UnityEngine.Random.Range(0, 100) < 50)
            {
                roleId = 4;
            }
            else
            {
                roleId = 8;
            }
        }
        else if(!kpx)
        {
            roleId = 4;
        }
        else if(!jfs)
        {
            roleId = 8;
        }
        else if(unlockID.Count > 0)
        {
            roleId = unlockID[UnityEngine.Random.Range(0, unlockID.Count)];
        }
        else
        {
            return;
        }
        WDebug.WLog(roleId);
        ChangeCurRoleById(roleId);
    }


    /// <summary>
    /// Unlike setToRole, this clears the comeIn bool on the outgoing hero before switching. It then
    /// saves the ID, syncs roleIndex, repositions, redraws and plays the select sound.
    /// </summary>
    public void ChangeCurRoleById(int roleId)
    {
        if (animators[roleIndex] != null)
        {
            animators[roleIndex].SetBool(comeinFirst[roleIndex], false);
        }
        GameRecordUtil.SetInt(RecordID.RoleID, roleId);
        roleIndex = roleId - 1;
        RoleCreator.Instance.OnStayPos(roleId);
        UpdateAll();
        musicManager.self.onChoseRole();
    }



    /// <summary>
    /// Moves to the next ID and wraps past the RoleCreator count back to 1; for example, with 5
    /// heroes, 5 becomes 1. updateRolePos gets false here, while OnRightClick passes true.
    /// </summary>
    public void OnLeftClick()
    {
        if (animators[roleIndex] != null)
        {
            animators[roleIndex].SetBool(comeinFirst[roleIndex], false);
        }

        int roleId = GameRecordUtil.GetInt(RecordID.RoleID);
        roleId++;
        if (roleId > RoleCreator.Instance.Roles.Count)
        {
            roleId = 1;
        }
        GameRecordUtil.SetInt(RecordID.RoleID, roleId);
        roleIndex = roleId - 1;
        RoleCreator.Instance.updateRolePos(false);
        UpdateAll();
        musicManager.self.onChoseRole();

    }

    /// <summary>
    /// Moves to the previous ID and wraps below 1 to the RoleCreator count. The select sound is
    /// skipped while the logo or loading panel is active.
    /// </summary>
    public void OnRightClick()
    {
        if (animators[roleIndex] != null)
        {
            animators[roleIndex].SetBool(comeinFirst[roleIndex], false);
        }
        int roleId = GameRecordUtil.GetInt(RecordID.RoleID);


        roleId--;
        if (roleId < 1)
        {
            roleId = RoleCreator.Instance.Roles.Count;
        }



        GameRecordUtil.SetInt(RecordID.RoleID, roleId);
        roleIndex = roleId - 1;
        RoleCreator.Instance.updateRolePos(true);
        UpdateAll();
        if(UIManager.instance.IsPanelActive("LogoMAIN") || UIManager.instance.IsPanelActive("Panel_LOADING"))
        {
            return;
        }
        musicManager.self.onChoseRole();
    }

    #endregion

    /// <summary>
    /// At most one of the two buttons is visible. The all-role button shows until the RoleGift
    /// record is 1 or every hero is owned. Only after that can the all-pet button show, until the
    /// PetGift record is 1 or every pet is owned.
    /// </summary>
    private void ShowBtn()
    {
        if(GameRecordUtil.GetInt("RoleGift")==1  || GameRecordUtil.IsGetAllRole())
		{
			BtnAllRole.SetActive(false);
            if (GameRecordUtil.GetInt("PetGift") == 1 || Pet_Manager.IsGetAllPet())
            {
                BtnAllPet.SetActive(false);
            }
            else
            {
                BtnAllPet.SetActive(true);
            }
        }
		else
		{
			BtnAllRole.SetActive(true);
            BtnAllPet.SetActive(false);
        }
		
    }
    /// <summary>
    /// Looks up the selected hero's config again on each access, using the 1-based ID.
    /// </summary>
    public HeroData curHeroData
    {
        get
        {
            return ConfigManager.Instance.GetHeroConfig(roleIndex + 1);
        }
    }
}
