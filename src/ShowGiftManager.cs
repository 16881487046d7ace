/*
 * Picks one of four gift types uniformly at random and opens the gift bag panel for it, unless the
 * player already owns what that gift offers. There is no second draw: an owned pick only logs a
 * message and shows nothing. When the panel opens, the type is passed to GiftBagPanel and a page
 * log records the opening page together with the gift page name set in the switch.
 */
using UnityEngine;

/// <summary>
/// 开场礼包显示管理
/// </summary>
public class ShowGiftManager : MonoBehaviour
{
    private static GiftBagPanel.GiftType[] randomGiftList = new GiftBagPanel.GiftType[]
    { GiftBagPanel.GiftType.BearAll, GiftBagPanel.GiftType.BearMaster, GiftBagPanel.GiftType.BearMechine, GiftBagPanel.GiftType.PetAll };

    private static string toGiftPage;

    /// <summary>
    /// Static flag that is reset to true on every call and cleared by the switch when the pick is
    /// already owned.
    /// </summary>
    private static bool IsShow;

    /// <summary>
    ///  显示礼物奖励
    /// </summary>
    /// <param name="openPage">弹出礼包时所在的页面</param>
    public static void ShowGift(string openPage)
    {
        IsShow = true;
        // Unity's integer Range excludes the maximum, so with four entries this yields an index
        // from 0 to 3.
        GiftBagPanel.GiftType curType = randomGiftList[UnityEngine.Random.Range(0, randomGiftList.Length)];

        switch (curType)
        {
            case GiftBagPanel.GiftType.PetAll:
                {
                    if (Pet_Manager.IsGetAllPet())
                    {
                        IsShow = false;
                    }
                    else
                    {
                        toGiftPage = "宠物礼包界面";
                    }
                    break;
                }
            case GiftBagPanel.GiftType.BearAll:
                {
                    if (GameRecordUtil.IsGetAllRole())
                    {
                        IsShow = false;
                    }
                    else
                    {
                        toGiftPage = "人物礼包界面";
                    }
                    break;
                }
            case GiftBagPanel.GiftType.BearMechine:
                {
                    if (GameRecordUtil.IsGetMecBear2())
                    {
                        IsShow = false;
                    }
                    else
                    {
                        toGiftPage = "机甲熊二礼包界面";
                    }
                    break;
                }
            case GiftBagPanel.GiftType.BearMaster:
                {
                    if (GameRecordUtil.IsGetDXBear1())
                    {
                        IsShow = false;
                    }
                    else
                    {
                        toGiftPage = "大圣熊大礼包界面";
                    }
                    break;
                }
        }
        if (IsShow)
        {
            UIManager.instance.ShowPanel(UIID.GiftBagPanel, 1000, true);
            // Runs after ShowPanel, so the panel is opened before its gift type is set.
            GiftBagPanel.self.SetGiftType(curType);
            ZPStudio.TSingleton<LogSender>.Instance.sendPageLog(1, openPage, toGiftPage, "非点击弹出");
        }
        else
        {
            WDebug.WLog("已拥有当前礼包");
        }
    }
}
