/*
 * Holds server-sent lottery probabilities and whether puzzle pieces may drop, shared through the
 * static instance.
 */
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 掉落管理：服务器下发的抽奖概率和拼图碎片掉落许可
/// </summary>
public class ItemDropMgr
{
    public static ItemDropMgr instance = new ItemDropMgr();

    public List<float> lotteryProbability = new List<float>();

    public bool isCanDrop;

    public void InitLottryProbebility(JsonData data)
    {
        lotteryProbability.Clear();
        for (int i = 0; i < data.Count; i++)
        {
            // Each element is turned to text and parsed with the current culture; the old list is
            // cleared first.
            lotteryProbability.Add(float.Parse(data[i] + string.Empty));
        }
    }

    public void ServerCallback(bool allowed)
    {
        isCanDrop = allowed;
    }
}
