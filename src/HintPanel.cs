/*
 * Shows a first hint each time the guide panel is enabled, then after StayTime swaps to a second
 * hint and disables the background collider. On iPhone the sequence starts three seconds later.
 * Closing hides the panel and may show the cover gift.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 引导界面
/// </summary>
public class HintPanel : MonoBehaviour
{
    [Header("是否打开当前界面")]
    public bool IsOpen;
    [Header("停滞时间")]
    public float StayTime = 2.0f;
    public GameObject Bg;
    public GameObject Center_1;
    public GameObject Center_2;

    void OnEnable()
    {
        StartCoroutine(ShowHint());
    }

    /// <summary>
    /// 点击关闭
    /// </summary>
    public void ClickClose()
    {
        UIManager.instance.HidePanel(UIID.HintPanel);
        if (UIManager.isShowGiftInCover)
        {
            ShowGiftManager.ShowGift("封面");
        }
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    public static void Show()
    {
        UIManager.instance.ShowPanel(UIID.HintPanel, 1500);
    }
    private IEnumerator ShowHint()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            yield return new WaitForSeconds(3.0f);
        }
        Center_1.SetActive(true);
        yield return new WaitForSeconds(StayTime);
        // The collider on Bg is turned off only after the first hint's wait has finished.
        Bg.GetComponent<BoxCollider>().enabled = false;
        Center_1.SetActive(false);
        Center_2.SetActive(true);
    }
}
