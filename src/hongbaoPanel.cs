/*
 * Runs the red-packet panel. A click grants 100 coins, shows the coin popup and asks
 * BackgroundWorker to call OnClose after delayJumpTime seconds, which switches to game_running.
 * JumpToNextPanel hides this panel and picks a gift bag to show, using CheckHadAlready to skip
 * gifts the player already has according to role and pet progress.
 */
using UnityEngine;

using ZPStudio;
using System;

public class hongbaoPanel : MonoBehaviour
{
    public static hongbaoPanel self;

    public GameObject popBg;
    public GameObject popCoin;

    public float delayJumpTime = 1;

    void Awake()
    {
        self = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
    }

    public void OnDisable()
    {
        // Hiding both popups on disable means the next opening starts clean and accepts a click
        // again.
        popCoin.SetActive(false);
        popBg.SetActive(false);
    }

    public void OnButtonClick()
    {
        // An active coin popup means a click is already being handled, so repeated clicks grant no
        // extra coins.
        if (popCoin.activeSelf)
        {
            return;
        }

        GameRecordUtil.AddCurrency(UICurrencyType.Coin, 100);
        PlayPanel.self.UpdateUI();

        popBg.SetActive(true);
        popCoin.SetActive(true);

        BackgroundWorker.Instance.Play(delayJumpTime, new BackgroundWorker.DelayRunMethod(OnClose));
    }

    public void JumpToNextPanel()
    {
        UIManager.instance.HidePanel("hongbaoPanel");
        //判断是否所有礼包都买了
        bool allBought = true;
        // Only ids 2 and 3 are checked, the values GetChargeId maps. If both gifts are already
        // owned, this panel is shown again instead of a gift bag.
        for (int i = 2; i <= 3; i++)
        {
            ChargeID id = GetChargeId(i);
            if (!CheckHadAlready(id))
            {
                allBought = false;
                break;
            }
        }
        if (allBought)
        {
            UIManager.instance.ShowPanel("hongbaoPanel");
            return;
        }
        int num = 0;
        ChargeID chargeId = ChargeID.None;
        //礼包中随机选择一个礼包
        do
        {
            // The integer Random.Range excludes its upper bound, so num is 2 or 3. The loop
            // repeats until it lands on an unowned gift, and the check above guarantees one
            // exists.
            num = UnityEngine.Random.Range(2, 4);
            chargeId = GetChargeId(num);
        } while (CheckHadAlready(chargeId));
        int curMission = TmpRecordMgr.Instance.CurrentMission;
        //根据当前关卡判断随机出的礼包类型（如果是熊大关卡，并且熊大礼包没有买过，则直接显示熊大礼包）
        if (curMission == 1 && !CheckHadAlready(ChargeID.AllRoleUnlock))
        {
            UIManager.instance.ShowPanel(UIID.GiftBagPanel);
            GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearAll);
        }
        else if (curMission == 4 && !CheckHadAlready(ChargeID.Gift_Pet))
        {
            UIManager.instance.ShowPanel(UIID.GiftBagPanel);
            GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.PetAll);
        }
        else if (curMission == 2 && !CheckHadAlready(ChargeID.Gift_XD_SX))
        {
            UIManager.instance.ShowPanel(UIID.GiftBagPanel);
            GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearMaster);
        }
        else if (curMission == 3 && !CheckHadAlready(ChargeID.Gift_XE_JJ))
        {
            UIManager.instance.ShowPanel(UIID.GiftBagPanel);
            GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearMechine);
        }
        else
        {
            //相反则显示随机的角色礼包
            UIManager.instance.ShowPanel(UIID.GiftBagPanel);
            GiftBagPanel.self.SetGiftType((GiftBagPanel.GiftType) num);
        }
    }

    /// <summary>
    /// Maps 2 and 3 to charge ids; any other value gives None.
    /// </summary>
    public ChargeID GetChargeId(int id)
    {
        switch (id)
        {
            case 2:
                return ChargeID.AllRoleUnlock;
            case 3:
                return ChargeID.Gift_XD_SX;
            default:
                break;
        }
        return ChargeID.None;
    }

    public bool CheckHadAlready(ChargeID payID)
    {
        bool bRes = false;

        // Ownership is judged from progress: every role at level 1 or more, role 4 or role 8 at
        // the configured maximum level, or at least 8 pets unlocked. Any other id, None included,
        // counts as not owned.
        if (payID == ChargeID.AllRoleUnlock)
        {
            bRes = true;
            for (int i = 1; i <= RoleCreator.Instance.Roles.Count; i++)
            {
                if (GameRecordUtil.GetRoleLevel(i) < 1)
                {
                    bRes = false;
                    break;
                }
            }
        }
        else if (payID == ChargeID.Gift_XD_SX)
        {
            if (GameRecordUtil.GetRoleLevel(4) >= ConfigManager.Instance.RoleMaxLevel)
            {
                bRes = true;
            }
        }
        else if (payID == ChargeID.Gift_XE_JJ)
        {
            if (GameRecordUtil.GetRoleLevel(8) >= ConfigManager.Instance.RoleMaxLevel)
            {
                bRes = true;
            }
        }
        else if(payID == ChargeID.Gift_Pet)
        {
            if (Pet_Manager.GetPetUnlockNum() >= 8)
            {
                bRes = true;
            }
        }
        if (bRes)
        {
            return true;
        }

        return false;
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("hongbaoPanel");
        UIManager.instance.ShowPanel("game_running");
    }
}
