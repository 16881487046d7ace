/*
 * Holds inspector values for the magnet pickup, the invincibility fade and the combo sounds.
 */
using UnityEngine;

/// <summary>
/// 角色配置（Resources/config/Player）
/// </summary>
public class PlayerConfig : MonoBehaviour
{
    public float magnetLastTime;
    public float magnetRadius;
    public LayerMask magnetLayer;
    public float invincibleFadeTime;
    public AudioClip[] comboSounds;
}
