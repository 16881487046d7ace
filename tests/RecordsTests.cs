/*
 * Drives a booted game through typed show and click lines and checks what lands in the saved
 * records and the screen. The tests cover ride buying and upgrading, mission stars and unlocking,
 * the run reset when a mission starts, the links between charge IDs and pay config, and the
 * one-off data fix and pet reward lookup. `UIManager.isSpecialUser` is static, so any test that
 * turns it on must turn it off again.
 */
using System;
using UnityEngine;
using Xunit;

public class RecordsTests
{
    [Fact]
    public void RideBuyAndUpgradeSpendWhenEnoughElseOfferTheSmallestPack()
    {
        using (TestGame game = new TestGame())
        {
            // Cleared first, so a shortfall takes the normal path, which offers a currency pack
            // rather than asking for confirmation.
            UIManager.isSpecialUser = false;
            game.Do("show Role_Panel");
            game.Do("show Ride_Panel");
            game.Do("click Ride_Panel BtnChooseRide_2");
            game.Do("click Ride_Panel BtnBuyRide");
            // The first buy fails for lack of diamonds, so the ride stays unowned and the
            // 200-diamond pack priced at 15 yuan is offered instead.
            Assert.False(RideDataManager.instance.IsRideHave(2));
            Assert.Contains("\"200钻石\" \"资费15元\"", game.Host.Screen());
            game.Do("click CurrencyBuyPanel_2 OnClose");
            // After the top-up the buy goes through, and the remaining 5 diamonds show that the
            // price was taken out of the balance.
            GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 195);
            game.Do("click Ride_Panel BtnBuyRide");
            Assert.Equal(1, RideDataManager.instance.GetRideLevel(2));
            Assert.Equal(5, GameRecordUtil.GetCurrency(UICurrencyType.Diamond));
            game.Do("click Ride_Panel BtnUpdateRide");
            Assert.Contains("\"10000金币\" \"资费10元\"", game.Host.Screen());
            game.Do("click CurrencyBuyPanel_2 OnClose");
            // The upgrade then succeeds and leaves 500 coins, so its cost is whatever was held
            // minus 500. At level 2 the ride's life is 4.
            GameRecordUtil.AddCurrency(UICurrencyType.Coin, 3500);
            game.Do("click Ride_Panel BtnUpdateRide");
            Assert.Equal(2, RideDataManager.instance.GetRideLevel(2));
            Assert.Equal(500, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
            Assert.Equal(4, RideDataManager.instance.GetRideLife(2));

            // For a special user a shortfall skips the pack panel and shows a prompt to spend 10
            // yuan on 10000 coins, and no coins are taken.
            UIManager.isSpecialUser = true;
            game.Do("click Ride_Panel BtnUpdateRide");
            Assert.False(game.Active("CurrencyBuyPanel_2"));
            Assert.Contains("是否花费10元购买10000金币并", game.Host.Screen());
            Assert.Equal(500, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
            UIManager.isSpecialUser = false;
        }
    }

    [Fact]
    public void MissionScreenShowsBestStarsAndOpensAfterAPassOrEnoughStars()
    {
        using (TestGame game = new TestGame())
        {
            // Mission 1 is passed with 3 stars and then with 1. The star3 mark still shows, so the
            // higher score is kept.
            GameRecordUtil.SetMissionPass(1, 3);
            GameRecordUtil.SetMissionPass(1, 1);
            game.Do("show Panel_MISSION_New");
            Assert.True(game.Active("Panel_MISSION_New/scroll/Mission_1/star3"));
            Assert.False(game.Active("Panel_MISSION_New/scroll/Mission_2/lock"));
            Assert.True(game.Active("Panel_MISSION_New/scroll/Mission_3/lock"));
            Assert.Equal(2, ItemManager.GetMaxUnLockLevel());
            // Passing mission 2 with 0 stars still opens mission 3. The total of 3 is mission 1's
            // kept 3 stars plus 0.
            GameRecordUtil.SetMissionPass(2, 0);
            Assert.True(GameRecordUtil.IsMissionOpen(3));
            Assert.Equal(3, GameRecordUtil.GetTotalMissionStar());
            Assert.Equal(3, ItemManager.GetMaxUnLockLevel());
        }
    }

    [Fact]
    public void StartingAMissionResetsTheRunAndGivesBackTheOwnRole()
    {
        using (TestGame game = new TestGame())
        {
            // The run state gets a changed role, coins, revives and a spent item, so the mission
            // start has something to reset.
            TmpRecordMgr run = TmpRecordMgr.Instance;
            run.OldRoleId = 1;
            GameRecordUtil.AddRoleLevel(3, 2);
            GameRecordUtil.SetInt(RecordID.RoleID, 3);
            run.playerStat.Coin = 70;
            run.ReliveCount = 2;
            run.AddCostItem(3, 1);
            game.Do("show Panel_MISSION_New");
            game.Do("click Panel_MISSION_New/scroll/Mission_1 OnClick");
            // The own role (1) replaces role 3, and the four cleared fields are checked together
            // as one sum.
            Assert.Equal(1, GameRecordUtil.GetInt(RecordID.RoleID));
            Assert.Equal(1, run.CurrentMission);
            Assert.Equal(0, run.OldRoleId + run.playerStat.Coin + run.ReliveCount + run.costItems.Count);
            Assert.Equal(1f, run.playerStat.coinIncrease);
            Assert.Equal("guanka01", Application.loadedLevelName);
        }
    }

    [Fact]
    public void EveryChargeIdHasAPayPoint()
    {
        ConfigManager config = ConfigManager.Instance;
        foreach (ChargeID id in Enum.GetValues(typeof(ChargeID)))
        {
            // Every charge ID except None must have pay config. The ID's name is the failure
            // message.
            Assert.True(id == ChargeID.None || config.GetPayConfig(id) != null, id.ToString());
        }
        for (int i = 1; i <= config.RoleCount; i++)
        {
            // Only heroes with payType 3 need a payID that is a defined ChargeID.
            Assert.True(config.GetHeroConfig(i).payType != 3 || Enum.IsDefined(typeof(ChargeID), config.GetHeroConfig(i).payID));
        }
        foreach (SuggestsConfig s in config.GetSuggestsList())
        {
            Assert.True(Enum.IsDefined(typeof(ChargeID), s.payID));
        }
        foreach (ToolsData goods in config.GetGoodsList())
        {
            Assert.True(Enum.IsDefined(typeof(ChargeID), goods.payID));
        }
    }

    [Fact]
    public void FixVisionDataAndPetSearchRunOnTheTables()
    {
        using (TestGame game = new TestGame())
        {
            GameRecordUtil.SetPassWorld(2, true);
            // With world 2 marked passed, the first fix sets pet 3 to level 1, leaves pet 1 at 0
            // and clears the pass. A second call keeps the pass, so the fix does not run again in
            // the same game.
            UIManager.instance.fixVisionData();
            Assert.Equal(1, Pet_Manager.GetPetLevel(3));
            Assert.Equal(0, Pet_Manager.GetPetLevel(1));
            Assert.False(GameRecordUtil.GetPassWorld(2));
            GameRecordUtil.SetPassWorld(2, true);
            UIManager.instance.fixVisionData();
            Assert.True(GameRecordUtil.GetPassWorld(2));

            // Emptied before the read, so the lookups below use only the rows just read.
            Pet_Manager.petReward.Clear();
            Pet_Manager.ReadRewardXml();
            Pet_Manager.SetPetLevel(2, 2);
            Assert.Equal(4, Pet_Manager.findRewardInfo(2).id); // pet 2, tier 1 (levels 1-4)
            Pet_Manager.SetPetLevel(8, 8);
            Assert.Equal(24, Pet_Manager.findRewardInfo(8).id); // pet 8, tier 3
            Assert.NotNull(ConfigManager.Instance.GetPetConfig(8, 8));
        }
    }
}
