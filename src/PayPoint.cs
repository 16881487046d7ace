/*
 * Holds only inspector references and has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// 选人界面的购买按钮组
/// </summary>
public class PayPoint : MonoBehaviour
{
    public UIButton LevelAdd;
    public UIButton LevelFull;
    public UIButton BuyRole;
    public UILabel buyCost;
}
