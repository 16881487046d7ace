/*
 * Queues a random gift popup when a listed panel asks, then shows queued gifts one at a time while
 * no gift panel is open. giftList and pageList are parallel queues, added to and removed from
 * together, so entry 0 of each describes the same popup. A gift already owned is skipped both when
 * queued and when shown.
 */
using System.Collections.Generic;

/// <summary>
/// 按界面随机弹出礼包（服务器配置 popGiftList）
/// </summary>
public class GiftManager : ZPStudio.TSingleton<GiftManager>
{
    /// <summary>
    /// 界面ID 1..6 对应的界面，与开关 IsShowGift 的顺序相同
    /// </summary>
    static readonly string[] panelNames = { "LogoMAIN", "Role_Panel", "PetPanel_W", "Ride_Panel", "Panel_MISSION_New", "DieOver3Panel" };
    static readonly string[] giftPages = { "", "宠物礼包界面", "人物礼包界面", "大圣熊大礼包界面", "机甲熊二礼包界面" };

    public Dictionary<int, List<PopGiftConfig>> popGiftList = new Dictionary<int, List<PopGiftConfig>>();

    List<PopGiftConfig> giftList = new List<PopGiftConfig>();
    List<string> pageList = new List<string>();

    public void ShowGift(string panelName)
    {
        // An unknown panel name gives IndexOf -1, so it looks up id 0.
        int panelId = System.Array.IndexOf(panelNames, panelName) + 1;
        List<PopGiftConfig> configs;
        if (!popGiftList.TryGetValue(panelId, out configs))
        {
            return;
        }
        foreach (PopGiftConfig config in configs)
        {
            // Range(0,100) gives 0 to 99, so probability 30 passes about 30 times in 100 and 100
            // always passes; only the first passing config is queued and one of its num spent.
            if (config.num > 0 && !IsOwned(config.giftId) && UnityEngine.Random.Range(0, 100) < config.probability)
            {
                config.num--;
                giftList.Add(config);
                pageList.Add(panelName);
                ShowGiftInList();
                return;
            }
        }
    }

    public bool IsHaveGiftToShow()
    {
        return giftList.Count > 0;
    }

    public void ShowGiftInList()
    {
        if (giftList.Count == 0 || UIManager.instance.IsPanelActive(UIID.GiftBagPanel))
        {
            return;
        }
        int giftId = giftList[0].giftId;
        string page = pageList[0];
        giftList.RemoveAt(0);
        pageList.RemoveAt(0);
        // A gift owned meanwhile is dropped without moving on to the next one in the queue.
        if (IsOwned(giftId))
        {
            return;
        }
        UIManager.instance.ShowPanel(UIID.GiftBagPanel, 1000, false);
        GiftBagPanel.self.SetGiftType((GiftBagPanel.GiftType)giftId);
        // giftId also indexes giftPages, whose entries 1 to 4 name the gift pages.
        LogSender.Instance.sendPageLog(1, page, giftPages[giftId], "非点击弹出");
    }

    static bool IsOwned(int giftId)
    {
        switch ((GiftBagPanel.GiftType)giftId)
        {
            case GiftBagPanel.GiftType.PetAll:
                return Pet_Manager.IsGetAllPet();
            case GiftBagPanel.GiftType.BearAll:
                return GameRecordUtil.IsGetAllRole();
            case GiftBagPanel.GiftType.BearMaster:
                return GameRecordUtil.IsGetDXBear1();
            case GiftBagPanel.GiftType.BearMechine:
                return GameRecordUtil.IsGetMecBear2();
        }
        // Any other id counts as owned, so it is never queued.
        return true;
    }
}
