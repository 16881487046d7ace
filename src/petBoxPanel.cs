using UnityEngine;


public class petBoxPanel : MonoBehaviour
{
    public GameObject BoxEff;
    Animator animators;
    int animsParam;
    int animsParam1;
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

    public void SetAni(GameObject obj, Animator anim, int temp, int close)
    {
        BoxEff = obj;
        animators = anim;
        animsParam = temp;
        animsParam1 = close;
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
        animators.SetBool(animsParam1, true);
        if (UIManager.instance.GetPanel("game_BoxOpen2"))
        {
            GameBoxOpen boxopen = UIManager.instance.GetPanel("game_BoxOpen2").GetComponent<GameBoxOpen>();
            boxopen.OnJump();
        }
    }
}
