/*
 * Shows recommended purchases driven by SuggestGridCreator. Enabling refreshes the grid and
 * focuses its current item. SetFocus writes the price and swaps the preview model or icon for the
 * chosen charge. Buying starts a payment whose callback only sets a flag, so Update refreshes the
 * grid on the next frame instead of inside the callback. Cancelling hides the panel and then runs
 * the callback given to SetHideCall, if any.
 */
using UnityEngine;

public class SuggestsPanel : MonoBehaviour
{

	public delegate void HideCallback();

	public static SuggestsPanel Instance = null;
 
	void Awake ()
	{
        Instance = this;
	}

	public UILabel descLabel;
	public UILabel countLabel;
	public GameObject showContainer;

	public GameObject diamondObj;
	public GameObject coinObj;
	public GameObject iconObj;

	public UISprite iconSprite;

	public GameObject objStar;
	public GameObject objAll;
	public GameObject objPet;
	public GameObject objXe;
	public GameObject objXd;
	public GameObject objStage;

	HideCallback mCallback = null ;

	public GameObject btnRight;
	public GameObject btnLeft;

	void OnEnable ()
	{
        // A live "bgm_01" object is deactivated whenever this panel opens.
        GameObject obj = GameObject.Find("bgm_01");//新增：如果主菜单的音乐还在播放，则关闭
        if (obj!=null)
        {
            obj.SetActive(false);
        }

        if (null != SuggestGridCreator.Instance) {
			SuggestGridCreator.Instance.UpdateGrid ();
			if (null != SuggestGridCreator.Instance.curFocusGrid) {
				SetFocus (SuggestGridCreator.Instance.curFocusGrid);
			}
		}
	}

	public void SetHideCall(HideCallback call){
		mCallback = call;
	}

	public void OnClickBuy ()
	{
		SuggestGrid grid = SuggestGridCreator.Instance.curFocusGrid ;

		// Buy does nothing when no grid is focused or the grid has no config.
		SuggestsConfig config = null == grid ? null : grid.config ;
		if (null == config) {
			return;
		}

		ZPStudio.TSingleton<PaymentManager>.Instance.StartPayment((ChargeID)config.payID,PayCallBack);
	}

	public void OnClickCanel ()
	{
        gameObject.SetActive(false);
        if (null != mCallback)
        {
			mCallback();
		}
	}

	public void OnLeft(){
		SuggestGridCreator.Instance.OnLeft ();
	}

	public void OnRight(){
		SuggestGridCreator.Instance.OnRight ();
	}

	public void SetFocus(SuggestGrid grid){

		SuggestGridCreator.Instance.SetFocus (grid);


		SuggestsConfig config = grid.config;

		ChargeID chargeId = (ChargeID)config.payID ;

		PayCost payCost = ConfigManager.Instance.GetPayConfig (chargeId);
		// The price label is built from the pay config of the focused item's charge, in yuan.
		countLabel.text = payCost.GetYuan ()+ "元购买" ;

		// The old preview is removed before the new one is made, so only one "AVTAR" child exists
		// at a time.
		RemoveAVTAR ();
		CreateAVTAR (config);

	}
	private bool IsBuySuccessCallBack =false;
	void PayCallBack (ChargeID chargeId, bool isSuccess, object data)
	{

		if (!isSuccess) {
			return;
		}
		// Successful coin and diamond purchases return without setting the flag, so the grid is
		// refreshed only for other charges.
		if (chargeId == ChargeID.Coins_20000) {
			return;
		}
		else if (chargeId == ChargeID.Diamond_300)
		{
			return;
		}

		//调用逻辑报刷新UI---会出现空引用错误
		IsBuySuccessCallBack = true;
	}

	/// <summary>
	/// Maps pet charges to pet config ids and returns -1 for any other charge. CreateAVTAR uses -1
	/// to mean no pet model.
	/// </summary>
	private int GetPetID(ChargeID chargeId){

		switch (chargeId) {
		case ChargeID.Pet_EMO :
			return 2 ;
		case ChargeID.Pet_Mao :
			return 3 ;
		case ChargeID.Pet_Zhu :
			return 5 ;
		case ChargeID.Pet_ShiZi :
			return 4 ;
		case ChargeID.Pet_XiongMao :
			return 7 ;
		case ChargeID.Pet_TuZi :
			return 8 ;
		default :
			return -1 ;
		}
	}

	/// <summary>
	/// Maps role and role-gift charges to hero ids and returns -1 for others. Both the role and
	/// gift charge of a hero give the same id.
	/// </summary>
	private int GetRoleID(ChargeID chargeId){

		switch (chargeId){
			case ChargeID.Role_GTQ_TZB :
				return 5 ;
		case ChargeID.Role_XD_SX :
		case ChargeID.Gift_XD_SX :
				return (int)HeroID.Sangchi ;
			case ChargeID.Role_XD_FBI :
				return 6 ;
		case ChargeID.Role_XE_JJ :
		case ChargeID.Gift_XE_JJ :
				return (int)HeroID.Qi;
			default :
				return -1 ;
		}
	}

	private void RemoveAVTAR(){
		coinObj.SetActive (false);
		diamondObj.SetActive (false);
		iconObj.SetActive (false);

		foreach (Transform child in showContainer.transform) {
			if (child.name == "AVTAR") {
				// DestroyImmediate removes the old preview in this same call, before CreateAVTAR
				// adds its replacement with the same name.
				GameObject.DestroyImmediate(child.gameObject);
			}
		}                                                      
	}

	private void CreateAVTAR(SuggestsConfig config){
		ChargeID chargeId = (ChargeID)config.payID ;

		// Coins, diamonds, all-role unlock and the pet gift end here with an icon or overlay only.
		// The two hero gifts set their overlays and go on to load a model.
		if (chargeId == ChargeID.Coins_20000) {
			coinObj.SetActive(true);
			return ;
		}else if (chargeId == ChargeID.Diamond_300) {
			diamondObj.SetActive(true);
			return ;
		}else if (chargeId == ChargeID.AllRoleUnlock){
			objStage.SetActive(false);
			objAll.SetActive(true);
			objPet.SetActive(false);
			objStar.SetActive(false);
			objXd.SetActive(false);
			objXe.SetActive(false);
			return ;
		}else if (chargeId == ChargeID.Gift_Pet){
			objStage.SetActive(false);
			objAll.SetActive(false);
			objPet.SetActive(true);
			objStar.SetActive(false);
			objXd.SetActive(false);
			objXe.SetActive(false);

			return ;
		}else if (chargeId == ChargeID.Gift_XE_JJ){
			objStage.SetActive(true);
			objAll.SetActive(false);
			objPet.SetActive(false);
			objStar.SetActive(true);
			objXd.SetActive(false);
			objXe.SetActive(true);
		}else if (chargeId == ChargeID.Gift_XD_SX){
			objStage.SetActive(true);
			objAll.SetActive(false);
			objPet.SetActive(false);
			objStar.SetActive(true);
			objXd.SetActive(true);
			objXe.SetActive(false);
		}

		int roleId = GetRoleID (chargeId);
		HeroData heroData = ConfigManager.Instance.GetHeroConfig (roleId);

		if (null != heroData) {
			// The prefab is first instantiated to a temporary object. NGUITools.AddChild makes the
			// copy under showContainer, and then the temporary object is destroyed. The model is
			// turned 180 degrees to face the camera side.
			GameObject temp = GameObject.Instantiate(Resources.Load("prefab/chr/"+heroData.uiPrefab,typeof(GameObject))) as GameObject;

			GameObject avatar =  NGUITools.AddChild(showContainer, temp);

			avatar.transform.localScale = new Vector3(12000f,12000f,12000f);
			avatar.transform.localEulerAngles = new Vector3(0f,180f,0f);
			avatar.name = "AVTAR";
			GameObject.Destroy(temp);
			return ;
		}

		// The pet model is tried only when no hero config was found for the charge.
		int petId = GetPetID(chargeId);
		PetXmlData petData = ConfigManager.Instance.GetPetConfig(petId,1);

		if (null != petData) {
			GameObject temp = GameObject.Instantiate(Resources.Load("prefab/pet/"+petData.model,typeof(GameObject))) as GameObject;

			GameObject avatar = NGUITools.AddChild(showContainer,temp);

			// Pets 1, 2 and 7 are scaled to 600 and all others to 60000, so each model fits the
			// container.
			avatar.transform.localScale = (petData.petId == 1 || petData.petId == 7|| petData.petId == 2)?new Vector3(600f , 600f , 600f):new Vector3(60000f , 60000f , 60000f);
			avatar.transform.localEulerAngles = new Vector3(0f,180f,0f);
			avatar.name = "AVTAR";
			GameObject.Destroy(temp);

			// The level-one light child, if the pet prefab has one, is enabled and its "all"
			// animation is played.
			Transform lightTF = avatar.transform.FindChild (string.Format("level{0}",1));
			if (null!=lightTF)
			{
				lightTF.gameObject.SetActive(true);
				lightTF.gameObject.GetComponent<Animation>().Play("all");
			}
			return ;
		}
	}

	void Update ()
	{
		UpdateUIByPaySucc ();
	}

	private void UpdateUIByPaySucc(){
		if (!IsBuySuccessCallBack) {
			return;
		}
		// The flag is cleared before the refresh, so one successful payment refreshes the grid
		// once.
		IsBuySuccessCallBack = false;
		SuggestGridCreator.Instance.UpdateGrid ();

	}




}
