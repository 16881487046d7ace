using UnityEngine;

/// <summary>
/// 死亡结算界面
/// </summary>
public class DieOverPanel : MonoBehaviour
{
}
