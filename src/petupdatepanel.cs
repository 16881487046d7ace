/*
 * Sells the first pet the player lacks for diamonds. OnEnable picks that pet and its price, and
 * OnBuy spends the price and sets the pet to level 1, or opens the diamond purchase when the spend
 * fails. OnClose reactivates the calling window once.
 */
using UnityEngine;

/// <summary>
/// 宠物购买界面（变强）：用钻石买下一只未拥有的宠物
/// </summary>
public class petupdatepanel : MonoBehaviour
{
    public GameObject preWindow;
    public UILabel petName;
    public UILabel costLabel;

    int[] petValue = new int[8] { 10, 100, 50, 40, 150, 80, 30, 160 };
    int petId;

    void OnEnable()
    {
        // Leaves petId at the first id from 1 with level 0; with pets 1 and 2 owned, it is 3.
        for (petId = 1; petId < 8 && Pet_Manager.GetPetLevel(petId) > 0; petId++)
        {
        }
        petName.text = ConfigManager.Instance.GetPetConfig(petId, 1).name;
        // The price is petValue at GetPetUnlockNum(), so a return of 2 gives 50.
        costLabel.text = "" + petValue[Pet_Manager.GetPetUnlockNum()];
    }

    public void OnBuy()
    {
        musicManager.self.onClickBtn();
        if (GameRecordUtil.CostCurrency(UICurrencyType.Diamond, petValue[Pet_Manager.GetPetUnlockNum()], (UICurrencyType)(28 + petId)))
        {
            Pet_Manager.SetPetLevel(petId, 1);
            OnClose();
        }
        else
        {
            GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true, null, false, 28 + petId);
        }
    }

    public void OnClose()
    {
        if (preWindow != null)
        {
            preWindow.SetActive(true);
            preWindow = null;
        }
        UIManager.instance.HidePanel("PetBuyPanel");
    }
}
