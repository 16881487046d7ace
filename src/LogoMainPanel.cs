using UnityEngine;

/// <summary>
/// 封面：打开时显示引导，点击进入主界面
/// </summary>
public class LogoMainPanel : MonoBehaviour
{
    void OnEnable()
    {
        HintPanel.Show();
    }

    /// <summary>
    /// 点击封面
    /// </summary>
    public void OnClick()
    {
        UIManager.instance.Back2MainUI(UIID.Role_Panel);
    }
}
