using UnityEngine;

/// <summary>
/// 死亡结算界面（DieOver3Panel）
/// </summary>
public class DieOverPanel2 : MonoBehaviour
{
    public GameObject SuperGift;
}
