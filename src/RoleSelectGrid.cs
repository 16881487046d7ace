/*
 * Cell for one hero: CreateGridData shows its head sprite, and a click switches to that hero and
 * closes RoleSelectPanel. The panel's isClick flag blocks repeat clicks while it is set.
 */
using UnityEngine;

/// <summary>
/// 关卡内换角色的格子
/// </summary>
public class RoleSelectGrid : MonoBehaviour
{
    HeroData hero;

    public void CreateGridData(HeroData data)
    {
        hero = data;
        GetComponentInChildren<UISprite>().spriteName = data.headImage;
    }

    void OnClick()
    {
        if (RoleSelectPanel.Instance.isClick)
        {
            return;
        }
        RoleSelectPanel.Instance.isClick = true;
        RoleSelectPanel.Instance.chooseId = hero.heroId;
        InitPlayer.ChangeRole(hero.heroId);
        RoleSelectPanel.Instance.OnClose();
    }
}
