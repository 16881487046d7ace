/*
 * Shows a "get stronger" prompt before a mission, playing a slide-in tween and showing the
 * animation for the current role's hero group. OnEnable sets UpdateLabel from the role's level and
 * the SDK channel check. OnUpdate and UpdateOrStrong then branch on that label text to open the
 * level-up, gift, pet or diamond panel. Each of those is given this object as its preWindow.
 * OnForceGo skips upgrading and starts curMissionItem, which must be set before the button is
 * used.
 */
using UnityEngine;

using ZPStudio;
using System;

public class StrongerTipsPanel : MonoBehaviour {

	GameObject all;
	public float comeTime = 1f;
	AnimationCurve curves;
	Vector3 prePos;
	Vector3 toPos;
	public GameObject[] RolesAnim;

	public UILabel UpdateLabel;

	[HideInInspector] public MissionItem curMissionItem;
	
	// Use this for initialization
	void Awake () {
		all = transform.FindChild("all").gameObject;
		TweenPosition tp = all.GetComponent<TweenPosition>();
		curves = tp.animationCurve;
		prePos = tp.from;
		toPos = tp.to;
		
	}

	void Start () {
	
	}
	
	void OnEnable()
	{
		all.transform.localPosition = prePos;
		TweenPosition tp = TweenPosition.Begin(all,comeTime,toPos);
		tp.ResetToBeginning();
		tp.animationCurve = curves;
		tp.PlayForward();


		int roleLocalID = GameRecordUtil.GetInt(RecordID.RoleID);
		// The hero kinds are grouped into three animation slots: 0, 1 and 2. An id in none of the
		// groups is used as is, and if it is at least RolesAnim.Length, every animation is hidden.
		HeroKind hk = (HeroKind)roleLocalID;
		if (hk == HeroKind.XiongDa || hk == HeroKind.XD_FBI || hk == HeroKind.XD_SX){
			roleLocalID = 0;
		}else if (hk == HeroKind.GTQ_TZB || hk == HeroKind.GuangTou){
			roleLocalID = 1;
		}else if (hk == HeroKind.XiongEr || hk == HeroKind.XE_JC || hk == HeroKind.XE_JJ){
			roleLocalID = 2;
		}

		for (int i = 0; i < RolesAnim.Length; ++i){
			if (i == roleLocalID){
				if (!RolesAnim[i].activeSelf){
					RolesAnim[i].SetActive(true);
				}
			}else{
				if (RolesAnim[i].activeSelf){
					RolesAnim[i].SetActive(false);
				}
			}
		}


		// The label text chosen here also picks the action in OnUpdate. "已满级" contains neither
		// "变强" nor "升级", so on that channel OnUpdate does nothing once the role is maxed.
		if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID)) < ConfigManager.Instance.RoleMaxLevel){
			UpdateLabel.text = "我要升级";
		}else{
			if (TSingleton<AldeniaSDK>.Instance.IsDianXin()){
				UpdateLabel.text = "已满级";
			}else{
				UpdateLabel.text = "我要变强";
			}
		}

	}

	void Update() {
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
				return;
			
			OnClosePanel();
		}
	}
	
	//闯关
	public void OnForceGo() {
		
		// curMissionItem must be set by the code that opens this panel. It is used both for the
		// log and to start the game without upgrading.
		TSingleton<LogSender>.Instance.sendPageLog(2,"关卡选择","关卡"+curMissionItem.missionIndex+"强行闯关","强行闯关");

		UIManager.instance.HidePanel("StrongerTipsPanel2",false);
		curMissionItem.startGame(true);
	}
	
	//变强
	public void OnUpdate() {

		// When reached from OnUpdate, UpdateOrStrong always sees "变强", so its own "升级" branch runs
		// only when it is called directly.
		if (UpdateLabel.text.Contains("变强"))
			UpdateOrStrong();
		else if (UpdateLabel.text.Contains("升级")){
			UIManager.instance.HidePanel("StrongerTipsPanel2",false);
			GameObject dieUp = UIManager.instance.ShowPanel("RoleupPanel",500,true);

			dieUp.GetComponent<DieUpdatePanel>().preWindow = this.gameObject;

		}
	}
	
	public void UpdateOrStrong()
	{
		if (UpdateLabel.text.Contains("升级")){
			UIManager.instance.ShowPanel("RoleupPanel",600,true);
			UIManager.instance.HidePanel("StrongerTipsPanel2",false);
		}else{
			if (!TSingleton<AldeniaSDK>.Instance.IsDianXin()){
				UIManager.instance.HidePanel("StrongerTipsPanel2",false);
				int roleLocalID = GameRecordUtil.GetInt(RecordID.RoleID);
				
				int curLevel = GameRecordUtil.GetRoleLevel(roleLocalID);
				// The order of checks is: level up the current role first if it is below max.
				// Next, if gifts may be shown and role 3 or 2 is locked, it opens the gift bag or
				// pet purchase. After that it buys pets while fewer than 8 are unlocked, and only
				// then buys 120 diamonds.
				if (curLevel < ConfigManager.Instance.RoleMaxLevel){
					GameObject roleUp = UIManager.instance.ShowPanel("RoleupPanel",500,true);

					roleUp.GetComponent<DieUpdatePanel>().preWindow = this.gameObject;
					return ;
				}
				
				int unlockedPetCount = Pet_Manager.GetPetUnlockNum();
				
				if (TSingleton<AldeniaSDK>.Instance.IsCanShowGift()){
					if (!GameRecordUtil.IsRoleOpen(3) || !GameRecordUtil.IsRoleOpen(2)){
						// With all 8 pets unlocked, the gift bag is always chosen. Otherwise there
						// is a 50% chance of it, since Range(0,100) gives 0 to 99 and fewer than
						// 50 of those are below 50.
						if (unlockedPetCount >= 8 || UnityEngine.Random.Range(0,100)<50){
							UIManager.instance.ShowPanel(UIID.GiftBagPanel,0,true);
							
							GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearAll);
							
							GiftBagPanel.self.preWindow = this.gameObject;
						}else{
							GameObject petBuy = UIManager.instance.ShowPanel("PetBuyPanel",600,true);
							petBuy.GetComponent<petupdatepanel>().preWindow = this.gameObject;
						}
						return;
					}
				}
				
				if (unlockedPetCount < 8){
					GameObject petBuy = UIManager.instance.ShowPanel("PetBuyPanel",600,true);
					petBuy.GetComponent<petupdatepanel>().preWindow = this.gameObject;
				}else{
					GameRecordUtil.BuyCurrency(UICurrencyType.Diamond,120,true,null,true);

					// The currency panel is looked up after BuyCurrency, so preWindow is linked
					// only if that call created or showed it.
					GameObject curBuy = UIManager.instance.GetPanel("CurrencyBuyPanel_2");
					if (curBuy != null){
						curBuy.GetComponent<CurrencyBuyPanel_2>().preWindow = this.gameObject;
						
					}



					
				}
			}
		}
	}
	
	public void OnClose()
	{
		UIManager.instance.HidePanel("StrongerTipsPanel2",false);
		
	}
	
	public void OnClosePanel() {
		UIManager.instance.HidePanel("StrongerTipsPanel2",false);

	}
	
}
