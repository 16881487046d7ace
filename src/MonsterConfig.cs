/*
 * Holds inspector data: the big coin prefab and its position offset.
 */
using UnityEngine;

/// <summary>
/// 怪物配置（Resources/config/MonsterConfig）
/// </summary>
public class MonsterConfig : MonoBehaviour
{
    public GameObject bigCoin;
    public Vector3 bigCoinShift;
}
