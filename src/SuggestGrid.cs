/*
 * Stores one suggestion config, shows its icon, and on click asks SuggestsPanel to focus this
 * cell.
 */
using UnityEngine;

/// <summary>
/// 推荐购买的格子
/// </summary>
public class SuggestGrid : MonoBehaviour
{
    public SuggestsConfig config;
    public UISprite icon;

    public void SetData(SuggestsConfig data)
    {
        config = data;
        icon.spriteName = data.icon;
    }

    void OnClick()
    {
        SuggestsPanel.Instance.SetFocus(this);
    }
}
