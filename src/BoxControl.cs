/*
 * Shows the end-of-level chest count and closes the chest; SetAni must run before BoxClose, since
 * BoxClose uses the effect and animator it stores.
 */
using UnityEngine;

/// <summary>
/// 关卡结束宝箱：数量显示与关闭
/// </summary>
public class BoxControl : MonoBehaviour
{
    public GameObject[] boxes;
    GameObject BoxEff;
    Animator animators;
    int closeParam;

    public void SetAni(GameObject obj, Animator anim, int open, int close)
    {
        BoxEff = obj;
        animators = anim;
        closeParam = close;
        // 宠物宝箱：同一参数交给旁边的 petBoxPanel
        petBoxPanel pet = GetComponent<petBoxPanel>();
        if (pet != null)
        {
            // The open parameter is not kept here; only the petBoxPanel receives it.
            pet.SetAni(obj, anim, open, close);
        }
    }

    public void setBoxCount(int count)
    {
        for (int i = 0; i < boxes.Length; i++)
        {
            // Only the first count boxes stay active: count 2 of 3 shows boxes 0 and 1, and any
            // count at or above the length shows them all.
            boxes[i].SetActive(i < count);
        }
    }

    public void BoxClose()
    {
        BoxEff.SetActive(false);
        animators.SetBool(closeParam, true);
        GetComponentInParent<GameBoxOpen>().OnJump();
    }
}
