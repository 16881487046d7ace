/*
 * Drives the super gift purchase dialog. Start sets the static self reference and the price text.
 * OnEnable pauses the game if a player exists, and OnDisable resumes it. PaySuccess hides the
 * dialog and refreshes whichever currency display is active. OnClose restores the super gift
 * button on the death panel unless the first-pay record is 100.
 */
using UnityEngine;

public class SuperGiftPanel : MonoBehaviour {
	
	public UILabel priceLabel;

	public UILabel btnString ;

	public static SuperGiftPanel self;

	public UILabel payHintText;

	// Use this for initialization
	void Start () {
		self = this;

		PayCost cost = ConfigManager.Instance.GetPayConfig(ChargeID.SuperGift);

		// With no pay config the price reads "0.1元". Otherwise it uses two decimals, so 0.1 yuan
		// shows as "0.10元".
		priceLabel.text = (cost == null ? "0.1":cost.GetYuanFloat().ToString("f2"))+"元";

	
	}
	
	public void OnClose()
	{
		musicManager.self.onClickBtn();

		this.gameObject.SetActive(false);
		GameObject DieOver3Panel = UIManager.instance.GetPanel("DieOver3Panel");
		if (DieOver3Panel != null && DieOver3Panel.activeSelf){
			DieOverPanel2 DieOver2 = DieOver3Panel.GetComponent<DieOverPanel2>();
			// The death panel's gift button is shown again unless FirstPayGift equals 100.
			if (GameRecordUtil.GetInt("FirstPayGift") != 100){
				DieOver2.SuperGift.SetActive(true);
			}else{
				DieOver2.SuperGift.SetActive(false);
			}
		}
	}
	
	void Update(){
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
				return;
			
			OnClose();
		}
	}
	
	public void OnBuy()
	{
		// No callback is passed, so the dialog updates only when PaySuccess is called.
		ZPStudio.TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.SuperGift);
	}
	
	public void PaySuccess()
	{
		this.gameObject.SetActive(false);
	
		// Only the first active panel in this chain is refreshed. The tools panel is then
		// refreshed separately below, whichever branch ran.
		if (RoleRelatePanel.self && RoleRelatePanel.self.gameObject.activeSelf){
			RoleRelatePanel.self.OnAdjustBoxPos();
			PublicMenuPanel.self.UpdateCurrencyCount();
		}else if (ToolsRelatePanel.self && ToolsRelatePanel.self.gameObject.activeSelf){
			ToolsRelatePanel.self.OnAdjustBoxPos();
			ToolsRelatePanel.self.UpdateCurrencyCount();
		}
		else if (PlayPanel.self != null && PlayPanel.self.gameObject.activeSelf){
			
			PlayPanel.self.coinLabel.text = "X "+GameRecordUtil.GetCurrency(UICurrencyType.Coin);
			
			PlayPanel.self.UpdateUI();
		}else if (GameCompletePanel.self != null && GameCompletePanel.self.gameObject.activeSelf)
		{
			GameCompletePanel.self.HideSuperGift();
		}
		GameObject toolsRelated = UIManager.instance.GetPanel("Tools_Panel");
		if (toolsRelated != null && toolsRelated.activeSelf){
			toolsRelated.GetComponent<ToolsRelatePanel>().UpdateCurrencyCount();
		}
	}
	
	void OnEnable(){
		if (PlayerControl.self != null){
			// Time is paused only while a player exists, that is during play; OnDisable always
			// sets the scale back to 1.
			Time.timeScale = 0;
		}
		
		UIManager.instance.ShowPayBtn(btnString,"立即购买",true);
		UIManager.instance.ShowPayText(payHintText,"本次需支付资费0.1元，是否确认支付",28);
	}
	
	void OnDisable(){
		Time.timeScale = 1;
		GameObject DieOver = UIManager.instance.GetPanel("DieOverPanel");
		if (DieOver != null && DieOver.activeSelf){
			Time.timeScale = 1;
		}
	}
}
