using UnityEngine;

/// <summary>
/// 货币数量显示
/// </summary>
public class GoodsShow : MonoBehaviour
{
    public UILabel Diamond;
    public UILabel Coin;
}
