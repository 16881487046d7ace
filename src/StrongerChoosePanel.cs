/*
 * Runs the upgrade-choice panel, which slides in with a position tween and offers role, pet and
 * weapon upgrades. UpdateAllDatas reads the saved role level and pet unlock count. It sets the
 * button labels, star sprites, diamond price and needShow. OnRoleUpdate and OnPetUpdate then
 * decide from needShow and the label text. OnClose and the Go methods route back through
 * UIManager, using PreWindow and whether the completion panel is active.
 */
using UnityEngine;

using ZPStudio;

public class StrongerChoosePanel : MonoBehaviour {

	//rolestronger  petstronger  weaponstronger
	public GameObject RoleFloat;
	public GameObject PetFloat;
	public GameObject WeaponFloat;
	
	public UILabel RoleBuyLevel;
	public UILabel PetBuyLevel;
	public UILabel WeaponBuyLevel;
	public RoleProperty RoleLevel;
	public RoleProperty PetLevel;
	public RoleProperty WeaponLevel;
	[HideInInspector]
	public GameObject PreWindow;
	
	public float comeTime = 1f;
	public float ShowTime = 0.2f;
	GameObject all;

	public GameObject zuanshiSprit;
	public UILabel zuanshiLabel;

	/// <summary>
	/// Diamond price per pet unlock count, indexed by the count of pets already unlocked. Valid
	/// indexes are 0 to 7; the code never indexes it once all 8 are unlocked.
	/// </summary>
	private int[] petValue = new int[8] { 10, 100, 50, 40, 150, 80, 30, 160 };

	AnimationCurve curves;
	Vector3 prePos;
	Vector3 toPos;


	private GameObject showRecommand;
	private bool needShow;

	private int payHeroID;

	// Use this for initialization
	void Awake () {
		// The tween's curve and endpoints are saved once, so each OnEnable can replay the same
		// slide in from prePos.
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

		UpdateAllDatas();
	}
	
	public void UpdateAllDatas()
	{
		needShow = false;
		
		// needShow is true if any role, with ids 1 to RoleCount, is below RoleMaxLevel. It stays
		// false only when every role is maxed.
		for (int i = 0; i < ConfigManager.Instance.RoleCount; ++i){ 
			if (GameRecordUtil.GetRoleLevel(i+1)< ConfigManager.Instance.RoleMaxLevel){
				needShow = true;
				break;
			}
		}
		
		if (needShow){
			
			if (!RoleFloat.activeSelf){
				RoleFloat.SetActive(true);
			}
			
			int roleId = GameRecordUtil.GetInt(RecordID.RoleID);
			
			int curLevel = GameRecordUtil.GetRoleLevel(roleId);
			// Even when another role can still level, a maxed current role shows "已满" and hides
			// the float marker.
			if (curLevel < ConfigManager.Instance.RoleMaxLevel){
				RoleBuyLevel.text = "升级";
				ComFunction.self.ChangeImgName(RoleLevel.levels,curLevel,"xing02","xing01",true);
			}else{
				RoleBuyLevel.text = "已满";
				RoleFloat.SetActive(false);
				ComFunction.self.ChangeImgName(RoleLevel.levels,ConfigManager.Instance.RoleMaxLevel,"xing02","xing01",true);
			}
		}else{
			RoleBuyLevel.text = "已满";
			RoleFloat.SetActive(false);
			ComFunction.self.ChangeImgName(RoleLevel.levels,ConfigManager.Instance.RoleMaxLevel,"xing02","xing01",true);
		}
		
		
		// The branches below go by unlock count. With 0 pets, it shows 0 stars and a price of 10.
		// With counts 1 to 7, the price is petValue[count], e.g. 6 gives 30, and the stars are
		// capped at 4. With all 8 pets, it shows "已满" and 5 stars, and hides the diamond icon.
		int petUnlockNum = Pet_Manager.GetPetUnlockNum();
		
		
		
		//还没有购买宠物
		if (petUnlockNum == 0) {
			PetBuyLevel.text = "购买";
			ComFunction.self.ChangeImgName(PetLevel.levels,petUnlockNum,"xing02","xing01",true);
			
			zuanshiLabel.text = petValue[petUnlockNum].ToString();
		}
		else if(GameRecordUtil.GetPassWorld(0) && petUnlockNum == 1)
		{
			PetBuyLevel.text = "购买";
			ComFunction.self.ChangeImgName(PetLevel.levels,1,"xing02","xing01",true);
			
			zuanshiLabel.text = petValue[petUnlockNum].ToString();
		}
		
		//已经有宠物了，正在购买
		else if(petUnlockNum >= 1 && petUnlockNum < 8){
			zuanshiLabel.text = petValue[petUnlockNum].ToString();
			petUnlockNum = petUnlockNum > 4 ? 4 : petUnlockNum;
			PetBuyLevel.text = "购买";
			ComFunction.self.ChangeImgName(PetLevel.levels,petUnlockNum,"xing02","xing01",true);
		}
		
		//宠物满级了
		else if (petUnlockNum == 8)
		{
			petUnlockNum = 5;
			PetBuyLevel.text = "已满";
			// When maxed, the label is shifted because the diamond sprite beside it is hidden.
			PetBuyLevel.gameObject.transform.localPosition = new Vector3(-7 ,0 , 0);
			zuanshiSprit.SetActive(false);
			ComFunction.self.ChangeImgName(PetLevel.levels,petUnlockNum,"xing02","xing01",true);
		}
	}
	
	void Update()
	{
		// Escape closes this panel only when no red-packet dialog and none of the four child
		// panels it can open are active. This way Escape closes the topmost panel first.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
				return;
			
			GameObject roleStronger = UIManager.instance.GetPanel("RoleStrongerPanel");
			GameObject petBuy = UIManager.instance.GetPanel("PetBuyPanel");
			GameObject currencyBuy = UIManager.instance.GetPanel("CurrencyBuyPanel_2");
			GameObject payGame = UIManager.instance.GetPanel("Panel_SuperGift");
			
			if ((roleStronger != null && roleStronger.activeSelf) || (petBuy != null && petBuy.activeSelf) || (currencyBuy != null && currencyBuy.activeSelf) || (payGame != null && payGame.activeSelf)){
				return;
			}
			
			
			OnClose();
		}
	}
	
	public void OnClose()
	{
		musicManager.self.onClickBtn();				
		
		// If the completion panel is active, this panel just hides. Otherwise it acts only when
		// PreWindow is set; with neither, the panel stays open.
		if (UIManager.instance.GetPanel("game_COMPLETE") != null && UIManager.instance.GetPanel("game_COMPLETE").activeSelf){
			this.gameObject.SetActive(false);
		}else{
			if (PreWindow != null)
			{
				// Coming from DieOverPanel2, the panel returns to the main mission UI and skips
				// hiding itself here.
				if (PreWindow.GetComponent<DieOverPanel2>()){
					UIManager.instance.Back2MainUI("Panel_MISSION_New",false);
					return;
				}else{
					if (PreWindow.GetComponent<StrongerTipsPanel>()){
						int curRoleLevel = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID));
						HeroLevelConfig hlc = ConfigManager.Instance.GetHeroLevelConfig(curRoleLevel);
						// If the next mission's life value is greater than the life the current
						// role level gives, the stronger-tips panel is shown again before this one
						// hides.
						if (ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission+1).life > hlc.life){
							UIManager.instance.ShowPanel("StrongerTipsPanel2",500);
						}
						
					}
				}
				this.gameObject.SetActive(false);
			}
		}
		
	}
	
	public void OnPayHeroCallBack(bool IsWin)
	{
		if (IsWin){
			GameRecordUtil.AddRoleLevel(GameRecordUtil.GetInt("RoleID"),1);
		}
	}
	
	public void OnRoleUpdate() {
		musicManager.self.onClickBtn();
		// needShow comes from the last UpdateAllDatas call, so the two alert messages tell "this
		// role is maxed" apart from "every role is maxed".
		if (needShow){
			
			int roleId = GameRecordUtil.GetInt(RecordID.RoleID);
			
			int curLevel = GameRecordUtil.GetRoleLevel(roleId);
			if (curLevel < ConfigManager.Instance.RoleMaxLevel){
				UIManager.instance.ShowPanel("RoleStrongerPanel",500);
			}else{
				UITipsShow.self.showAlertTip("当前角色已满级！");
			}
		}else{
			UITipsShow.self.showAlertTip("所有角色都满级！");
		}
	}
	
	public void OnPetUpdate(){
		
		// "已满" is set by UpdateAllDatas only when all 8 pets are unlocked. That makes the label
		// text the sign for whether purchase is still possible.
		if (PetBuyLevel.text != "已满")
			UIManager.instance.ShowPanel("PetBuyPanel",600);
		else{
			UITipsShow.self.showAlertTip("宠物已全部解锁！");
		}
	}
	
	//武器已满级
	public void OnWeaponUpdate() {
		Log.Info("武器已满级！");
	}
	
	public void GoWeapon()
	{
	}
	
	public void GoRole()
	{
		// Both Go methods go back to the main UI by Back2MainUI when they are reached from the
		// completion panel or from DieOverPanel2. Otherwise they hide this panel and the mission
		// panel, and show the target panel in place.
		if (UIManager.instance.GetPanel("game_COMPLETE") != null && UIManager.instance.GetPanel("game_COMPLETE").activeSelf){
			UIManager.instance.Back2MainUI(UIID.Role_Panel,false);
		}else{
			if (PreWindow != null && PreWindow.GetComponent<DieOverPanel2>()){
				UIManager.instance.Back2MainUI(UIID.Role_Panel,false);
			}else{
				//角色换到主界面
				UIManager.instance.HidePanel("StrongerChoosePanel2",false);
				UIManager.instance.HidePanel("Panel_MISSION_New",false);
				UIManager.instance.ShowPanel(UIID.Role_Panel,0,true);
				UIManager.instance.ShowPanel(UIID.PublicMenuPanel,0,true);
			}
		}
		
	}
	public void GoPet()
	{
		if (UIManager.instance.GetPanel("game_COMPLETE") != null && UIManager.instance.GetPanel("game_COMPLETE").activeSelf){
			UIManager.instance.Back2MainUI(UIID.PetPanel_W,false);
		}else{
			if (PreWindow != null && PreWindow.GetComponent<DieOverPanel2>()){
				UIManager.instance.Back2MainUI(UIID.PetPanel_W,false);
			}else{
				//直接宠物换到主界面
				UIManager.instance.HidePanel("StrongerChoosePanel2",false);
				UIManager.instance.HidePanel("Panel_MISSION_New",false);
				UIManager.instance.ShowPanel(UIID.PetPanel_W,0,true);
			}
		}
	}
}
