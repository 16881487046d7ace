/*
 * Shared helpers reached through self, set in Awake.
 */
using UnityEngine;

/// <summary>
/// 公共方法
/// </summary>
public class ComFunction : MonoBehaviour
{
    public static ComFunction self;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// 前count个图标用onName，其余用offName
    /// </summary>
    public void ChangeImgName(UISprite[] sprites, int count, string onName, string offName, bool isStar)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // With 5 sprites and count 3, sprites 0 to 2 get onName and 3 to 4 get offName; a
            // count of 0 or less sets all to offName.
            sprites[i].spriteName = i < count ? onName : offName;
        }
    }
}
