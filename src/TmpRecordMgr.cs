/*
 * Per-run record in a lazily created singleton. PlayerStat gathers score, coins, pickups and
 * kills, while the outer fields track mission, stars, revives and spent items. Reset opens each
 * run, restoring a stashed role id and replacing every counter.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 本局的临时记录（不存档）
/// </summary>
public class TmpRecordMgr : ZPStudio.TSingleton<TmpRecordMgr>
{
    /// <summary>
    /// 本局的统计
    /// </summary>
    public class PlayerStat
    {
        public int Score;
        public int Coin;
        public float pointIncrease = 1f;
        public float coinIncrease = 1f;
        /// <summary>
        /// After Reset this holds Time.time at the start of the run, not an elapsed time.
        /// </summary>
        public float GameTime;
        public int Apple;
        public int Orange;
        public int Banana;
        public int WaterMelon;
        public int Chest;
        public int Enemy;
        public int NutCount;
        public int Soul;

        public int coin
        {
            get { return Coin; }
        }
    }

    public PlayerStat playerStat = new PlayerStat();
    public int CurrentMission = 1;
    public int Star;
    public bool isOverNext;
    public bool CanPopBuyRoleUI;
    public int OldRoleId;
    public int OldHp;
    public int ReliveCount;
    public int Honey;
    public int rewardNum;
    public Dictionary<int, int> costItems = new Dictionary<int, int>();

    /// <summary>
    /// 开始新的一局；临时变身的角色换回原角色
    /// </summary>
    public void Reset(int mission)
    {
        // OldRoleId 0 means no role was stashed, so the saved role is left alone.
        if (OldRoleId > 0)
        {
            GameRecordUtil.SetInt(RecordID.RoleID, OldRoleId);
        }
        OldRoleId = 0;
        OldHp = 0;
        CurrentMission = mission;
        Star = 0;
        ReliveCount = 0;
        Honey = 0;
        rewardNum = 0;
        costItems.Clear();
        playerStat = new PlayerStat();
        playerStat.GameTime = Time.time;
    }

    /// <summary>
    /// 关卡任务：消灭的敌人数达到任务要求
    /// </summary>
    public bool isTaskComplete()
    {
        // Needs a task config for CurrentMission; with 10 kills and an enemyCount of 10, the task
        // counts as done.
        return playerStat.Enemy >= ConfigManager.Instance.GetTaskConfig(CurrentMission).enemyCount;
    }

    /// <summary>
    /// 记下本局消耗的道具
    /// </summary>
    public void AddCostItem(int itemId, int count)
    {
        int old;
        // TryGetValue leaves old at 0 for a new id: AddCostItem(3, 2) stores 2, and a second call
        // makes it 4.
        costItems.TryGetValue(itemId, out old);
        costItems[itemId] = old + count;
    }
}
