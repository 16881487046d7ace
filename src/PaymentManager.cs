/*
 * Runs a purchase: it logs the attempt, asks the payment SDK for a result, and on success records
 * the spend, grants the charge point's goods and refreshes the open panels. The caller's callback
 * runs on both success and failure, before onSure and the refresh, which run only on success. Give
 * reports whether role data changed, and that result decides whether the role panels are refreshed
 * too.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 计费结果回调
/// </summary>
public delegate void PayCallback(ChargeID id, bool isSuccess, object data);

/// <summary>
/// 计费管理：向计费SDK支付，成功后发放计费点的物品并刷新界面
/// </summary>
public class PaymentManager : ZPStudio.TSingleton<PaymentManager>
{
    public void StartPayment(ChargeID id, PayCallback callback = null, object data = null, UnityAction onSure = null)
    {
        // Logged before the result is known, so failed attempts are logged as well.
        LogSender.Instance.sendPaymentLog(id);
        // The SDK result is used immediately, so this call blocks until it returns.
        bool isSuccess = PaymentSDK.getInstance().Pay((int)id);
        bool roleChanged = false;
        if (isSuccess)
        {
            PayCost cost = ConfigManager.Instance.GetPayConfig(id);
            // rmbcost is in fen and is added to both the daily and the total sums.
            PayStatistics.Instance.AddPay(cost.rmbcost);
            roleChanged = Give(id);
        }
        if (callback != null)
        {
            // Runs before onSure and Refresh. A callback that closes its own panel therefore
            // closes it before the other panels update.
            callback(id, isSuccess, data);
        }
        if (!isSuccess)
        {
            return;
        }
        if (onSure != null)
        {
            onSure();
        }
        Refresh(id, roleChanged);
    }

    /// <summary>
    /// 发放计费点的物品，返回角色是否有变化
    /// </summary>
    public bool Give(ChargeID id)
    {
        // The current role is read once and used by the level-up charges below.
        int roleId = GameRecordUtil.GetInt("RoleID");
        switch (id)
        {
            case ChargeID.Coins_20000:
                GameRecordUtil.AddCurrency(UICurrencyType.Coin, 20000);
                break;
            case ChargeID.Coins_10000:
                GameRecordUtil.AddCurrency(UICurrencyType.Coin, 10000);
                break;
            case ChargeID.Diamond_50:
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 50);
                break;
            case ChargeID.Diamond_120:
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 120);
                break;
            case ChargeID.Diamond_200:
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 200);
                break;
            case ChargeID.Diamond_300:
                GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 300);
                break;
            // Each of these adds exactly one level to the current role, whatever the charge name
            // says.
            case ChargeID.RoleAdd2_3:
            case ChargeID.RoleAdd3_4:
            case ChargeID.RoleAdd4_5:
                GameRecordUtil.AddRoleLevel(roleId, 1);
                return true;
            case ChargeID.RoleAdd_Max:
                RoleToMax(roleId);
                return true;
            case ChargeID.Role_XD_SX:
            case ChargeID.Role_XE_JJ:
            case ChargeID.Role_XD_FBI:
            case ChargeID.Role_GTQ_TZB:
            case ChargeID.Role_GTQ:
                // Every hero whose config has payType 3 and a payID equal to this charge id gets 2
                // levels. Role ids run from 1 to RoleCount.
                for (int i = 1; i <= ConfigManager.Instance.RoleCount; i++)
                {
                    HeroData hero = ConfigManager.Instance.GetHeroConfig(i);
                    if (hero != null && hero.payType == 3 && hero.payID == (int)id)
                    {
                        GameRecordUtil.AddRoleLevel(i, 2);
                    }
                }
                return true;
            // These gifts raise fixed role ids to max level: 4 here and 8 below.
            case ChargeID.Gift_XD_SX:
                RoleToMax(4);
                return true;
            case ChargeID.Gift_XE_JJ:
                RoleToMax(8);
                return true;
            case ChargeID.AllRoleUnlock:
                for (int i = 1; i <= ConfigManager.Instance.RoleCount; i++)
                {
                    // Only roles below level 1 are raised, to level 2. A role at 0 ends at 2, and
                    // a role at 3 is unchanged.
                    if (GameRecordUtil.GetRoleLevel(i) < 1)
                    {
                        GameRecordUtil.AddRoleLevel(i, 2);
                    }
                }
                // Records that the unlock-all gift was bought.
                GameRecordUtil.SetInt("RoleGift", 1);
                return true;
            case ChargeID.Pet_EMO:
                // Pet charges set the pet's level to 1 rather than adding to it.
                Pet_Manager.SetPetLevel(2, 1);
                break;
            case ChargeID.Pet_Mao:
                Pet_Manager.SetPetLevel(3, 1);
                break;
            case ChargeID.Pet_Zhu:
                Pet_Manager.SetPetLevel(5, 1);
                break;
            case ChargeID.Pet_ShiZi:
                Pet_Manager.SetPetLevel(4, 1);
                break;
            case ChargeID.Pet_XiongMao:
                Pet_Manager.SetPetLevel(7, 1);
                break;
            case ChargeID.Pet_TuZi:
                Pet_Manager.SetPetLevel(8, 1);
                break;
            case ChargeID.Gift_Pet:
                // Pet ids 1–8 are fixed here. Only pets at level 0 or below are set to level 1.
                for (int i = 1; i <= 8; i++)
                {
                    if (Pet_Manager.GetPetLevel(i) <= 0)
                    {
                        Pet_Manager.SetPetLevel(i, 1);
                    }
                }
                GameRecordUtil.SetInt("PetGift", 1);
                break;
            case ChargeID.SuperGift:
                // Stores 100 under FirstPayGift.
                GameRecordUtil.SetInt("FirstPayGift", 100);
                break;
            case ChargeID.FirstBulletGift:
                DataUtil.SetBool("FristBuybullet", true);
                break;
            case ChargeID.BulletGift:
                DataUtil.SetBool("Endlessbullet", true);
                break;
            case ChargeID.RoleRevive:
                // Revival only works while a player exists in the scene.
                if (PlayerControl.self != null)
                {
                    PlayerControl.self.Resurrect();
                }
                break;
        }
        // Currency, pet and gift charges, plus any id not listed above, report no role change.
        return false;
    }

    void RoleToMax(int roleId)
    {
        // Adds the gap to RoleMaxLevel, so a role at 3 with a maximum of 5 gains 2.
        GameRecordUtil.AddRoleLevel(roleId, ConfigManager.Instance.RoleMaxLevel - GameRecordUtil.GetRoleLevel(roleId));
    }

    /// <summary>
    /// 刷新打开着的界面（FindObjectOfType只找激活的物体）
    /// </summary>
    void Refresh(ChargeID id, bool roleChanged)
    {
        SuperGiftPanel superGift = Object.FindObjectOfType<SuperGiftPanel>();
        // Each panel-specific callback runs only for its own charge id.
        if (id == ChargeID.SuperGift && superGift != null)
        {
            superGift.PaySuccess();
        }
        RoleAllUnLockPanel allUnlock = Object.FindObjectOfType<RoleAllUnLockPanel>();
        if (id == ChargeID.AllRoleUnlock && allUnlock != null)
        {
            allUnlock.AllRolesBuyCallback();
        }
        PublicMenuPanel menu = Object.FindObjectOfType<PublicMenuPanel>();
        // Both currency displays update after every successful payment.
        if (menu != null)
        {
            menu.UpdateCurrencyCount();
        }
        ToolsRelatePanel tools = Object.FindObjectOfType<ToolsRelatePanel>();
        if (tools != null)
        {
            tools.UpdateCurrencyCount();
        }
        // The role-related panels are refreshed only when Give reported a role change.
        if (!roleChanged)
        {
            return;
        }
        DieUpdatePanel dieUpdate = Object.FindObjectOfType<DieUpdatePanel>();
        if (dieUpdate != null)
        {
            dieUpdate.OnPaymentResult();
        }
        RoleRelatePanel rolePanel = Object.FindObjectOfType<RoleRelatePanel>();
        if (rolePanel != null)
        {
            rolePanel.OnPaymentResult();
        }
        roleStrongerPanel stronger = Object.FindObjectOfType<roleStrongerPanel>();
        if (stronger != null)
        {
            stronger.UpdateShows();
        }
    }
}
