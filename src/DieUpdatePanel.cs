/*
 * Drives the role upgrade panel. On enable it slides the "all" container in, reads the stored role
 * ID and level from GameRecordUtil, and redraws stars, hearts, prices and buttons through
 * UpdateChangeData. Role IDs are one-based and index Roles at ID - 1, while UpdateChangeData takes
 * zero-based values, so callers subtract one from both. The arrow handlers rewrite the stored role
 * ID and then redraw. OnUpdate grants the level-1 step for free and sends later steps to
 * PaymentManager or SpecialUserPanel; OnUpdateAll sends the fill-to-max purchase the same way, and
 * OnPaymentResult re-reads the record to redraw. OnClose hides the panel and reopens whatever
 * preWindow points at.
 */
using DG.Tweening;
using UnityEngine;
using ZPStudio;

public class DieUpdatePanel : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the panel instance; other code reaches the panel through it.
    /// </summary>
    public static DieUpdatePanel self = null;

    public UILabel updateCost;
    public UILabel[] updateCostDes;

    public UILabel fillCost;
    public UILabel[] fillCostDes;

    public GameObject ComeinLight;
    public GameObject StayLight;


    public UnityEngine.GameObject guideObj;

    public UnityEngine.GameObject closeObj;
    public RoleProperty curLevel;
    public RoleProperty nextLevel;
    public UILabel Morelevel;
    public UILabel updateBuyLabel;

    public UnityEngine.GameObject updateEffect;

    /// <summary>
    /// One model per role, in ID order: Roles[ID - 1] is the one shown, and the array length is
    /// also the wrap point for the left and right arrows.
    /// </summary>
    [HideInInspector]
    public GameObject[] Roles;

    public GameObject hurtEffect;
    GameObject all;

    AnimationCurve curves;

    Vector3 prePos;
    Vector3 toPos;
    public float comeTime = 1f;

    public GameObject btn1, btn2;

    //升级这些角色需要支付
    public UILabel updateCost2;
    public UILabel fillCost2;

    public GameObject DaShengGiftObj;

    public UILabel[] UpdateHintText;

    /// <summary>
    /// Zero-based level last drawn by UpdateChangeData. A larger new level replays updateEffect, so
    /// switching to a role with a higher level also replays it.
    /// </summary>
    public int curUseLevel;
    /// <summary>
    /// Window to return to on close. This class only clears it, and OnClose picks what to show from
    /// the components it carries.
    /// </summary>
    [HideInInspector]
    public GameObject preWindow;
    /// <summary>
    /// Set by the free first upgrade in OnUpdate and cleared by OnClose on the DieOverPanel2 path.
    /// </summary>
    bool isFirstUpdate;

    void Awake()
    {
        self = this;
        // The intro tween's curve and endpoints are cached because OnEnable restarts the slide
        // with TweenPosition.Begin and then reapplies the cached curve.
        all = transform.FindChild("all").gameObject;
        TweenPosition tweenPos = all.GetComponent<TweenPosition>();
        curves = tweenPos.animationCurve;
        prePos = tweenPos.from;
        toPos = tweenPos.to;

        // The fill-to-max price is written at wake-up so the labels hold a price before the first
        // redraw; UpdateChangeData may later clear or rewrite them.
        fillCost.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan() + "元";
        for (int i = 0; i < fillCostDes.Length; i++)
        {
            string text = string.Format("资费{0}元", ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan());
            UIManager.instance.ShowPayText(fillCostDes[i], text, 25);
        }
        fillCost2.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan() + "元";
    }
    public UILabel roleNameLab;

    void UpdateRolesShow()
    {
        // The stored role ID is one-based, so role 1 maps to Roles[0]; the activeSelf checks only
        // skip calls that would change nothing.
        int playerId = GameRecordUtil.GetInt(RecordID.RoleID);
        for (int i = 0; i < Roles.Length; i++)
        {
            if (i + 1 == playerId)
            {
                if (Roles[i].activeSelf == false)
                    Roles[i].SetActive(true);
            }
            else
            {
                if (Roles[i].activeSelf == true)
                    Roles[i].SetActive(false);
            }
        }

        // Needs RoleRelatePanel.self to exist and the stored ID to fall within RoleName.
        roleNameLab.text = RoleRelatePanel.self.RoleName[playerId-1];
    }

    public void UpdateDaShengGift()
    {
        if (DaShengGiftObj != null)
        {
            // The gift stays visible while role 4 is below the configured maximum level.
            DaShengGiftObj.SetActive(GameRecordUtil.GetRoleLevel(4) < ConfigManager.Instance.RoleMaxLevel);
        }
    } 

    void OnEnable()
    {
        updateEffect.SetActive(false);
        UITweener tw;

        // Snapping back to prePos before Begin makes the slide replay from the start every time
        // the panel opens.
        all.transform.localPosition = prePos;
        tw = TweenPosition.Begin(all, comeTime, toPos);
        tw.ResetToBeginning();
        ((TweenPosition)tw).animationCurve = curves;
        tw.PlayForward();

        int roleId = GameRecordUtil.GetInt(RecordID.RoleID);
        // Converted to the zero-based level that UpdateChangeData expects.
        int level = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID)) - 1;
        // The guide shows only after mission 3 while GameRecordUtil reports no role above level 2;
        // Update and the arrow handlers use the same test.
        guideObj.SetActive(TSingleton<TmpRecordMgr>.Instance.CurrentMission > 3 && !GameRecordUtil.IsHasRoleLevelMoreThan2());

        UpdateChangeData(roleId - 1, level);
        UpdateRolesShow();
        // Both lights are switched off first so the come-in light always starts from a dark state.
        OnLightClose();
        OnLightComin();
        UpdateDaShengGift();
    }

    void Update()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing while the guide condition holds or while a HongBaoDialog is
            // open.
            if (GameRecordUtil.IsHasRoleLevelMoreThan2() == false && TSingleton<TmpRecordMgr>.Instance.CurrentMission > 3)
            {
                return;
            }

            if (HongBaoDialog.Instance &&HongBaoDialog.Instance.gameObject.activeSelf)
                    return;
            OnClose();
        }
    }

    void OnLightStay()
    {
        ComeinLight.SetActive(false);
    }

    public void OnLightComin()
    {
        StayLight.SetActive(false);
        ComeinLight.SetActive(true);
        // Invoke looks the method up by name, so renaming OnLightStay would silently leave the
        // come-in light on after half a second.
        Invoke("OnLightStay", 0.5f);
    }

    public void OnLightClose()
    {
        StayLight.SetActive(false);
        ComeinLight.SetActive(false);
    }

    public void UpdateChangeData(int roleID,int level)
    {
        // btn1 is the layout while no role is above level 2 and btn2 afterwards; at max level the
        // next check hides both.
        if (GameRecordUtil.IsHasRoleLevelMoreThan2() == false)
        {
            btn1.SetActive(true);
            btn2.SetActive(false);
        }
        else
        {
            btn1.SetActive(false);
            btn2.SetActive(true);
        }

        if (level+1>=ConfigManager.Instance.RoleMaxLevel)
        {
            btn1.SetActive(false);
            btn2.SetActive(false);
        }
        if (curUseLevel < level)
        {
            // Deactivating first restarts the effect even if it is still active.
            updateEffect.SetActive(false);
            updateEffect.SetActive(true);
        }
        curUseLevel = level;
        // Configs are keyed by one-based level, so level 0 reads config 1; roleID is only logged.
        HeroLevelConfig conf = ConfigManager.Instance.GetHeroLevelConfig(level + 1);

        WDebug.WLog("roleID:::::::" + roleID + "level:::" + level);
        if (conf != null)
        {
            // A burst spawns at the heart icon of the current level and is destroyed after 1.5
            // seconds, then that icon's scale tween restarts from its beginning.
            GameObject eft = Object.Instantiate(hurtEffect, curLevel.lives[level].transform.position, Quaternion.identity);
            Object.DestroyObject(eft, 1.5f);

            TweenScale ts = curLevel.lives[level].GetComponent<TweenScale>();
            ts.enabled = true;
            ts.ResetToBeginning();
            ts.PlayForward();
            eft.layer = 8;

            if (level + 1 >= ConfigManager.Instance.RoleMaxLevel)
            {
                // At max level both rows show the same stars and hearts, the remaining-level badge
                // is hidden and every price label is cleared.
                Morelevel.transform.parent.gameObject.SetActive(false);

                updateBuyLabel.text = "满级";
                level = ConfigManager.Instance.RoleMaxLevel - 1;
                ComFunction.self.ChangeImgName(curLevel.levels, conf.level, "xing02", "xing01", true);
                ComFunction.self.ChangeImgName(nextLevel.levels, conf.level, "xing02", "xing01", true);
                ComFunction.self.ChangeImgName(curLevel.lives, conf.life, "aixin", "aixin01", false);
                ComFunction.self.ChangeImgName(nextLevel.lives, conf.life, "aixin", "aixin01", false);

                updateCost.text = string.Empty;
                for (int i = 0; i < updateCostDes.Length; i++)
                {
                    updateCostDes[i].text = string.Empty;
                }

                fillCost.text = string.Empty;
                for (int i = 0; i < fillCostDes.Length; i++)
                {
                    fillCostDes[i].text = string.Empty;
                }

                updateCost2.text = string.Empty;
                fillCost2.text = string.Empty;
            }
            else
            {
                updateBuyLabel.text = "升级";
                // Upgrade details are drawn only for an open role; for a locked role the labels
                // keep what was drawn before.
                if (GameRecordUtil.IsRoleOpen(GameRecordUtil.GetInt("RoleID")))
                {
                    if (!Morelevel.transform.parent.gameObject.activeSelf)
                    {
                        Morelevel.transform.parent.gameObject.SetActive(true);
                    }
                    // Shows the levels remaining: with a max of 5 and conf.level 2, the badge
                    // reads 3.
                    Morelevel.text = "" + (ConfigManager.Instance.RoleMaxLevel - conf.level);
                    ComFunction.self.ChangeImgName(curLevel.levels, conf.level, "xing02", "xing01", true);
                    ComFunction.self.ChangeImgName(nextLevel.levels, conf.level + 1, "xing02", "xing01", true);

                    if (conf.level > 1)
                    {
                        // Each paid step has its own charge ID counted from RoleAdd2_3: level 2
                        // uses RoleAdd2_3 itself, level 3 the next ID, and so on.
                        updateCost.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd2_3 + (conf.level - 2)).GetYuan() + "元";
                        for (int i = 0; i < updateCostDes.Length; i++)
                        {
                            string text = string.Format("资费{0}元", ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd2_3 + (conf.level - 2)).GetYuan());
                            UIManager.instance.ShowPayText(updateCostDes[i], text, 25);
                        }

                        updateCost2.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd2_3 + (conf.level - 2)).GetYuan() + "元";

                        //填满几颗心就是升到几级(在当前状态下)
                        fillCost.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan() + "元";
                        for (int i = 0; i < fillCostDes.Length; i++)
                        {
                            string text = string.Format("资费{0}元", ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan());
                            UIManager.instance.ShowPayText(fillCostDes[i], text, 25);
                        }
                        fillCost2.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan() + "元";

                        for (int i = 0; i < UpdateHintText.Length; i++)
                        {
                            UpdateHintText[i].text = "升级角色" + conf.level + "到" + (conf.level + 1);
                        }
                    }
                    else
                    {
                        // The step from level 1 to 2 is free, so the upgrade prices are blanked
                        // and only the fill-to-max price stays.
                        for (int i = 0; i < UpdateHintText.Length; i++)
                        {
                            UpdateHintText[i].text = "免费升级";
                            updateCostDes[i].text = string.Empty;
                        }
                        updateCost.text = string.Empty;
                        updateCost2.text = string.Empty;

                        fillCost.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan() + "元";
                        for (int i = 0; i < fillCostDes.Length; i++)
                        {
                            // The fill price text appears here only when some role is above level
                            // 2 and the guide is hidden.
                            if (GameRecordUtil.IsHasRoleLevelMoreThan2() && !guideObj.activeSelf)
                            {
                                string text = string.Format("资费{0}元", ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan());
                                UIManager.instance.ShowPayText(fillCostDes[i], text, 25);
                            }
                            else
                                fillCostDes[i].text = string.Empty;
                        }
                        fillCost2.text = ConfigManager.Instance.GetPayConfig(ChargeID.RoleAdd_Max).GetYuan() + "元";
                    }

                    // Current hearts come from this level's config, read before conf is
                    // overwritten; the next row's hearts come from the following level's config.
                    int life = conf.life;
                    if (level + 1 < ConfigManager.Instance.RoleMaxLevel)
                    {
                        conf = ConfigManager.Instance.GetHeroLevelConfig(level + 2);
                    }
                    
                    int nextLife = conf.life;
                    ComFunction.self.ChangeImgName(curLevel.lives, life, "aixin", "aixin01", false);
                    ComFunction.self.ChangeImgName(nextLevel.lives, nextLife, "aixin", "aixin01", false);
                }

            }
        }
    }
    public void OnClose()
    {
        musicManager.self.onClickBtn();
        // Hides the panel first, then refreshes the role panel if it is open so it shows the role
        // chosen here.
        UIManager.instance.HidePanel("RoleupPanel", false);
        if (UIManager.instance.IsPanelActive(UIID.Role_Panel))
            RoleRelatePanel.self.ChangeCurRoleById(GameRecordUtil.GetInt(RecordID.RoleID));
        // If there is no previous window, or the previous window is an active GameCompletePanel,
        // nothing is reopened and preWindow is left as it is.
        if (preWindow == null)
            return;
        if (preWindow.GetComponent<GameCompletePanel>() != null && preWindow.activeSelf)
        {
            return;
        }

        // StrongerTipsPanel returns to StrongerTipsPanel2, and both death panel types return to
        // DieOver3Panel.
        if (preWindow.GetComponent<StrongerTipsPanel>() != null)
        {
            UIManager.instance.ShowPanel("StrongerTipsPanel2", 500, true);
        }
        else if (preWindow.GetComponent<DieOverPanel>() != null)
        {
            UIManager.instance.ShowPanel("DieOver3Panel", 0, true);
        }
        else if (preWindow.GetComponent<DieOverPanel2>() != null)
        {
            if (isFirstUpdate)
            {
                this.isFirstUpdate = false;
                GameObject panel = UIManager.instance.GetPanel("DieOver3Panel");
                if (panel != null)
                {
                }
            }
            UIManager.instance.ShowPanel("DieOver3Panel", 0, true);
        }
        preWindow = null;
    }

    //更新角色级别
    public void OnUpdate()
    {
        musicManager.self.onClickBtn();
        // A press during the guide hides the guide and pulses the close button to 1.2 scale and
        // back.
        if (guideObj.activeSelf)
        {
            guideObj.SetActive(false);
            TweenScale ts = TweenScale.Begin(closeObj, 0.3f, new Vector3(1.2f, 1.2f, 1f));
            ts.style =UITweener.Style.PingPong;
        }
        int ID = GameRecordUtil.GetInt("RoleID");
        // This level is one-based as stored, unlike the zero-based level that UpdateChangeData
        // takes.
        int level = GameRecordUtil.GetRoleLevel(ID);
        if (level >= ConfigManager.Instance.RoleMaxLevel)
        {
            UITipsShow.self.showAlertTip("当前角色已满级！");
            return;
        }

        // The step from level 1 to 2 is granted at once without payment and redrawn through
        // OnPaymentResult; isFirstUpdate records this for OnClose.
        if (level == 1)
        {
            WDebug.WLog("免费升级");
            GameRecordUtil.AddRoleLevel(ID, 1);
            OnPaymentResult();
            isFirstUpdate = true;
            GameObject parent = UIManager.instance.GetPanel("Role_Panel");
            if (parent != null)
            {
                if (parent.activeSelf)
                {
                    RoleRelatePanel panel = parent.GetComponent<RoleRelatePanel>();
                    // SendMessage calls UpdateAll by name on the open role panel.
                    panel.SendMessage("UpdateAll");
                }
            }
            updateEffect.SetActive(false);
            updateEffect.SetActive(true);
        }
        else
        {
            WDebug.WLog("计费升级");
            if (UIManager.isSpecialUser)
            {
                // Paid steps offset both the currency type and the charge ID by level - 2, so each
                // level reaches its own entry; the level is not raised here.
                SpecialUserPanel.Show((UICurrencyType)68 + level - 2, (ChargeID)9 + (level - 2), null, 68 + (level - 2), 1);
            }
            else
            {
                
                TSingleton<PaymentManager>.Instance.StartPayment((ChargeID)9 + (level - 2), null, null, null);//_level - 2:表示升级改角色
               
            }
           
        }
    }

    #region 角色选择
    public void OnRoleLeft()
    {
        int ID = GameRecordUtil.GetInt(RecordID.RoleID);
        GameRecordUtil.SetInt(RecordID.RoleID, ID - 1);
        // Wraps from role 1 to the last role: with three roles, ID 1 becomes 3.
        if (ID - 1 <= 0)
        {
            GameRecordUtil.SetInt(RecordID.RoleID, Roles.Length);
        }
        UpdateChangeData(GameRecordUtil.GetInt(RecordID.RoleID) - 1, GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID)) - 1);

        guideObj.SetActive(!GameRecordUtil.IsHasRoleLevelMoreThan2() && TSingleton<TmpRecordMgr>.Instance.CurrentMission > 3);
        UpdateRolesShow();
        OnLightComin();
    }

    public void OnRoleRight()
    {
        int ID = GameRecordUtil.GetInt(RecordID.RoleID);
        GameRecordUtil.SetInt(RecordID.RoleID, ID + 1);
        // Wraps past the last role back to role 1: with three roles, ID 3 becomes 1.
        if (ID + 1 > Roles.Length)
        {
            GameRecordUtil.SetInt(RecordID.RoleID, 1);
        }
        UpdateChangeData(GameRecordUtil.GetInt(RecordID.RoleID) - 1, GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID)) - 1);
        guideObj.SetActive(!GameRecordUtil.IsHasRoleLevelMoreThan2() && TSingleton<TmpRecordMgr>.Instance.CurrentMission > 3);
        UpdateRolesShow();
        OnLightComin();
    }
    #endregion
    //计费回调
    public void OnPaymentResult()
    {
        // Re-reads the stored level instead of taking a value, so it redraws correctly after any
        // change to the record.
        int level = GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID"));
        WDebug.WLog("level:" + level);
        UpdateChangeData(GameRecordUtil.GetInt("RoleID") - 1, level - 1);
    }

    public void OnUpdateAll()
    {
        musicManager.self.onClickBtn();
        if (GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt("RoleID")) >= ConfigManager.Instance.RoleMaxLevel)
        {
            UITipsShow.self.showAlertTip("当前角色已满级！");
            return;
        }
        // Special users go through SpecialUserPanel; everyone else goes through PaymentManager
        // with the same fill-to-max charge.
        if (UIManager.isSpecialUser)
        {
            SpecialUserPanel.Show(UICurrencyType.RoleLevel_5, ChargeID.RoleAdd_Max, null, 71, 1);//一键加满满级
        }
        else
        {
            TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.RoleAdd_Max, null, null, null);
        }
    }

    public void OnDaShengGift()
    {
        // The gift panel is shown before SetGiftType so that its Awake, which sets
        // GiftBagPanel.self, has already run.
        UIManager.instance.ShowPanel(UIID.GiftBagPanel, 1000, true);//不需要从这里退出进入游戏界面游戏继续
        GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearMaster);
        TSingleton<LogSender>.Instance.sendPageLog(2, "角色选择", "熊大礼包", "备注");
    }
}
