using UnityEngine;

/// <summary>
/// 地形块的类型
/// </summary>
public class Box : MonoBehaviour
{
    public BoxType type;
}
