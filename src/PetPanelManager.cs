/*
 * Runs the pet screen. Awake builds the selectable pet grid, and OnEnable selects the current pet
 * (pet 1 when none is recorded) by clicking its grid entry. UpdateUI shows either the owned view,
 * with a current-tier card and a max-tier card, or the not-owned view with its price, then
 * refreshes the currency labels and list highlight. Buying, levelling and max-levelling spend
 * directly when the balance allows; otherwise they open a currency purchase whose callback only
 * sets the static callBackType, which Update picks up on the next frame to finish the action.
 * curPetID is 1-based and indexes petValue, the position lists and the grid list at curPetID - 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Groups the widgets for one pet card, filled in through the inspector.
/// </summary>
[Serializable]
public class PetUI
{
    public GameObject petGo;
    public UILabel petName;
    public UISprite petLevel;
    public UILabel petSkill;
    public GameObject BtnGo;
    public Transform petModelParent;
    public UISprite petBg;
    public UILabel petLevelText;

}

/// <summary>
/// 宠物列表UI管理
/// </summary>
public class PetPanelManager : MonoBehaviour
{
    public static PetPanelManager instance;
    /// <summary>
    /// Set from currency purchase callbacks and consumed by CallBackUpdateUI on the next Update,
    /// which then resets it to None.
    /// </summary>
    public static CallBackType callBackType = CallBackType.None;

    public GameObject PetListGo;              //宠物列表
    private PetChooseGridCreator PetCreat;    //宠物列表生成器

    [Header("当前宠物等级")]
    public PetUI PrePet;
    [Header("最终宠物等级")]
    public PetUI LastPet;

    public GameObject HavePetParent;
    public GameObject NotHavePetParent;
    [Header("未拥有的宠物")]
    public Transform notPetModelParent;
    public UILabel notPetName;
    public UILabel notPetSkill;
    public GameObject[] MoneyHint;
    public GameObject[] CurryHint;
    public UISprite[] CurryIcon;
    public UILabel[] CurryCount;

    [Header("货币显示")]
    public UILabel showCoinUI;
    public UILabel showDiaUI;

    [Header("宠物等级B~S")]
    public Texture[] PetLevelPic;             //宠物等级
    [Header("全宠物按钮")]
    public GameObject btnAllPet;              //全宠物按钮

    [Header("计费按钮显示文字")]
    public UILabel[] payBtnHintList;          //计费按钮提示


    /// <summary>
    /// Holds the price per pet, indexed by curPetID - 1. Values below 100 are cast to ChargeID and
    /// bought through payment; larger values are a coin price. Pet 1 therefore costs 2000 coins,
    /// while pet 2's 35 goes to payment.
    /// </summary>
    int[] petValue = new int[]{
        2000,
        35,
        36,
        38,
        37,
        6000,
        39,
        40,
    };

    /// <summary>
    /// 1-based; OnEnable maps a recorded 0 to 1.
    /// </summary>
    public static int curPetID;               //当前宠物的ID
    [Header("右边宠物位置")]
    public List<PetPosition> haveRightPetPos;
    [Header("左边宠物位置")]
    public List<PetPosition> haveLeftPetPos;
    [Header("中间宠物位置")]
    public List<PetPosition> norHavePetPos;
    /// <summary>
    /// When set, Back only hides this panel and clears the flag instead of reopening the role and
    /// menu panels.
    /// </summary>
    public static bool IsFromGame;            //是否等级界面跳到当前界面

    void Awake()
    {
        instance = this;
        PetCreat = PetListGo.GetComponent<PetChooseGridCreator>();
        CreatPetList();
    }
    void OnEnable()
    {
        // A GetCurPet result of 0 is treated as pet 1, so the index curPetID - 1 is never negative
        // here.
        curPetID = Pet_Manager.GetCurPet() == 0 ? 1 : Pet_Manager.GetCurPet();
        // Selection goes through the grid entry's OnClick, the same path a player click takes.
        PetCreat.GetList()[curPetID - 1].OnClick();

        if (UIManager.isShowGiftInPet)
        {
            ShowGiftManager.ShowGift("宠物界面");
        }
    }
    void Update()
    {
        GetKeyEsc();
        CallBackUpdateUI();
    }
    /// <summary>
    /// 创建宠物列表
    /// </summary>
    private void CreatPetList()
    {
        // Grids are created only when the list is empty, so entries already present are kept.
        if (PetCreat.GetList().Count == 0)
        {
            PetCreat.CreateGrids();
        }
    }
    /// <summary>
    /// 更新UI界面数据
    /// </summary>
    public void UpdateUI()
    {
        // preData uses the pet's current relay level, and lastData uses the relay level that
        // PetMaxLevel maps to.
        PetXmlData preData = ConfigManager.Instance.GetPetConfig(curPetID, Pet_Manager.GetPetRelayLevel(curPetID));
        PetXmlData lastData = ConfigManager.Instance.GetPetConfig(curPetID, Pet_Manager.GetPetRelayLevelByLvele(Pet_Manager.PetMaxLevel));
        // A level above 0 means the pet is owned; level 0 shows the purchase view.
        if (Pet_Manager.GetPetLevel(curPetID) > 0)
        {
            HavePetParent.SetActive(true);
            NotHavePetParent.SetActive(false);
            ShowCurPet(preData);
            ShowMaxPet(lastData);
        }
        else
        {
            HavePetParent.SetActive(false);
            NotHavePetParent.SetActive(true);
            ShowNotPet(preData);
            ShowPayBtnHint();
        }
        UpdateCurry();
        UpdateChooseList();
    }

    /// <summary>
    /// 显示当前等级
    /// </summary>
    private void ShowCurPet(PetXmlData curData)
    {
        // At relay level 3 or above the current-tier card is hidden, leaving only the max-tier
        // card.
        if (Pet_Manager.GetPetRelayLevel(curPetID) < 3)
        {
            PrePet.petGo.SetActive(true);
            PrePet.petName.text = curData.name;
            PrePet.petSkill.text = curData.skill;
            PrePet.petModelParent.localPosition = new Vector3(-18, 0, -500);
            GameObject go = Pet_Manager.CreatPet(curData.model);
            SetModel(go, PrePet.petModelParent, false, PetLocalPos.左边);
            PrePet.petLevelText.text = "等级:" + Pet_Manager.GetPetLevel(curPetID);
            // Relay level 1 picks PetLevelPic[0] and level 2 picks [1]; the sprite name is taken
            // from the texture's name.
            PrePet.petLevel.spriteName = PetLevelPic[Pet_Manager.GetPetRelayLevel(curPetID) - 1].name;
            
        }
        else {
            PrePet.petGo.SetActive(false);
        }
        
    }
    /// <summary>
    /// 显示最高级
    /// </summary>
    private void ShowMaxPet(PetXmlData MaxData)
    {
        LastPet.petName.text = MaxData.name;
        LastPet.petSkill.text = MaxData.skill;
        // The max card always builds tier 3 of the pet and uses PetLevelPic[2].
        GameObject go = Pet_Manager.CreatPet(curPetID, 3);
        LastPet.petModelParent.localPosition = new Vector3(-76, 0, -500);
        SetModel(go, LastPet.petModelParent, true, PetLocalPos.右边);
        // GetChild(0) expects SetModel to have placed the model as the parent's first child.
        LastPet.petModelParent.GetChild(0).GetComponent<Animation>().Play("stand");
        LastPet.petLevel.spriteName = PetLevelPic[2].name;
        // At max level the upgrade buttons hide, the background's first child shows, and the card
        // shifts from x -296 to -554.
        if (Pet_Manager.GetPetLevel(curPetID) >= Pet_Manager.PetMaxLevel)
        {
            LastPet.BtnGo.SetActive(false);
            LastPet.petBg.transform.GetChild(0).gameObject.SetActive(true);
            LastPet.petGo.transform.localPosition = new Vector3(-554, LastPet.petGo.transform.localPosition.y, LastPet.petGo.transform.localPosition.z);
        }
        else {
            LastPet.BtnGo.SetActive(true);
            LastPet.petBg.transform.GetChild(0).gameObject.SetActive(false);
            LastPet.petGo.transform.localPosition = new Vector3(-296, LastPet.petGo.transform.localPosition.y, LastPet.petGo.transform.localPosition.z);
        }
     }
    /// <summary>
    /// 显示没有的模型
    /// </summary>
    private void ShowNotPet(PetXmlData curData)
    {
        notPetName.text = curData.name;
        notPetSkill.text = curData.skill;
        // Uses the same below-100 rule as BtnBuyPet: a price of 35 shows the ChargeID's yuan text,
        // while 2000 shows 2000 in the coin labels.
        if (petValue[curPetID - 1] < 100)
        {
            PayCost costData = ConfigManager.Instance.GetPayConfig((ChargeID)petValue[curPetID - 1]);
            // MoneyHint, CurryHint and CurryCount are walked with MoneyHint's length, so the other
            // arrays must be at least as long.
            for (int i = 0; i < MoneyHint.Length; i++)
            {
                MoneyHint[i].SetActive(true);
                CurryHint[i].SetActive(false);
                UIManager.instance.ShowPayText(MoneyHint[i].GetComponent<UILabel>(), costData.GetYuan() + "元购买", 25);
            }
           
        }
        else
        {
            for (int i = 0; i < MoneyHint.Length; i++)
            {
                MoneyHint[i].SetActive(false);
                CurryHint[i].SetActive(true);
                CurryCount[i].text = "" + petValue[curPetID - 1];
            }
            
        }
        notPetModelParent.localPosition = new Vector3(0, -78, -500);
        GameObject go = Pet_Manager.CreatPet(curPetID, 3);
        SetModel(go, notPetModelParent, true, PetLocalPos.中间);
        notPetModelParent.GetChild(0).GetComponent<Animation>().Play("stand");
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateCurry()
    {
        showCoinUI.text = GameRecordUtil.GetCurrency(UICurrencyType.Coin) + "";
        showDiaUI.text = GameRecordUtil.GetCurrency(UICurrencyType.Diamond) + "";
    }

    /// <summary>
    /// 设置模型的父节点
    /// </summary>
    private void SetModel(GameObject child, Transform parent, bool isFather = false, PetLocalPos local = PetLocalPos.右边)
    {
        // Vector3.one is only a default; one of the three branches below always replaces it.
        Vector3 position = Vector3.one;
        // Scale and rotation are reset before UIManager.SetModel applies the per-pet values.
        parent.localScale = Vector3.one;
        parent.localEulerAngles = Vector3.zero;
        if (local == PetLocalPos.右边)
        {
            position = haveRightPetPos[curPetID - 1].petPosition;
        }
        else if (local == PetLocalPos.中间)
        {
            position = norHavePetPos[curPetID - 1].petPosition;
        }
        else {
            position = haveLeftPetPos[curPetID - 1].petPosition;
        }
        // Pets 1, 2 and 7 use scale 600 with the default isFather; pets 3 to 6 use 60000 and pass
        // isFather; pet 8 uses 60000 without it. Any other id matches no case, so no SetModel call
        // is made.
        switch (curPetID)
        {
            case 1:
                UIManager.instance.SetModel(child, parent, position, new Vector3(600, 600, 600), new Vector3(0, 187, 0));
                break;
            case 2:
                UIManager.instance.SetModel(child, parent, position, new Vector3(600, 600, 600), new Vector3(0, 187, 0));
                break;
            case 3:
                UIManager.instance.SetModel(child, parent, position, new Vector3(60000, 60000, 60000), new Vector3(0, 187, 0), isFather);
                break;
            case 4:
                UIManager.instance.SetModel(child, parent, position, new Vector3(60000, 60000, 60000), new Vector3(0, 187, 0), isFather);
                break;
            case 5:
                UIManager.instance.SetModel(child, parent, position, new Vector3(60000, 60000, 60000), new Vector3(0, 187, 0), isFather);
                break;
            case 6:
                UIManager.instance.SetModel(child, parent, position, new Vector3(60000, 60000, 60000), new Vector3(0, 187, 0), isFather);
                break;
            case 7:
                UIManager.instance.SetModel(child, parent, position, new Vector3(600, 600, 600), new Vector3(0, 187, 0));
                break;
            case 8:
                UIManager.instance.SetModel(child, parent, position, new Vector3(60000, 60000, 60000), new Vector3(0, 187, 0));
                break;
        }
    }
	/// <summary>
    /// 更新宠物列表
    /// </summary>
    private void UpdateChooseList()
    {
        // The all-pets button hides once the PetGift record equals 1 or every pet is owned.
        if (GameRecordUtil.GetInt("PetGift") == 1 || Pet_Manager.IsGetAllPet())
        {
            btnAllPet.SetActive(false);
        }
        else
        {
            btnAllPet.SetActive(true);
        }
        for (int i = 0; i < PetCreat.GetList().Count; i++)
        {
            // Only the selected pet's foreground is active.
            PetCreat.GetList()[i].foreGround.SetActive(i == curPetID - 1);
        }
    }
    /// <summary>
    /// 显示开锁按钮提示
    /// </summary>
    private void ShowPayBtnHint()
    {
        for (int i = 0; i < payBtnHintList.Length; i++)
        {
            UIManager.instance.ShowPayBtn(payBtnHintList[i], "购买", false);
        }
    }
    /// <summary>
    /// 点击购买宠物
    /// </summary>
    public void BtnBuyPet()
    {
        WDebug.WLog("购买宠物");
        LogSender.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "购买"), "备注");
        // A value below 100 means a paid ChargeID. Special users go through SpecialUserPanel,
        // whose success action runs the same refresh as the payment callback.
        if (petValue[curPetID - 1] < 100)
        {
            if (UIManager.isSpecialUser)
            {
                SpecialUserPanel.Show(ItemManager.Instance.PetId2ItemId(curPetID), (ChargeID)petValue[curPetID - 1], () => { BuyPetSucessed(0, true, null); }, (int)ItemManager.Instance.PetId2ItemId(curPetID), 1);
            }
            else {
                PaymentManager.Instance.StartPayment((ChargeID)petValue[curPetID - 1],BuyPetSucessed);
            }
        }
        else
        {
            // With enough coins, the price is deducted by adding its negative with source type 29
            // + curPetID - 1 (pet 3 gives 31), then level 1 is granted and the view refreshed.
            if (GameRecordUtil.GetCurrency(UICurrencyType.Coin) >= petValue[curPetID - 1])
            {
                GameRecordUtil.AddCurrency(UICurrencyType.Coin, -petValue[curPetID - 1], (UICurrencyType)(29 + curPetID - 1));
                Pet_Manager.SetPetLevel(curPetID,1);
                BuyPetSucessed(ChargeID.None,true,null);
            }
            else {
                // With too few coins, a 10000-coin purchase opens. Its callback only sets
                // callBackType, and buySuccessCallBack does the deduction and grant on the next
                // frame.
                GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true, () => { 
                    callBackType = CallBackType.购买; }, false, 29 + curPetID - 1);
            }
        }
    }

    /// <summary>
    /// 点击升级宠物
    /// </summary>
    public void BtnLevelUpPet()
    {
        WDebug.WLog("升级宠物");
        musicManager.self.onClickBtn();
        // Each level-up costs 2000 coins and adds one level, up to PetMaxLevel.
        if (Pet_Manager.GetPetLevel(curPetID) < Pet_Manager.PetMaxLevel)
        {
            if (GameRecordUtil.GetCurrency(UICurrencyType.Coin) >= 2000)
            {
                // Uses source type 59 + curPetID, the same value levelSuccessCallBack computes.
                GameRecordUtil.CostCurrency(UICurrencyType.Coin, 2000, (UICurrencyType)(59 + curPetID));
                Pet_Manager.SetPetLevel(curPetID, Pet_Manager.GetPetLevel(curPetID) + 1);
                LogSender.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "升级"), "备注");
                UpdateUI();
                UITipsShow.self.showAlertTip("升级宠物成功");
            }
            else
            {
                GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true,
                    ()=>{callBackType = CallBackType.升级; }, false, 59 + curPetID);
            }
        }
        else {
            UITipsShow.self.showAlertTip("宠物已满级");
        }
        
    }
    /// <summary>
    /// 点击一键满级宠物
    /// </summary>
    public void BtnOneKeyLevel()
    {
        WDebug.WLog("一键满级宠物");
        // CostCurrency's bool result decides the branch: paying 100 diamonds sets the pet straight
        // to PetMaxLevel, with source type 45 + curPetID.
        if (GameRecordUtil.CostCurrency(UICurrencyType.Diamond, 100, (UICurrencyType)(45 + curPetID))) {
            Pet_Manager.SetPetLevel(curPetID, Pet_Manager.PetMaxLevel);
            LogSender.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "一键满级"), "备注");
            UpdateUI();
        }
        else{
            // A shortfall opens a 120-diamond purchase, and oneKeySuccess finishes the spend
            // later.
            GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true,
                ()=>{callBackType = CallBackType.一键满级;}, false, 45 + curPetID);
        }
    }
    /// <summary>
    /// 返回主界面
    /// </summary>
    public void BtnBack()
    {
        musicManager.self.onClickBtn();
        if (IsFromGame)
        {
            UIManager.instance.HidePanel(UIID.PetPanel_W);
            IsFromGame = false;
        }
        else {
            UIManager.instance.ShowPanel(UIID.Role_Panel, 0);
            UIManager.instance.ShowPanel(UIID.PublicMenuPanel, 0);
            UIManager.instance.HidePanel(UIID.PetPanel_W);
        }
    }

    /// <summary>
    /// 去购买金币界面
    /// </summary>
    public void BtnBuyCoin()
    {
        musicManager.self.onClickBtn();
        // Passes no callback, so nothing in this panel follows up on this purchase.
        GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000, true, null, true, 0);
    }
    /// <summary>
    /// 去购买钻石界面
    /// </summary>
    public void BtnBuyDia()
    {
        musicManager.self.onClickBtn();
        GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true, null, true, 0);
    }
    /// <summary>
    /// 点击购买全宠物
    /// </summary>
    public void BtnAllPet()
    {
        LogSender.Instance.sendPageLog(2, "宠物界面", "宠物礼包界面", "备注");
        // The panel is shown before its gift type is set through GiftBagPanel.self.
        UIManager.instance.ShowPanel(UIID.GiftBagPanel, 1000);
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.PetAll);
    }
    /// <summary>
    /// 宠物出战
    /// </summary>
    public void SetPetFight()
    {
        // Unowned pets cannot be sent to fight; the call does nothing for them.
        if (Pet_Manager.GetPetLevel(curPetID) > 0)
        {
            PetCreat.SetChoosePet(curPetID);
            UITipsShow.self.showAlertTip("宠物已出战");
        }
    }
    /// <summary>
    /// 点击向右
    /// </summary>
    public void OnClickRight()
    {
        // Springs the pet list to a fixed offset at strength 5; OnClickLeft uses the other fixed
        // offset.
        SpringPanel.Begin(PetCreat.gameObject, new Vector3(-550f, -18f, 0), 5.0f);
    }
    /// <summary>
    /// 点击向左
    /// </summary>
    public void OnClickLeft()
    {
        SpringPanel.Begin(PetCreat.gameObject, new Vector3(-230f, -18f, 0), 5.0f);
    }
    /// <summary>
    /// 购买宠物成功回调
    /// </summary>
    private void BuyPetSucessed(ChargeID id, bool isSuccess, object data)
    {
        // Ignores its arguments and just refreshes, so it serves both payment callbacks and direct
        // calls.
        UpdateUI();
    }

    /// <summary>
    /// 获得宠物名称
    /// </summary>
    private string GetPetName(int index, string type)
    {
        // Builds the analytics label from the pet's name plus the action; ids outside 1 to 8 give
        // an empty string.
        switch (index)
        {
            case 1: return "小狐狸"+type;
            case 2: return "小恶魔"+type;
            case 3: return "宠物猫"+type;
            case 4: return "小狮子"+type;
            case 5: return "宠物猪"+type;
            case 6: return "宠物狗"+type;
            case 7: return "小熊猫"+type;
            case 8: return "宠物兔"+type;
            default: return string.Empty;
        }
    }

    #region 回调数据
    /// <summary>
    /// 回调成功
    /// </summary>
    private void CallBackUpdateUI()
    {
        if (callBackType != CallBackType.None)
        {
            // Dispatches once, then resets to None below, so one purchase triggers one completion.
            switch (callBackType)
            {
                case CallBackType.购买:
                    buySuccessCallBack();
                    break;
                case CallBackType.升级:
                    levelSuccessCallBack();
                    break;
                case CallBackType.一键满级:
                    oneKeySuccess();
                    break;
                case CallBackType.宠物礼包:
                    // This case only needs a refresh; nothing is spent here.
                    UpdateUI();
                    break;
            }
            callBackType = CallBackType.None;
        }
    }
    /// <summary>
    /// 从商店购买成功回调
    /// </summary>
    void buySuccessCallBack()
    {
        WDebug.WLog("购买成功回调");
        // Replays the coin price deduction after the coin purchase, with the same source type as
        // the direct path, then grants level 1.
        GameRecordUtil.AddCurrency(UICurrencyType.Coin, -petValue[curPetID - 1], (UICurrencyType)(29 + curPetID - 1));
        Pet_Manager.SetPetLevel(curPetID, 1);
        BuyPetSucessed(ChargeID.None, true, null);
    }
    /// <summary>
    /// 从商店升级成功回调
    /// </summary>
    void levelSuccessCallBack()
    {
        WDebug.WLog("升级购买回调");
        // The level is raised before the 2000 coins are charged. 29 + (curPetID - 1) + 31 equals
        // 59 + curPetID, so pet 2 gives 61, matching BtnLevelUpPet.
        Pet_Manager.SetPetLevel(curPetID, Pet_Manager.GetPetLevel(curPetID) + 1);
        LogSender.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "升级"), "备注");
        GameRecordUtil.CostCurrency(UICurrencyType.Coin, 2000, (UICurrencyType)(29 + (curPetID-1) + 31));
        UITipsShow.self.showAlertTip("升级宠物成功");
        UpdateUI();
    }

    /// <summary>
    /// 从商店一键满级回调
    /// </summary>
    void oneKeySuccess()
    {
        WDebug.WLog("一键满级回调");
        // 29 + (curPetID - 1) + 17 equals 45 + curPetID, matching BtnOneKeyLevel; pet 2 gives 47.
        GameRecordUtil.CostCurrency(UICurrencyType.Diamond, 100, (UICurrencyType)(29 + (curPetID - 1) + 17));
        Pet_Manager.SetPetLevel(curPetID, Pet_Manager.PetMaxLevel);
        LogSender.Instance.sendPageLog(2, "宠物界面", GetPetName(curPetID, "一键满级"), "备注");
        UpdateUI();
    }
    #endregion

    private void GetKeyEsc()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While a window panel is open, Escape is ignored here.
            if (UIManager.instance.IsWindowPanel())
            {
                return;
            }
            GameObject obj = UIManager.instance.GetPanel(UIID.GiftBagPanel);
            // Escape first closes an open gift bag; only when none is open does it act as Back.
            if (obj != null && obj.activeSelf)
            {
                UIManager.instance.HidePanel(UIID.GiftBagPanel);
            }
            else {
                BtnBack();
            }
        }
    }
}
