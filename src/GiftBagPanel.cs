/*
 * Shows one gift bag chosen by GiftType. SetGiftType loads its GiftConfig, switches the icon,
 * title, description and price, and stores the charge ID that ClickBuy pays with. For the all-role
 * bag it also runs a looping carousel of role cards: each step slides every card one slot, the
 * outgoing card fades and re-enters at slot 0, and the model of the newly selected card is shown.
 * OnClose resumes the running game when needed and reopens preWindow, and disabling the panel
 * stops and resets the carousel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
using ZPStudio;

/// <summary>
/// 表示不同的礼包
/// </summary>
public class GiftBagPanel : MonoBehaviour
{
    /// <summary>
    /// Values 1 to 4 index giftIcons and titleNames at value - 1; NULL has no icon.
    /// </summary>
    public enum GiftType
    {
        NULL,
        PetAll,         //宠物解锁礼包
        BearAll,        //全角色解锁
        BearMaster,     //大圣归来
        BearMechine,    //机甲熊二
    }

    public static GiftBagPanel self = null;

    public UILabel title;
    GameObject all;
    public GameObject[] giftIcons;

    public UILabel paycost;
    public UILabel payCostDes;
    private GiftConfig conf;

    private GiftType currType = GiftType.NULL;

    /// <summary>
    /// ClickBuy pays with this, and it keeps this default until SetGiftType assigns a config's
    /// payId.
    /// </summary>
    private ChargeID payID = ChargeID.Coins_10000;

    public UILabel giftDesc;
    string[] titleNames = new string[] { "宠物特价团购礼包", "全角色解锁礼包", "大圣归来特惠礼包", "机甲熊二满级礼包" };
    [HideInInspector]
    public GameObject preWindow;

    private int currPayCount = 10;


    #region   全角色解锁礼包的一个动画
    [Header("卡片列表")]
    public GameObject[] roleCardList;
    [Header("模型列表")]
    public GameObject[] roleModelList;
    /// <summary>
    /// Filled in Awake with each card's starting local position. The carousel places the selected
    /// card at slot 3 and treats slots 0 and 6 as the ends.
    /// </summary>
    [Header("卡片位置")]
    public List<Vector3> cardPosition;

    [Header("切换人物特效")]
    public GameObject BaoZhao;
    [Header("动画切换延迟")]
    public float delayTime = 3f;

    [Header("人物在特效后出现延迟")]
    public float roleShowTime;

    private int StartIndex = 0;

    private TweenAlpha alphaAni = null;

    private int curIndex;
    #endregion
    void Awake()
    {
        self = this;
        all = transform.FindChild("center").gameObject;
        RecordPosition();
    }

    void Update()
    {
        if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        {
            if (HongBaoDialog.Instance && HongBaoDialog.Instance.gameObject.activeSelf)
                return;
            OnClose();
        }
    }

    /// <summary>
    /// 设置礼包类型
    /// </summary>
    public void SetGiftType(GiftBagPanel.GiftType type)
    {
        GiftConfig giftConf = ConfigManager.Instance.GetGiftConfig(type);
        // The labels and icon are rewritten only when the config object changes, but for BearAll
        // the carousel restarts on every call.
        if (conf != giftConf)
        {
            if (currType != GiftType.NULL)
            {
                giftIcons[(int)currType - 1].SetActive(false);
            }
            conf = giftConf;
            currType = type;
            int index = (int)type - 1;
            giftIcons[index].SetActive(true);
            title.text = titleNames[index];
            payID = (ChargeID)conf.payId;
            // The config text stores line breaks as a backslash followed by n, which become real
            // newlines here.
            giftDesc.text = conf.giftdesc.Replace("\\n", "\n");
            UIManager.instance.ShowPayBtn(paycost, "立即购买", true);
            UIManager.instance.ShowPayText(payCostDes, string.Format("花费{0}即可购买", conf.price), 25);
        }
        if (currType == GiftType.BearAll)
        {
            WDebug.WLog("开始卡片移动");
            // Each opening starts the carousel from a random card.
            StartIndex = UnityEngine.Random.Range(0, roleCardList.Length);
            StartMove();
        }
    }

    public void UpdateCount()
    {
    }

    void OnEnable()
    {


    }

    public void ClickBuy()
    {
        TSingleton<PaymentManager>.Instance.StartPayment(payID, null, null, null);
    }

    public void OnClose()
    {
        // Returns to the running game view only when a player exists and the mission is neither
        // complete nor lost.
        if (PlayerControl.self != null && GameState.state != eGameState.mission_complete && GameState.state != eGameState.dead)
        {
            UIManager.instance.ShowPanel("game_running", 0, true);
        }
        if (preWindow != null)
        {
            // A death panel is not reactivated directly; DieOver3Panel is shown in its place.
            if (preWindow.GetComponent<DieOverPanel>() != null)
            {
                UIManager.instance.ShowPanel("DieOver3Panel", 0, true);
            }
            else
            {
                preWindow.SetActive(true);
            }
            preWindow = null;
        }
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        if (preWindow != null)
        {
            preWindow = null;
        }

        // Stops the carousel loop and tweens and restores card opacity, so the next BearAll
        // opening starts from opaque, stationary cards.
        ResetAni();
        BaoZhao.SetActive(false);
    }

    #region 全角色解锁礼包动画
    //设置模型显示
    private void SetModel(bool IsStart = false)
    {
        //解决模型是否第一次加载显示
        int tempIndex = curIndex;
        // Hides the card one slot after curIndex, wrapping from 6 back to 0.
        tempIndex++;
        if (tempIndex > 6)
        {
            tempIndex = 0;
        }
        roleCardList[tempIndex].SetActive(false);
        //完成状态
        if (!IsStart)
        {
            //叠加本次下标
            StartIndex++;
        }
        // Advances to the next card unless starting, wrapping at the card count; curIndex then
        // follows StartIndex.
        if (StartIndex == roleCardList.Length)
        {
            //显示条用的本次的模型
            StartIndex = 0;
        }
        //保存上次索引
        curIndex = StartIndex;
        for (int i = 0; i < roleCardList.Length; i++)
        {
            roleModelList[i].SetActive(!(i != curIndex));
        }
    }

    //卡片移动
    private void MoveCard()
    {
        //启动特效
        BaoZhao.SetActive(false);
        // Switching the effect off first makes it replay on every step.
        BaoZhao.SetActive(true);
        //所有模型隐藏
        for (int i = 0; i < roleCardList.Length; i++)
        {
            roleModelList[i].SetActive(false);
        }

        //所有卡片激活
        for (int i = 0; i < roleCardList.Length; i++)
        {
            roleCardList[i].SetActive(true);
            //上一个索引值
            int lastIndex = i - 1;
            if (lastIndex < 0)
            {
                lastIndex = roleCardList.Length - 1;
            }

            // Every card except the outgoing one tweens to the current position of the card before
            // it, so card i takes card i-1's slot and card 0 takes the last card's slot.
            if (i != GetLastIndex(curIndex))
            {
                roleCardList[i].transform.DOLocalMove(roleCardList[lastIndex].transform.localPosition, delayTime);
            }
            else
            {
                // The outgoing card fades to zero and slides 100 units past slot 6 in half the
                // step time; in the second half a card enters from 100 units left of slot 0 while
                // the fade plays back.
                alphaAni = UITweener.Begin<TweenAlpha>(roleCardList[i], this.delayTime);
                alphaAni.from = 1f;
                alphaAni.to = 0f;
                roleCardList[i].transform.DOLocalMove(cardPosition[6] + new Vector3(100f, 0, 0), this.delayTime / 2f).OnComplete(() =>
                {
                    // curIndex is read when the first half ends. DelayMove advances it after
                    // roleShowTime, so if roleShowTime is under half of delayTime, curIndex - 1
                    // names the card that just faded out.
                    int tempIndex = curIndex;
                    tempIndex--;
                    if (tempIndex < 0)
                    {
                        tempIndex = 6;
                    }
                    //位置重置
                    roleCardList[GetLastIndex(tempIndex)].transform.localPosition = new Vector3(cardPosition[0].x - 100f, cardPosition[0].y, cardPosition[0].z);
                    roleCardList[GetLastIndex(tempIndex)].transform.DOLocalMove(cardPosition[0], this.delayTime / 2f);
                    alphaAni.PlayReverse();
                });
            }
        }
    }

    //开始运动
    private void StartMove()
    {
        SetCardStartPosition();
        SetModel(true);
        StartCoroutine(DelayMove());
    }
    
    //设置卡片初始位置
    private void SetCardStartPosition()
    {
        //转动的时候显示模型是第一个
        int newStartIndex = StartIndex;
        // Places card StartIndex at slot 3 and each following card one slot lower, wrapping both
        // indexes. With StartIndex 5, cards 5, 6, 0 and 1 take slots 3 to 0, and cards 2, 3 and 4
        // take slots 6, 5 and 4.
        int tempPosIndex = 3;
        for (int i = 0; i < 7; i++)
        {
            if (newStartIndex == cardPosition.Count)
            {
                newStartIndex = 0;
            }
            if (tempPosIndex == -1)
            {
                tempPosIndex = cardPosition.Count - 1;
            }
            roleCardList[newStartIndex].transform.localPosition = cardPosition[tempPosIndex];
            newStartIndex++;
            tempPosIndex--;
        }
    }

    /// <summary>
    /// Each step moves the cards, swaps the model after roleShowTime, waits delayTime and then
    /// starts a fresh copy of itself; the loop ends only when ResetAni calls StopAllCoroutines.
    /// </summary>
    IEnumerator DelayMove()
    {
        //完成卡片移动
        MoveCard();
        //切换模型显示
        yield return new WaitForSeconds(roleShowTime);
        SetModel(false);
        //递归（保证先切换模型）
        yield return new WaitForSeconds(delayTime);
        StartCoroutine(DelayMove());
    }

    //初始化所有物体位置到列表
    private void RecordPosition()
    {
        for (int i = 0; i < roleCardList.Length; i++)
        {
            // Appends to the list, so any entries set in the inspector stay ahead of the recorded
            // positions.
            cardPosition.Add(roleCardList[i].transform.localPosition);
        }
    }

    //获得index = 6的索引值
    private int GetLastIndex(int curIndex)
    {
        // Maps an index to the card four ahead, modulo seven: 0 gives 4, 2 gives 6, 3 gives 0 and
        // 6 gives 3.
        if (curIndex < 3)
        {
            return curIndex + 4;
        }
        else
        {
            return curIndex - 3;
        }
    }

    private void ResetAni()
    {
        StopAllCoroutines();
        for (int i = 0; i < roleCardList.Length; i++)
        {
            // Kills the DOTween moves and fades, then sets the alpha tween's value and target to 1
            // so every card is fully visible again.
            roleCardList[i].transform.DOKill();
            if (roleCardList[i].GetComponent<TweenAlpha>() != null)
            {
                roleCardList[i].GetComponent<TweenAlpha>().DOKill();
                roleCardList[i].GetComponent<TweenAlpha>().value = 1f;
                roleCardList[i].GetComponent<TweenAlpha>().to = 1f;
            }
        }
    }
    #endregion
}
