/*
 * Each HideAndShow call flips every direct child's active state, so a shown child and a hidden
 * child swap.
 */
using UnityEngine;

/// <summary>
/// 礼包界面的角色模型：轮流显示子物体
/// </summary>
public class SpecialRole : MonoBehaviour
{
    void HideAndShow()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(!child.gameObject.activeSelf);
        }
    }
}
