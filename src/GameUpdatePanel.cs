using UnityEngine;

/// <summary>
/// 玩家升级提示：显示新等级，关闭后显示结算按钮
/// </summary>
public class GameUpdatePanel : MonoBehaviour
{
    public UILabel levelLabel;

    void OnEnable()
    {
        levelLabel.text = "" + GameRecordUtil.GetInt(RecordID.PlayerLevel);
    }

    public void OnClose()
    {
        UIManager.instance.HidePanel("game_update");
        GameCompletePanel.self.showButton();
    }
}
