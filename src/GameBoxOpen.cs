/*
 * Runs the chest-opening panel. On enable it scales in, shows the chest count and a coin price of
 * 50 per chest for at most three chests, and arms the box animation. ClickOpenBox spends coins for
 * boxNum chests, also capped at three, then flips the Animator bools and lowers the chest count;
 * if the spend fails it opens a coin purchase instead. OnJump closes the panel after a short
 * delay, then shows either the player level-up panel or the game-complete buttons.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using ZPStudio;

public class GameBoxOpen : MonoBehaviour
{
    public GameObject BoxEff;
    public GameObject BuyOpen;
    public GameObject box;
    public UILabel money;
    public int boxNum;
    public GameObject forwardButton;
    public UILabel num;
    public AudioSource audio;

    Animator animators;
    GameObject all;


    /// <summary>
    /// Animator parameter hashes are computed once and passed to BoxControl in Start.
    /// </summary>
    int Open = Animator.StringToHash("open");
    int Opening = Animator.StringToHash("opening");
    int close = Animator.StringToHash("close");

    void Awake()
    {
        all = transform.FindChild("all").gameObject;
    }
    void Start()
    {
        animators = BoxEff.transform.parent.GetComponentInChildren<Animator>();
        BoxEff.transform.parent.GetComponent<BoxControl>().SetAni(BoxEff, animators, Opening, close);
    }
    void OnEnable()
    {
        // The shown price comes from the chest record: 5 chests show 150, 2 chests show 100.
        int cost = Mathf.Min(TSingleton<TmpRecordMgr>.Instance.playerStat.Chest, 3) * 50;
        money.text = "" + cost;
        if (num != null)
        {
            num.gameObject.SetActive(true);
            num.text = "X" + TSingleton<TmpRecordMgr>.Instance.playerStat.Chest;
        }
        all.transform.localScale = Vector3.one*0.1f;
        TweenScale.Begin(all , 0.2f, Vector3.one);
        BuyOpen.SetActive(true);
        // On first activation OnEnable runs before Start, while animators is still unset, which is
        // why it is checked.
        if (animators != null)
        {
            animators.SetBool(close, true);
        }
        audio.Play();
    }
    void Update()
    {
        // Hides the box effect once the Animator is heading into the stand state.
        if (animators.GetNextAnimatorStateInfo(0).IsName("stand") && BoxEff.activeSelf)
        {
            BoxEff.SetActive(false);
        }
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            if (HongBaoDialog.Instance && HongBaoDialog.Instance.gameObject.activeSelf)
                return;
            OnClose();
        }
    }
    public void ClickOpenBox()
    {
        musicManager.self.onClickBtn();
        audio.Stop();
        // The cost is 50 coins per chest for at most three chests: boxNum 4 costs 150 and removes
        // three chests from the record.
        boxNum = boxNum > 3 ? 3 : boxNum;
        if (GameRecordUtil.CostCurrency(UICurrencyType.Coin, 50 * boxNum, UICurrencyType.BoxOpen))
        {

            animators.SetBool(Opening, true);
            animators.SetBool(close, false);
            BuyOpen.SetActive(false);
            if (num != null)
            {
                num.gameObject.SetActive(false);
            }
            TSingleton<TmpRecordMgr>.Instance.playerStat.Chest -= boxNum;
        }
        else
        {
            TSingleton<PaymentManager>.Instance.StartPayment(ChargeID.Coins_10000, null, null, null);
        }
    }

    public void OnClose()
    {
        // Closing is ignored while the box is opening, because BuyOpen is hidden then.
        if (!BuyOpen.activeSelf)
        {
            return;
        }
        audio.Stop();
        if (UIManager.instance.GetPanel("game_BoxOpen") != null)
        {
            BoxControl b = transform.GetComponentsInChildren<BoxControl>(true)[0];
            b.BoxClose();
        }
    }
    public void OnJump()
    {
        // Started by name so that OnDisable can stop it by name.
        StartCoroutine("CloseDelay");
    }
    private IEnumerator CloseDelay()
    {
        yield return new WaitForSeconds(0.2f);
        GameCompletePanel.self.addedExp = true;
        
        gameObject.SetActive(false);

        //等级提升
        if (PlayerUpdate.IsPlayerUpdate(GameRecordUtil.GetInt(RecordID.PlayerLevel)))
        {
            // A level-up takes priority; the complete panel's buttons show only when no level-up
            // is due.
            GameRecordUtil.AddPlayLevel();
            UIManager.instance.ShowPanel("game_update", 0, true);
        }
        else if (UIManager.instance.GetPanel("game_COMPLETE") != null)
        {
            GameCompletePanel.self.showButton();
        }
    }

    void OnDisable()
    {
        StopCoroutine("CloseDelay");
    }
    public void setBoxNum(int num)
    {
        boxNum = num;
        if (box != null)
        {
            box.GetComponent<BoxControl>().setBoxCount(num);
        }

    }
    public void changeButton()
    {
        forwardButton.SetActive(true);
    }
    public void goToPetPanel()
    {
        UIManager.instance.Back2MainUI(UIID.Role_Panel, false);
        RoleRelatePanel.self.Guide.SetActive(true);
    }
}
