using UnityEngine;

/// <summary>
/// 游戏运行界面（game_running）：金币、弹药、血量与按钮
/// </summary>
public class PlayPanel : MonoBehaviour
{
    public static PlayPanel self;
    public UILabel coinLabel;
    public UILabel nutLabel;
    public UILabel bloodLabel;
    public GameObject attackEffect;
    public GameObject throwButton;
    public GameObject BtnRideAttack;

    void Awake()
    {
        self = this;
    }

    void OnEnable()
    {
        UpdateUI();
        UpdateBlood();
    }

    public void UpdateUI()
    {
        coinLabel.text = "X " + GameRecordUtil.GetCurrency(UICurrencyType.Coin);
        nutLabel.text = "X " + TmpRecordMgr.Instance.playerStat.NutCount;
    }

    public void UpdateBlood(bool isHurt = false)
    {
        if (PlayerControl.self != null)
        {
            bloodLabel.text = "X " + PlayerControl.self.UIHP;
        }
    }

    public void initBtnEnable()
    {
        throwButton.SetActive(!RiderManager.instance.IsRidering);
        BtnRideAttack.SetActive(RiderManager.instance.IsRidering);
    }
}
