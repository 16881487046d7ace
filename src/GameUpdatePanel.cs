/*
 * On each enable shows the new player level and the reward row for the level just left, and adds
 * each reward to the save; closing hides the panel and shows the completion buttons.
 */
using UnityEngine;

/// <summary>
/// 玩家升级提示：显示新等级与升级奖励并发放，关闭后显示结算按钮
/// </summary>
public class GameUpdatePanel : MonoBehaviour
{
    public UILabel levelLabel;
    // 金币、钻石、菠萝、草莓、香蕉、西瓜
    public UILabel[] rewardLabels;

    // 水果与关卡结算的水果记录相同（菠萝记在苹果，草莓记在橘子）
    static readonly UICurrencyType[] rewardTypes = { UICurrencyType.Coin, UICurrencyType.Diamond, UICurrencyType.Tools1_Apple,
        UICurrencyType.Tools5_Orange, UICurrencyType.Tools6_Banana, UICurrencyType.Tools7_Watermelon };

    void OnEnable()
    {
        int level = GameRecordUtil.GetInt(RecordID.PlayerLevel);
        levelLabel.text = "" + level;
        // 刚完成的升级一行（升级前的等级）
        PlayUpdateData data = PlayerUpdate.GetData(level - 1);
        string[] counts = { data.gold, data.diamond, data.pineapple, data.strawberry, data.banana, data.watermelon };
        // rewardLabels needs at least six entries, in the same order as rewardTypes.
        for (int i = 0; i < counts.Length; i++)
        {
            rewardLabels[i].text = counts[i];
            // Counts must be integer text, or int.Parse throws; every enable adds the rewards
            // again.
            GameRecordUtil.AddCurrency(rewardTypes[i], int.Parse(counts[i]));
        }
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("game_update");
        GameCompletePanel.self.showButton();
    }
}
