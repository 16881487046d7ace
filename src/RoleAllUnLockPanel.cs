/*
 * Shows a modal offer to unlock all roles. Opening it pauses the game and scales the content in;
 * closing restores time and returns to the window recorded in preWindow.
 */
using UnityEngine;


//全部解锁界面
public class RoleAllUnLockPanel : MonoBehaviour {

    public GameObject all;
    /// <summary>
    /// 上一个窗口，通常是指上一个窗口中包含着本面板
    /// </summary>
    public GameObject preWindow;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnClose()
    {
        musicManager.self.onClickBtn();
        gameObject.SetActive(false);
        Time.timeScale = 1;

        if (preWindow != null)
        {
            // A death-over screen is not reactivated; DieOver3Panel is shown in its place.
            if (preWindow.GetComponent<DieOverPanel>() != null)
            {
                UIManager.instance.ShowPanel("DieOver3Panel");
            }
            else
            {
                preWindow.SetActive(true);
            }
            // Cleared so a later close does not reopen the same window.
            preWindow = null;
        }
    }
    
    void OnEnable()
    {
        Time.timeScale = 0;
        all.transform.localScale = .15f * Vector3.one;
        TweenScale.Begin(all, .5f, Vector3.one);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is ignored while the HongBao dialog is visible.
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            OnClose();
        }
    }
    /// <summary>
    /// 购买按钮
    /// </summary>
    public void OnBuy()
    {
        PayAllHerosLevelUp();
    }

    ///<summary>
    ///全部解锁
    /// </summary>
    private void PayAllHerosLevelUp()
    {
        musicManager.self.onClickBtn();
        // The payment is started without callbacks, so this method does not close the panel
        // itself.
        ZPStudio.TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.AllRoleUnlock, null, null, null);         
    }
    public void AllRolesBuyCallback(bool isSuccess = true)
    {
        OnClose();
    }
}
