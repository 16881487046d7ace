/*
 * Runs the fruit purchase popup. The static panelIndex, set through setBuyPanel before the object
 * is enabled, chooses which of four sub-panels is visible and which fruit, amount and coin price
 * buyApple applies. OnEnable shows that sub-panel and replays the open tweens with the inspector's
 * from-values and duration. A purchase spends coins, grants the fruit, refreshes the feeding and
 * pet panels if present, and closes; without enough coins it opens the coin purchase instead.
 */
using UnityEngine;

public class pet_BuyApple : MonoBehaviour {

    #region  UI引用
    public GameObject appleBuy;
    public GameObject center;
    public GameObject backGrand;
    public GameObject buttonBuy;
    public Vector3 rotationFrom;
    public Vector3 scaleFrom;
    public float alphaFrom;
    public float duration;
    public GameObject[] panel;
    public UILabel coinNum;
    #endregion

    /// <summary>
    /// Static so callers can set it before the popup's OnEnable reads it; buyApple handles 0 to 3.
    /// </summary>
    public static int panelIndex = 0;

	void Start () {

	
	}
    /// <summary>
    /// The coin label is rewritten every frame, so it follows coin changes made anywhere.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (HongBaoDialog.Instance != null && HongBaoDialog.Instance.gameObject.activeSelf)
            {
                return;
            }
            close();
        }
        coinNum.text = "" + GameRecordUtil.GetCurrency(UICurrencyType.Coin);
    }
    void OnEnable()
    {
        setPanel();
        setTweenValue();
        playTween();
    }
    /// <summary>
    /// Index to item, amount and coin price: 0 is apple 50 for 1000, 1 is orange 20 for 2000, 2 is
    /// banana 20 for 4000, and 3 is watermelon 10 for 10000; other indices do nothing.
    /// </summary>
    public void buyApple()
    {
        switch (panelIndex)
        {
            case 0:
               
                startPay(UICurrencyType.Tools1_Apple,50, 1000);
                break;
            case 1:
             
                startPay(UICurrencyType.Tools5_Orange, 20, 2000);
                break;
            case 2:
             
                startPay(UICurrencyType.Tools6_Banana, 20, 4000);
                break;
            case 3:
                startPay(UICurrencyType.Tools7_Watermelon, 10, 10000);
                break;
            default:
                break;
        }

    }
    /// <summary>
    /// Coins are charged with the item type as the third argument, then the item is added. The
    /// check allows equality, so exactly 1000 coins buys panel 0.
    /// </summary>
    private void startPay(UICurrencyType type, int num, int coin)
    {
               if (GameRecordUtil.GetCurrency(UICurrencyType.Coin) >= coin)
               {
                   GameRecordUtil.AddCurrency(UICurrencyType.Coin, -coin, type);
                   GameRecordUtil.AddCurrency(type, +num, UICurrencyType.None);

                   showTips(type);
                   //喂养界面 刷新数量
                   var hatchPanel = UIManager.instance.GetPanel("PetHatchPanel");
                   // The hatch panel is refreshed whenever it exists, active or not, while the pet
                   // panel is refreshed only while active.
                   if (hatchPanel != null)
                   {
                       PetHatchPanel.self.UpdateNum();
                   }
                   var panel = UIManager.instance.GetPanel("PetPanel_W");
                   if (panel != null && panel.activeSelf)
                   {
                       Pet_Panel p = panel.GetComponent<Pet_Panel>();
                       p.UpdateCoinNum();
                   }
                   close();

               }
               else
               {
                   GameRecordUtil.BuyCurrency(UICurrencyType.Coin, 10000);
               }
    }
    public void showTips(UICurrencyType type)
    {
        switch (type)
        {
            case UICurrencyType.Tools1_Apple:
                UITipsShow.self.showAlertTip("恭喜你获得菠萝x50");
                break;
            case UICurrencyType.Tools5_Orange:
                UITipsShow.self.showAlertTip("恭喜你获得草莓x20");
                break;
            case UICurrencyType.Tools6_Banana:
                UITipsShow.self.showAlertTip("恭喜你获得香蕉x20");
                break;
            case UICurrencyType.Tools7_Watermelon:
                UITipsShow.self.showAlertTip("恭喜你获得西瓜x10");
                break;
        }
    }
    /// <summary>
    /// Hides the buy button and the popup, and clears the isApplePay flag that Pet_Panel.OnApplePay
    /// sets.
    /// </summary>
    public void close()
    {
        buttonBuy.SetActive(false);
        UIManager.instance.HidePanel("apple_pay_panel");
        Pet_Panel.self.isApplePay = false;
        
    }

    /// <summary>
    /// Runs before playTween so the tween resets start from the new from-values.
    /// </summary>
    private void setTweenValue()
    {
        center.GetComponent<TweenRotation>().from = rotationFrom;
        center.GetComponent<TweenScale>().from = scaleFrom;
        backGrand.GetComponent<TweenAlpha>().from = alphaFrom;
        center.GetComponent<TweenRotation>().duration = duration;
        center.GetComponent<TweenScale>().duration = duration;
        backGrand.GetComponent<TweenAlpha>().duration = duration;
    }
    private void playTween()
    {
        center.GetComponent<TweenScale>().ResetToBeginning();
        center.GetComponent<TweenScale>().Play();
        center.GetComponent<TweenRotation>().ResetToBeginning();
        center.GetComponent<TweenRotation>().Play();
        backGrand.GetComponent<TweenAlpha>().ResetToBeginning();
        backGrand.GetComponent<TweenAlpha>().Play();
    }
    public void showButton()
    {
        buttonBuy.SetActive(true);
        buttonBuy.GetComponent<TweenScale>().ResetToBeginning();
        buttonBuy.GetComponent<TweenScale>().Play();
    }
    public void resetButton()
    {
       buttonBuy.transform.localScale = new Vector3(1, 1, 1);
    }
    /// <summary>
    /// Shows only sub-panel panelIndex; the panel array needs at least four entries.
    /// </summary>
    public void setPanel()
    {
        for (int i = 0; i < 4; i++)
        {
            panel[i].SetActive(i == panelIndex);
        }
    }

    public static void setBuyPanel(int i)
    {
        panelIndex = i;
    }
    /// <summary>
    /// Keys 1, 2, 3 and 10 check apple, orange, banana and watermelon counts against need; any
    /// other key returns false.
    /// </summary>
    public bool JuageNum(int i, int need)
    {
        switch (i)
        {
            case 1:
                return GameRecordUtil.GetCurrency(UICurrencyType.Tools1_Apple) >= need;
            case 2:
                return GameRecordUtil.GetCurrency(UICurrencyType.Tools5_Orange) >= need;
            case 3:
                return GameRecordUtil.GetCurrency(UICurrencyType.Tools6_Banana) >= need;
            case 10:
                return GameRecordUtil.GetCurrency(UICurrencyType.Tools7_Watermelon) >= need;
            default:
                return false;
        }
    }
    /// <summary>
    /// Hides the buy button so each opening starts without it until showButton runs.
    /// </summary>
    void OnDisable()
    {
        buttonBuy.SetActive(false);
    }
}
