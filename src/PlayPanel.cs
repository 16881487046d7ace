/*
 * Runs the in-game HUD. Labels refresh on enable and on request. The button handlers forward to
 * PlayerControl.self and expect it to exist. Update checks every frame for the dead state and
 * swaps in the death panel. self is set in Awake.
 */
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
        // Coins come from the saved record, while the nut count comes from the per-level temporary
        // record.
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
        // Exactly one of the two attack buttons shows, depending on whether the player is riding.
        throwButton.SetActive(!RiderManager.instance.IsRidering);
        BtnRideAttack.SetActive(RiderManager.instance.IsRidering);
    }

    void Update()
    {
        // 角色死亡：收起本界面，打开死亡结算
        if (PlayerControl.self != null && GameState.state == eGameState.dead)
        {
            UIManager.instance.HidePanel("game_running", false);
            UIManager.instance.ShowPanel("DieOver3Panel", 0, true);
        }
    }

    // 按钮：NGUI按钮调用本面板的方法
    public void OnJump()
    {
        if (PlayerControl.self.isCanJumpOrThrow())
        {
            // Requests a jump by setting wantedJumpTime, only when a jump is currently allowed.
            PlayerControl.self.wantedJumpTime = 0.2f;
        }
    }

    public void OnAttack()
    {
        PlayerControl.self.ApplyAttack();
    }

    public void OnThrow()
    {
        PlayerControl.self.ApplyThrow();
    }

    public void OnRideAttack()
    {
        PlayerControl.self.DoLickingTongue();
    }

    /// <summary>
    /// 上浮按钮：按住时上浮，松开下落
    /// </summary>
    public void OnFly(bool isPressed)
    {
        PlayerControl.self.flight.isFlightPressed = isPressed;
    }
}
