/*
 * Holds sprite references set in the inspector and has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// 角色属性图标：等级星星和血量爱心
/// </summary>
public class RoleProperty : MonoBehaviour
{
    public UISprite[] levels;
    public UISprite[] lives;
}
