/*
 * Drives a box-opening panel. The caller passes the effect object, Animator and parameter ids
 * through SetAni, which must run before BoxOpenEff or BoxClose use them. Closing hides the effect
 * and gift, sets the close parameter on the Animator and tells the game_BoxOpen2 panel, if it is
 * pooled, to jump on.
 */
using UnityEngine;


public class petBoxPanel : MonoBehaviour
{
    public GameObject BoxEff;
    Animator animators;
    int openParam;
    int closeParam;
    public GameObject GiftParent;
    public AudioClip openBox;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        GiftParent.SetActive(false);
    }

    public void SetAni(GameObject obj, Animator anim, int open, int close)
    {
        BoxEff = obj;
        animators = anim;
        openParam = open;
        closeParam = close;
    }

    public void BoxOpenEff()
    {
        // 播放音效
        NGUITools.PlaySound(openBox, GameRecordUtil.EffectVolumn);
        BoxEff.SetActive(true);
    }

    public void ShowGift()
    {
    }

    public void BoxClose()
    {
        BoxEff.SetActive(false);
        GiftParent.SetActive(false);
        animators.SetBool(closeParam, true);
        if (UIManager.instance.GetPanel("game_BoxOpen2"))
        {
            GameBoxOpen boxopen = UIManager.instance.GetPanel("game_BoxOpen2").GetComponent<GameBoxOpen>();
            boxopen.OnJump();
        }
    }
}
