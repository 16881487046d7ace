/*
 * Handles one pet entry in the pet list: it shows the name, lock and selection, forwards clicks to
 * whichever pet panel is open, and runs the timed treasure search. Search state lives in
 * Pet_Manager's grid stat plus a start time saved in PlayerPrefs as DateTime ticks, so a search
 * continues across restarts. Update polls this every frame and switches to searchFinish once
 * searchSeconds have passed. Speed-up spends coins to finish at once. Finishing rolls a weighted
 * reward from the pet's PetReward row and returns the grid to normal.
 */
using UnityEngine;

/// <summary>
/// 宠物列表项：选择、寻宝、升级
/// </summary>
public class PetChooseGrid : MonoBehaviour
{
    public int petId;
    public GameObject foreGround;
    public GameObject lockObj;
    public GameObject chooseObj;
    public UILabel nameLabel;
    public int searchSeconds = 3600;

    public void SetGridData(PetXmlData data)
    {
        nameLabel.text = data.name;
        // Level 0 means the pet is not owned.
        lockObj.SetActive(Pet_Manager.GetPetLevel(petId) == 0);
        chooseObj.SetActive(Pet_Manager.GetCurPet() == petId);
    }

    public void OnClick()
    {
        // Either pet panel may be the one open, so both are checked.
        if (PetPanelManager.instance != null)
        {
            PetPanelManager.curPetID = petId;
            PetPanelManager.instance.UpdateUI();
        }
        if (Pet_Panel.self != null)
        {
            Pet_Panel.self.petShowIndex = petId;
            Pet_Panel.self.OnChangePet(ConfigManager.Instance.GetPetConfig(petId, Pet_Manager.GetPetLevel(petId)));
        }
    }

    void Update()
    {
        if (Pet_Manager.GetGridStat(petId) != PetGridStat.searching)
        {
            return;
        }
        long start;
        // If the key is missing or cannot be parsed, start stays 0. The elapsed time then exceeds
        // the limit and the search finishes on the next check.
        long.TryParse(PlayerPrefs.GetString("isSearchTime" + petId), out start);
        // The int-by-long product is computed as a long. The default of 3600 seconds is
        // 36,000,000,000 ticks.
        if (System.DateTime.Now.Ticks - start >= searchSeconds * System.TimeSpan.TicksPerSecond)
        {
            Pet_Manager.SetGridStat(petId, PetGridStat.searchFinish);
            Refresh();
        }
    }

    public void OnSearchStart()
    {
        PlayerPrefs.SetString("isSearchTime" + petId, System.DateTime.Now.Ticks.ToString());
        Pet_Manager.SetGridStat(petId, PetGridStat.searching);
        Refresh();
    }

    public void OnSpeedUp()
    {
        // If the coins cannot be spent, the coin purchase of 10000 opens instead.
        if (GameRecordUtil.CostCurrency(UICurrencyType.Coin, int.Parse(Reward().needGold), UICurrencyType.PetXunBaoJiaSu))
        {
            Pet_Manager.SetGridStat(petId, PetGridStat.searchFinish);
            Refresh();
        }
        else
        {
            GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000);
        }
    }

    public void OnSearchFinish()
    {
        PetReward reward = Reward();
        // The int overload excludes the upper bound, so roll is 0–99.
        int roll = Random.Range(0, 100);
        int i = 0;
        // Subtracts each weight until roll goes negative. With chance {50, 30, 20} and roll 65:
        // 65−50=15, then 15−30<0, so i=1. The last entry is the fallback when the earlier weights
        // are exhausted.
        while (i < reward.chance.Length - 1 && (roll -= int.Parse(reward.chance[i])) >= 0)
        {
            i++;
        }
        // rewardType holds enum values as text. num[i] is the amount granted.
        GameRecordUtil.AddCurrency((UICurrencyType)int.Parse(reward.rewardType[i]), int.Parse(reward.num[i]), UICurrencyType.PetXunBao);
        Pet_Manager.SetGridStat(petId, PetGridStat.normal);
        Refresh();
    }

    public void OnLevelUP(int exp)
    {
        // The model is reloaded only when the level actually changed. The exp display is refreshed
        // either way.
        bool levelUp = Pet_Manager.PetLevelUP(petId, exp);
        Pet_Panel.self.UpdatePetGrid(petId);
        if (levelUp)
        {
            Pet_Panel.self.OnChangePet(ConfigManager.Instance.GetPetConfig(petId, Pet_Manager.GetPetLevel(petId)), true);
        }
    }

    PetReward Reward()
    {
        // The reward table is loaded on first need.
        if (Pet_Manager.petReward.Count == 0)
        {
            Pet_Manager.ReadRewardXml();
        }
        return Pet_Manager.findRewardInfo(petId);
    }

    void Refresh()
    {
        if (Pet_Panel.self != null)
        {
            Pet_Panel.self.UpdateUIButton();
            Pet_Panel.self.UpdateCoinNum();
        }
    }
}
