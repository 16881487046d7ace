/*
 * Runs the pet feeding panel. Fruit index i selects the item in fruits, its exp in fruitExp and
 * its label in fruitNum: apple at 0 gives 1 exp and watermelon at 3 gives 10. Feeding is refused
 * at max level. Otherwise it spends one fruit and passes its exp to Pet_Panel, or opens the fruit
 * purchase panel when none are left. UpdateUI must be called first to set petId.
 */
using UnityEngine;

/// <summary>
/// 宠物喂养界面：用水果给宠物加经验
/// </summary>
public class PetHatchPanel : MonoBehaviour
{
    public static PetHatchPanel self;
    public UILabel[] fruitNum;
    public UILabel levelLabel;
    public UILabel expLabel;

    /// <summary>
    /// Parallel arrays: the same index must refer to the same fruit in both, and in fruitNum.
    /// </summary>
    static UICurrencyType[] fruits = { UICurrencyType.Tools1_Apple, UICurrencyType.Tools5_Orange, UICurrencyType.Tools6_Banana, UICurrencyType.Tools7_Watermelon };
    static int[] fruitExp = { 1, 2, 3, 10 };
    int petId;

    void Awake()
    {
        self = this;
    }

    public void UpdateUI(int id, bool updateNum)
    {
        petId = id;
        levelLabel.text = "等级:" + Pet_Manager.GetPetLevel(id);
        expLabel.text = Pet_Manager.GetPetCurExp(id) + "/" + Pet_Manager.GetPetNeedExp(id);
        if (updateNum)
        {
            UpdateNum();
        }
    }

    public void UpdateNum()
    {
        for (int i = 0; i < fruitNum.Length; i++)
        {
            fruitNum[i].text = "" + GameRecordUtil.GetCurrency(fruits[i]);
        }
    }

    void Feed(int i)
    {
        musicManager.self.onClickBtn();
        if (Pet_Manager.GetPetLevel(petId) >= (int)PetLevel.MaxLevel)
        {
            UITipsShow.self.showAlertTip("宠物已满级");
        }
        else if (GameRecordUtil.GetCurrency(fruits[i]) > 0)
        {
            // The fruit is deducted before the exp is applied.
            GameRecordUtil.AddCurrency(fruits[i], -1);
            Pet_Panel.self.PetLevelUp(fruitExp[i]);
            UpdateUI(petId, true);
        }
        else
        {
            // The index tells the purchase panel which fruit to offer.
            pet_BuyApple.setBuyPanel(i);
            UIManager.instance.ShowPanel("apple_pay_panel", 1100);
        }
    }

    public void FeedApple()
    {
        Feed(0);
    }

    public void FeedOrange()
    {
        Feed(1);
    }

    public void FeedBanana()
    {
        Feed(2);
    }

    public void FeedWatermelon()
    {
        Feed(3);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("PetHatchPanel");
    }
}
