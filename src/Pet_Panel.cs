/*
 * Drives the pet screen. It shows one selected pet at a time (petShowIndex, 1–8) with its 3D
 * model, name, skill, level and experience bar, and switches the action buttons between buy, feed,
 * summon and search states read from Pet_Manager. The grid component on the scroll view owns the
 * per-pet cells; this panel forwards search, speed-up and level-up actions to the cell for the
 * shown pet and refreshes itself through UpdatePetGrid. Pets whose petValue is below 100 are
 * bought through PaymentManager and the others with coins, and both paths end in BuyPetSucessed. A
 * timer in Update hides the speech bubble after 4 seconds and may show a hunger line at 6.
 */
using System;
using UnityEngine;
using System.Security;
using ZPStudio;


/// <summary>
/// Model prefabs per growth stage for one pet; Pet_Panel picks level1, level2 or level3 from
/// petFbx[petId - 1].
/// </summary>
[System.Serializable]
public class PetStruct
{
    public GameObject level0, level1, level2, level3;
}

public class Pet_Panel : MonoBehaviour
{

    /// <summary>
    /// Assigned in Awake; other panels reach this instance through it.
    /// </summary>
    public static Pet_Panel self;
    public PetStruct[] petFbx;

  

    #region UI 引用变量

    public UILabel appleLabel = null;//苹果数

    public UILabel coinLabel = null;//金币数
    public UILabel diamondsLabel = null;//钻石数
    public GameObject scrollview = null;
    public GameObject left = null;
    public GameObject right = null;
    public bool isApplePay = false;

    public UILabel petName = null;//宠物名字
    public UILabel petSearchLevel = null;//宠物寻宝等级
    public UILabel petExpNum = null;//宠物经验个数
    public UISprite petExpProcess = null;//进度条
    public UILabel petSkillDescript = null;//宠物技能描述

    /// <summary>
    /// 1-based pet id, with 0 meaning none chosen yet. It is the key for Pet_Manager calls and,
    /// minus 1, the index into petFbx, petValue and the grid list.
    /// </summary>
    public int petShowIndex = 0;//显示的宠物下标
    private int curShowIndex = 0;//储存当前的宠物下表，用于防止同一宠物刷新

    public GameObject petConcent = null;//装载宠物模型的容器


    private GameObject pet;//当前显示的宠物模型


    public GameObject buttonXunBao = null;
    public GameObject buttonJiaSu = null;
    public GameObject buttonHuoDe = null;
    public GameObject buttonWeiYang = null;
    public GameObject buttonGouMai = null;
    public GameObject buttonZhaoHuan = null;
    public GameObject butttonZhanHuanDisable = null;
    public GameObject diamondSprite;

    public UILabel rmbLabel;
    public UILabel costDesLabel;
    public UILabel diamondNum;
    PetChooseGridCreator pc = null;

    public GameObject timeContent;
    public UILabel timeLabel;



    public GameObject dialogContent = null;
    public UILabel dialogLabel = null;

    public UILabel levelLabel;
    public GameObject petGiftObj;

   
    /// <summary>
    /// Seconds since the last pet change; -1 stops the timer until OnChangePet sets it back to 0.
    /// </summary>
    private float showPetTime = 0;

    #endregion
    /// <summary>
    /// Indexed by pet id - 1. Entries below 100 are passed as a ChargeID for payment, and the
    /// others (ids 1 and 6) are coin prices. Example: pet 3 gives 36, which goes to PaymentManager.
    /// </summary>
    private int[] petValue = new int[] {2000,35,36,38,37,6000,39,40};


    #region UI控件绑定，event触发

    /// <summary>
    /// pc is resolved here because OnEnable, which runs right after Awake and before Start, reads
    /// it.
    /// </summary>
    void Awake()
    {
        self = this;
        petShowIndex = 0;
        pc = scrollview.GetComponent<PetChooseGridCreator>();
    }

    void Start()
    {
    }

    /// <summary>
    /// On first show, selects pet 1 at its stored level. petShowIndex is set before OnChangePet
    /// because that method reads the level through it. Grid cells are built only while the list is
    /// still empty.
    /// </summary>
    void OnEnable()
    {
        if (petShowIndex == 0)
        {
            Debug.Log("" + Pet_Manager.GetPetLevel(1));
            PetXmlData xmlData = ConfigManager.Instance.GetPetConfig(1, Pet_Manager.GetPetLevel(1));
        
            petShowIndex = 1;
            OnChangePet(xmlData, false);
        }

        if (pc.GetList().Count == 0)
        {
            pc.CreateGrids();
        }
        if (pet.GetComponent<Animation>() != null)
        {
            pet.GetComponent<Animation>().Play("stand");
        }
        UpdateCoinNum();
        UpdatePetGift();

    }


    /// <summary>
    /// Escape closes the panel unless the red-packet dialog or one of the four listed panels is
    /// active, in which case the key is ignored here.
    /// </summary>
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(HongBaoDialog.Instance!=null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            GameObject applepanel = UIManager.instance.GetPanel("apple_pay_panel");
            GameObject hatch = UIManager.instance.GetPanel("PetHatchPanel");
            GameObject lottery = UIManager.instance.GetPanel("Panel_Lottery");
            GameObject buy = UIManager.instance.GetPanel("CurrencyBuyPanel_2");

            if (applepanel != null && applepanel.activeSelf) return;
            if (hatch != null && hatch.activeSelf) return;
            if (lottery != null && lottery.activeSelf) return;
            if (buy != null && buy.activeSelf) return;
            
            OnBack();
            return;

            
        }
        // The timer advances only within 0 to 6; at -1 it stays frozen.
        if(showPetTime < 6 && showPetTime >=0)
        {
            showPetTime += Time.deltaTime;
        }
        // Trace: from 4 s the bubble is hidden every frame; at 6 s the hunger line may show once,
        // then the timer goes to -1 so neither branch runs again.
        if (showPetTime >= 4)
        {
            DestoryPetDialog();
        }
        if(showPetTime >= 6)
        {
            UpdatePetHatchDialog();
            //禁止随机说话
            showPetTime = -1;
        }

    }
    public void clickBtnPetGift()
    {
        UIManager.instance.ShowPanel(UIID.GiftBagPanel);
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.PetAll);
    }



    /// <summary>
    /// Returns early when the same pet is already shown, unless mustUpdate is true. Otherwise it
    /// rebuilds the model and refreshes labels, buttons and the bubble, then restarts the dialog
    /// timer.
    /// </summary>
    public void OnChangePet(PetXmlData data, bool mustUpdate = false)
    {
        if (curShowIndex == data.petId && !mustUpdate)
        {
            return;
        }
        petName.text = data.name;
        petSkillDescript.text = data.skill;
      
        if (Pet_Manager.GetGridStat(data.petId) == PetGridStat.searching)
        {
            timeContent.SetActive(true);
        }
        else
        {
            timeContent.SetActive(false);
        }
        if(data.petId == 1 || data.petId == 7 || data.petId == 2)
        {
            petConcent.transform.localScale = new Vector3(600, 600, 600);
        }else
        {
            petConcent.transform.localScale = new Vector3(60000, 60000, 60000);
        }
        // The old model is destroyed immediately so only one pet sits under petConcent when the
        // new one is added.
        if (pet != null)
        {
                DestroyImmediate(pet.gameObject);

        }


        // The level is read for petShowIndex, not data.petId, so callers set petShowIndex first.
        // Levels 0 and 1 use the level1 prefab, 2 uses level2, and anything else uses level3.
        int level = Pet_Manager.GetPetLevel(petShowIndex);
        if (level == 1 || level == 0)
        {
            pet = NGUITools.AddChild(petConcent, petFbx[data.petId - 1].level1);
        }
        else if (level == 2)
        {
            pet = NGUITools.AddChild(petConcent, petFbx[data.petId - 1].level2);
        }
        else
        {
            pet = NGUITools.AddChild(petConcent, petFbx[data.petId - 1].level3);
        }
        if (pet != null)
        {
            Debug.Log(pet.gameObject.name);
        }
        pet.GetComponent<Animation>().Play("stand"); 

        Debug.Log("add model success");        
        if (data.petId == 7 || data.petId == 2)
        {
            pet.transform.localPosition = new Vector3(0, 0.2f, 0);
        }
        pet.SetActive(true);



        // FindGameObjectWithTag finds only active objects, so this hides a currently visible
        // PetEffect object if there is one.
        var go = GameObject.FindGameObjectWithTag("PetEffect");
        if (go != null)
        {
            go.SetActive(false);
        }

        // Recorded here so the early return at the top can detect a repeat.
        curShowIndex = data.petId;
        UpdateUI(data);
        UpdateUIButton();
        UpdatePetDialog(data.petSay);
        showPetTime = 0;
    }

    /// <summary>
    /// Below max level the bar fills by curExp / needExp, e.g. 30/120 gives 0.25; at or above
    /// PetLevel.MaxLevel the text switches to the full-level label and the bar fills completely.
    /// </summary>
    public void UpdateUI(PetXmlData data)
    {
        petName.text = data.name;
        petSkillDescript.text = data.skill;
        int curExp = Pet_Manager.GetPetCurExp(petShowIndex);
        int needExp = Pet_Manager.GetPetNeedExp(petShowIndex);
        int petLevel = Pet_Manager.GetPetLevel(petShowIndex);
        levelLabel.text = "等级:" + petLevel;
        if (petLevel < (int)PetLevel.MaxLevel)
        {
            petExpNum.text = curExp + "/" + needExp;
            petExpProcess.fillAmount = (float)curExp / (float)needExp;
        }
        else
        {
            petExpNum.text = "已满级";
            petExpProcess.fillAmount = 1f;

        }
    }
    /// <summary>
    /// The gift entry shows only while some pet is still locked.
    /// </summary>
    public void UpdatePetGift()
    {
        if (petGiftObj != null)
        {
            petGiftObj.SetActive(Pet_Manager.GetPetLockNum() > 0);
        }
    }

    public void UpdateAllPet()
    {
        for (int i = 1; i <= 8; ++i)
        {
            UpdatePetGrid(i);
        }
    }
    /// <summary>
    /// Refreshes the grid cell for id (list index id - 1) from the config at the pet's stored
    /// level, and also the panel itself when id is the shown pet.
    /// </summary>
    public void UpdatePetGrid(int id)
    {
        PetXmlData xmData = ConfigManager.Instance.GetPetConfig(id, Pet_Manager.GetPetLevel(id));

        pc.GetList()[id - 1].SetGridData(xmData);
        if (id == petShowIndex)
        {
            UpdateUIButton();
            UpdateCoinNum();
            UpdateUI(xmData);
        }
    }
    /// <summary>
    /// Locked pets (level 0) show only the buy button with a price from petValue: ids 1 and 6 show
    /// it as a diamond amount, the others show the yuan price of the matching payment config.
    /// Unlocked pets show summon and feed plus exactly one search button chosen by grid state:
    /// normal shows search, searching shows speed-up, and searchFinish shows collect.
    /// </summary>
    public void UpdateUIButton()
    {
        if (petShowIndex == 0) return;

        if (Pet_Manager.GetPetLevel(petShowIndex) == 0)
        {
            buttonGouMai.SetActive(true);
            buttonZhaoHuan.SetActive(false);
            buttonWeiYang.SetActive(false);
            buttonXunBao.SetActive(false);
            buttonHuoDe.SetActive(false);
            buttonJiaSu.SetActive(false);
            butttonZhanHuanDisable.SetActive(false);
            if (petShowIndex == 1 || petShowIndex ==6)
            {
              
                 diamondSprite.SetActive(true);
                 rmbLabel.gameObject.SetActive(false);
                 costDesLabel.gameObject.SetActive(false);
                 diamondNum.text = string.Empty + petValue[petShowIndex -1];
            }else
            {
                diamondSprite.SetActive(false);
                rmbLabel.gameObject.SetActive(true);
                rmbLabel.text = ConfigManager.Instance.GetPayConfig((ChargeID)petValue[petShowIndex - 1]).GetYuan() + "元";
                costDesLabel.gameObject.SetActive(true);
                costDesLabel.text = string.Format("本次需支付资费{0}元，是否确认支付", ConfigManager.Instance.GetPayConfig((ChargeID)petValue[petShowIndex - 1]).GetYuan());
            }
        }
        else
        {
            buttonGouMai.SetActive(false);
            buttonZhaoHuan.SetActive(true);
            buttonWeiYang.SetActive(true);
           
            costDesLabel.gameObject.SetActive(false);
            if (Pet_Manager.GetGridStat(petShowIndex) == PetGridStat.normal)
            {
                buttonXunBao.SetActive(true);
                buttonHuoDe.SetActive(false);
                buttonJiaSu.SetActive(false);
            }
            else if (Pet_Manager.GetGridStat(petShowIndex) == PetGridStat.searching)
            {
                buttonXunBao.SetActive(false);
                buttonHuoDe.SetActive(false);
                buttonJiaSu.SetActive(true);
            }
            else
            {
                buttonXunBao.SetActive(false);
                buttonHuoDe.SetActive(true);
                buttonJiaSu.SetActive(false);
            }

            // Summon is swapped for its disabled twin when the shown pet is already the current
            // one.
            if (Pet_Manager.GetCurPet() == petShowIndex)
            {
                buttonZhaoHuan.SetActive(false);
                butttonZhanHuanDisable.SetActive(true);
            }
            else
            {
                buttonZhaoHuan.SetActive(true);
                butttonZhanHuanDisable.SetActive(false);
            }
        }
    }

    public void UpdateCoinNum()
    {
        coinLabel.text = "" + GameRecordUtil.GetCurrency(UICurrencyType.Coin);

        appleLabel.text = "" + GameRecordUtil.GetCurrency(UICurrencyType.Tools7_Watermelon);

        diamondsLabel.text = "" + GameRecordUtil.GetCurrency(UICurrencyType.Diamond);
       
    }

    /// <summary>
    /// A finished search overrides the pet's own line with a found-something message.
    /// </summary>
    private void UpdatePetDialog(string text)
    {
        if (Pet_Manager.GetGridStat(petShowIndex) == PetGridStat.searchFinish)
        {
            dialogContent.SetActive(true);
            dialogLabel.text = "哇，发现好东西了。";
        }
        else
        {
            dialogContent.SetActive(true);
            dialogLabel.text = text;
        }

    }

    /// <summary>
    /// Shown only for levels 1 and 2.
    /// </summary>
    private void UpdatePetHatchDialog()
    {
        if (Pet_Manager.GetPetLevel(petShowIndex) < 3 && Pet_Manager.GetPetLevel(petShowIndex) > 0)
        {
            dialogContent.SetActive(true);
            dialogLabel.text = "好饿啊，我也想快快长大。";
        }
    }
    private void DestoryPetDialog()
    {
        if (dialogContent != null)
        {
            dialogContent.SetActive(false);
        }
    }





    #endregion
    #region 按钮事件

    /// <summary>
    /// Selects buy panel 3 before showing the popup, because pet_BuyApple reads panelIndex in its
    /// OnEnable.
    /// </summary>
    public void OnApplePay()
    {
        musicManager.self.onClickBtn();
        pet_BuyApple.setBuyPanel(3);
        UIManager.instance.ShowPanel("apple_pay_panel", 1000);
        isApplePay = true;

    }

    public void OnCoinPay()
    {
        musicManager.self.onClickBtn();
        GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000); 
    }
    public void OnDiamond()
    {
        musicManager.self.onClickBtn();
        GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120);
    }
    /// <summary>
    /// When no PlayerControl instance exists, the role and public menu panels are shown again.
    /// </summary>
    public void OnBack()
    {
        musicManager.self.onClickBtn();
        this.gameObject.SetActive(false);
        if (PlayerControl.self == null)
        {
            UIManager.instance.ShowPanel(UIID.Role_Panel, 0);
            UIManager.instance.ShowPanel(UIID.PublicMenuPanel);
        }
    }

    /// <summary>
    /// Logs first, then buys. Ids whose petValue is below 100 go through PaymentManager with
    /// BuyPetSucessed as the callback; the others deduct the coin price and set level 1 directly.
    /// With too few coins the coin purchase opens instead and nothing is unlocked.
    /// </summary>
    public void OnBuyPet()
    {
        TSingleton<LogSender>.Instance.sendPageLog((int)PageType.PageType_Pet, "宠物界面", GetPetName(petShowIndex, "购买"), "备注");
        if (petValue[petShowIndex - 1] < 100)
        {
            PaymentManager.Instance.StartPayment((ChargeID)(petValue[petShowIndex - 1]), BuyPetSucessed);
        }
        else
        {
            if (GameRecordUtil.GetCurrency(UICurrencyType.Coin) >= petValue[petShowIndex - 1])
            {
                GameRecordUtil.AddCurrency(UICurrencyType.Coin, -petValue[petShowIndex - 1], (UICurrencyType)(29 + petShowIndex - 1));
                // SetPetLevel only raises, so this lifts a locked pet from 0 to 1.
                Pet_Manager.SetPetLevel(petShowIndex, 1);
                BuyPetSucessed(ChargeID.None, true, null);
            }
            else
            {
                GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000);
              
            }
        }
        
      
    }

    /// <summary>
    /// Shared callback for both purchase paths. It only refreshes the UI and does not set the level
    /// itself, so the coin path sets it before calling; a failed result changes nothing.
    /// </summary>
    public void BuyPetSucessed(ChargeID chargeId, bool isSuccess, object param)
    {
        if (!isSuccess)
        {
            return;
        }
        UpdatePetGrid(petShowIndex);
        UpdateCoinNum();
        costDesLabel.gameObject.SetActive(false);
        UpdatePetGift();
    }
    /// <summary>
    /// Switches the buttons at once and leaves recording the choice to the grid component.
    /// </summary>
    public void SetCurPet()
    {
        musicManager.self.onClickBtn();
        buttonZhaoHuan.SetActive(false);
        butttonZhanHuanDisable.SetActive(true);
        pc.SetChoosePet(petShowIndex);
    }

    /// <summary>
    /// This action and the two that follow run only when the grid state matches them, so a tap in
    /// the wrong state does nothing.
    /// </summary>
    public void OnStartSearch()
    {
        musicManager.self.onClickBtn();
        if (Pet_Manager.GetGridStat(petShowIndex) == PetGridStat.normal)
        {
            pc.GetList()[petShowIndex - 1].OnSearchStart();
            TSingleton<LogSender>.Instance.sendPageLog((int)PageType.PageType_Pet, "宠物界面", GetPetName(petShowIndex, "寻宝"), "备注");
        }
    }

    public void OnOpenZhuanPan()
    {
        musicManager.self.onClickBtn();
        if (Pet_Manager.GetGridStat(petShowIndex) == PetGridStat.searchFinish)
        {
            pc.GetList()[petShowIndex - 1].OnSearchFinish();
            TSingleton<LogSender>.Instance.sendPageLog((int)PageType.PageType_Pet, "宠物界面", GetPetName(petShowIndex, "进入转盘"), "备注");
        }
    }

    public void OnSpeedUp()
    {
        musicManager.self.onClickBtn();
        if (Pet_Manager.GetGridStat(petShowIndex) == PetGridStat.searching)
        {
       
            pc.GetList()[petShowIndex - 1].OnSpeedUp();
            TSingleton<LogSender>.Instance.sendPageLog((int)PageType.PageType_Pet, "宠物界面", GetPetName(petShowIndex, "加速"), "备注");
        }
    }

    /// <summary>
    /// Below max level, opens the feeding panel for the shown pet and hides the bubble; at max
    /// level it only shows a tip.
    /// </summary>
    public void OnLevelUp()
    {
        musicManager.self.onClickBtn();
        if (Pet_Manager.GetPetLevel(petShowIndex) < (int)PetLevel.MaxLevel)
        {
            UIManager.instance.ShowPanel("PetHatchPanel", 1000);
            PetHatchPanel.self.UpdateUI(petShowIndex, true);
            TSingleton<LogSender>.Instance.sendPageLog((int)PageType.PageType_Pet, "宠物界面", GetPetName(petShowIndex, "喂养"), "备注");
            if (dialogContent.activeSelf)
            {
                DestoryPetDialog();
            }
        }
        else
        {
            UITipsShow.self.showAlertTip("宠物已满级");
        }
    }
    /// <summary>
    /// Receives gained experience and passes it to the shown pet's grid cell.
    /// </summary>
    public void PetLevelUp(int exp)
    {
        pc.GetList()[petShowIndex - 1].OnLevelUP(exp);
    }
    /// <summary>
    /// Springs the scroll view to one of two fixed positions; OnRandomPet uses the right one for
    /// ids above 5.
    /// </summary>
    public void OnClickRight()
    {
        SpringPanel.Begin(scrollview, new Vector3(-550, -18, 0), 5);
    }

    public void OnClickLeft()
    {
        SpringPanel.Begin(scrollview, new Vector3(-230, -18, 0), 5);
    }

    #endregion

    #region 其他

    /// <summary>
    /// Picks a random locked id by retrying. The early return when all 8 are unlocked keeps the
    /// loop from running forever, and the integer Random.Range(1, 9) yields 1 to 8.
    /// </summary>
    public void OnRandomPet()
    {
        if (Pet_Manager.GetPetUnlockNum() == 8)
        {
            return;
        }

        int randIdx = 1;
        do
        {
            randIdx = UnityEngine.Random.Range(1, 9);
        } while (Pet_Manager.GetPetLevel(randIdx) > 0);

        PetXmlData xmlData = ConfigManager.Instance.GetPetConfig(randIdx, Pet_Manager.GetPetLevel(0));
        if (xmlData != null)
        {
            petShowIndex = randIdx;
            OnChangePet(xmlData);
            if (randIdx > 5)
            {
                OnClickRight();
            }
            else
            {
                OnClickLeft();
            }
        }

    }
    /// <summary>
    /// Builds the log label from a fixed name for ids 1–8 followed by type; any other id returns an
    /// empty string without the type.
    /// </summary>
    public string GetPetName(int index, string type)
    {
        switch (index)
        {
            case 1:
                return "小狐狸" + type;
            case 2:
                return "小恶魔" + type;
            case 3:
                return "宠物猫" + type;
            case 4:
                return "小狮子" + type;
            case 5:
                return "宠物猪" + type;
            case 6:
                return "宠物狗" + type;
            case 7:
                return "小熊猫" + type;
            case 8:
                return "宠物兔" + type;
        }
        return string.Empty;
    }
    #endregion

}
