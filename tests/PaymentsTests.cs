/*
 * Exercises server switches, redeem codes, purchases, gift pop-ups and logs. SDK callbacks reach
 * the game as messages to the SDKLinkUI object through Sdk, and PaymentSDK.TestPaid decides
 * whether purchases succeed. Each test then checks the saved record, static flags on GameDefine
 * and UIManager, PayStatistics totals, and the log text that TestGame collects. Tests that change
 * static flags or TestPaid set them back at the end or in finally, because static fields keep
 * their values after the TestGame is disposed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PaymentsTests
{
    /// <summary>
    /// The platform SDK's callback: a message to the SDKLinkUI object, sent by the start's send line.
    /// </summary>
    static void Sdk(TestGame game, string method, string json)
    {
        // The JSON is passed as the rest of the command after the method name.
        game.Do("send SDKLinkUI " + method + " " + json);
    }

    static int Coins
    {
        get { return GameRecordUtil.GetCurrency(UICurrencyType.Coin); }
    }

    [Fact]
    public void SwitchesThroughSdkLinkSetFlagsPopGiftsAndDrops()
    {
        using (TestGame game = new TestGame())
        {
            // The gift list is emptied and the flags are set opposite to what the switches will
            // produce, so each assertion proves the callback wrote its field.
            GiftManager.Instance.popGiftList.Clear();
            GameDefine.isShowGift = false;
            UIManager.isSpecialUser = true;
            UIManager.isAllOpen = true;
            // Traced: ShowBtUI 2 gives showBtnCount 2, and isShowPayHint 1 gives 减小. The six
            // underscore-separated IsShowGift flags map in order to cover, role, pet, ride,
            // checkpoint and die. SpecialControl 1 clears isSpecialUser. deadCharge 1 with value
            // 30 picks diamond revival at 30, and levelCharge 0 picks RMB for lockPan.
            Sdk(game, "onGotGameSwitches", "{\"status\":\"1\",\"param\":{\"isopenactivity\":\"1\",\"ShowBtUI\":\"2\",\"isShowPayHint\":\"1\"," +
                "\"IsShowGift\":\"1_0_1_0_1_0\",\"SpecialControl\":\"1\",\"deadCharge\":\"1\",\"deadChargeValue\":\"30\",\"levelCharge\":\"0\"," +
                "\"ShowGiftsbox\":\"3_2_100_1,4_2_50_2,x\"},\"probability\":[0.5,0.25]}");
            Assert.False(AldeniaSDK.Instance.IsDianXin());
            Assert.Equal(2, GameDefine.showBtnCount);
            Assert.Equal(ShowPayCountType.减小, GameDefine.isShowPayCount);
            Assert.Equal(new[] { true, false, true, false, true, false }, new[] { UIManager.isShowGiftInCover, UIManager.isShowGiftInRole,
                UIManager.isShowGiftInPet, UIManager.isShowGiftInRide, UIManager.isShowGiftInCheckpoint, UIManager.isShowGiftInDie });
            Assert.False(UIManager.isSpecialUser);
            Assert.Equal(PayMethod.Diamond, GameDefine.DeadContinue);
            Assert.Equal(30, GameDefine.DeadCost);
            Assert.Equal(PayMethod.RMB, GameDefine.lockPan);
            // Each ShowGiftsbox entry reads giftId_panelId_probability_num and is grouped by
            // panel. Both entries name panel 2, so key 2 holds two configs and the lone x adds
            // none. The probability array becomes lotteryProbability.
            List<PopGiftConfig> gifts = GiftManager.Instance.popGiftList[2];
            Assert.Equal(2, gifts.Count);
            Assert.Equal(new[] { 4, 2, 50, 2 }, new[] { gifts[1].giftId, gifts[1].panelId, gifts[1].probability, gifts[1].num });
            Assert.Equal(new List<float> { 0.5f, 0.25f }, ItemDropMgr.instance.lotteryProbability);
            // Closing the pay hint opens GiftBagPanel and logs a page jump from the cover.
            game.Do("click HintPanel ClickClose");
            Assert.True(UIManager.instance.IsPanelActive("GiftBagPanel"));
            Assert.Contains("界面跳转日志从封面到", game.Log);

            // A status 0 reply sets isShowGift to true. A status-1 reply, given as a number, with
            // GeneralControl 0 clears isAllOpen and leaves isShowGift true.
            Sdk(game, "onGotGameSwitches", "{\"status\":\"0\",\"param\":{\"isopenactivity\":\"0\"}}");
            Assert.True(GameDefine.isShowGift);
            Sdk(game, "onGotGameSwitches", "{\"status\":1,\"param\":{\"GeneralControl\":0,\"isopenactivity\":\"0\"}}");
            Assert.False(UIManager.isAllOpen);
            Assert.True(GameDefine.isShowGift);
            UIManager.isAllOpen = true;

            // A puzzle-piece reply with data 0 turns drops off, and calling getPuzzlePieceData
            // turns them back on.
            Sdk(game, "onGotPuzzlePieceData", "{\"state\":\"1\",\"data\":\"0\"}");
            Assert.False(ItemDropMgr.instance.isCanDrop);
            AldeniaSDK.Instance.getPuzzlePieceData();
            Assert.True(ItemDropMgr.instance.isCanDrop);
            // Switch results are cleared so the other tests start from defaults.
            GiftManager.Instance.popGiftList.Clear();
            GameDefine.showBtnCount = 0;
            GameDefine.isShowPayCount = ShowPayCountType.默认;
            UIManager.isShowGiftInCover = UIManager.isShowGiftInPet = UIManager.isShowGiftInCheckpoint = false;
        }
    }

    [Fact]
    public void RedeemCodeGrantsItsItemsAndAWrongCodeNothing()
    {
        using (TestGame game = new TestGame())
        {
            // OpenCDKey on its own sets roles 4 and 8 to level 5.
            AldeniaSDK.Instance.OpenCDKey();
            Assert.Equal(5, GameRecordUtil.GetRoleLevel(4));
            Assert.Equal(5, GameRecordUtil.GetRoleLevel(8));
            // Each entry is split on underscores: the 300 entry lands on coins and the 20 entry on
            // diamonds. A status 0 reply grants nothing and shows the invalid-code tip.
            Sdk(game, "onGotCDKeyData", "{\"status\":1,\"data\":[\"1_2_300\",\"1_1_20\"]}");
            Sdk(game, "onGotCDKeyData", "{\"status\":0,\"data\":[\"1_2_300\"]}");
            Assert.Equal(300, Coins);
            Assert.Equal(20, GameRecordUtil.GetCurrency(UICurrencyType.Diamond));
            Assert.Contains("请输入正确的兑换码！", game.Host.Screen());
        }
    }

    [Fact]
    public void RefusedPurchaseGrantsNothingAndReportsFalse()
    {
        using (TestGame game = new TestGame())
        {
            PaymentSDK.TestPaid = false;
            game.Do("show CurrShopPanel");
            // An unpaid shop purchase grants no coins.
            game.Do("click CurrShopPanel/goods/Shop_0 OnClick");
            game.Do("click CurrShopPanel OnBuy");
            Assert.Equal(0, Coins);
            bool? paid = null;
            // paid ends false, so the result callback's false is the last value written.
            // FirstPayGift and the paid total both stay at zero.
            PaymentManager.Instance.StartPayment(ChargeID.SuperGift, (id, ok, data) => paid = ok, null, () => paid = true);
            Assert.False(paid);
            Assert.Equal(0, GameRecordUtil.GetInt("FirstPayGift"));
            Assert.Equal(0f, PayStatistics.Instance.TotalPrice);
        }
    }

    [Fact]
    public void PaidCurrencyGiftAndBulletPointsGrantOnceAndCloseOrRefresh()
    {
        using (TestGame game = new TestGame())
        {
            PaymentSDK.TestPaid = true;
            try
            {
                game.Do("show Role_Panel");
                game.Do("show PublicMenuPanel");
                game.Do("click PublicMenuPanel ClickBuyCoin");
                // The paid coin pack shows 10000 in the menu bar. Shop items 0 and 2 then add
                // 10000 coins and 50 diamonds, and the three charges total 25.
                game.Do("click CurrencyBuyPanel_2 OnBuy");
                Assert.Contains("[PublicMenuPanel] \"0\" \"10000\"", game.Host.Screen());
                game.Do("click PublicMenuPanel ClicktoTools");
                game.Do("show CurrShopPanel");
                game.Do("click CurrShopPanel/goods/Shop_0 OnClick");
                game.Do("click CurrShopPanel OnBuy");
                game.Do("click CurrShopPanel/goods/Shop_2 OnClick");
                game.Do("click CurrShopPanel OnBuy");
                Assert.Equal(20000, Coins);
                Assert.Equal(50, GameRecordUtil.GetCurrency(UICurrencyType.Diamond));
                Assert.Contains("\"20000\" \"50\"", game.Host.Screen());
                Assert.Contains("[Tools_Panel] \"50\" \"20000\"", game.Host.Screen());
                Assert.Equal(25f, PayStatistics.Instance.TotalPrice);

                // The paid super gift sets FirstPayGift to 100, closes its panel and hides the
                // tools screen's entry for it.
                game.Do("click Tools_Panel OnSuperGift");
                game.Do("click Panel_SuperGift OnBuy");
                Assert.Equal(100, GameRecordUtil.GetInt("FirstPayGift"));
                Assert.False(UIManager.instance.IsPanelActive("Panel_SuperGift"));
                Assert.False(game.Active("Tools_Panel/ToSuperGift"));

                game.Do("show nut_pay_panel");
                // setPayID chooses which charge the nut panel's buy makes. The bullet gift sets
                // FristBuybullet and closes the panel.
                NutPayPanel.self.setPayID(ChargeID.FirstBulletGift);
                game.Do("click nut_pay_panel OnBuy");
                Assert.True(DataUtil.GetBool("FristBuybullet"));
                Assert.False(UIManager.instance.IsPanelActive("nut_pay_panel"));
            }
            finally
            {
                PaymentSDK.TestPaid = false;
            }
        }
    }

    [Fact]
    public void PaidRolePointsGrantOnceAndRefreshTheOpenScreen()
    {
        using (TestGame game = new TestGame())
        {
            PaymentSDK.TestPaid = true;
            try
            {
                // Role 1 starts this test at level 2. One paid upgrade takes it to 3, and the
                // all-update price then reads 8. The all upgrade reaches 5, and the label switches
                // to the max-level caption.
                GameRecordUtil.AddRoleLevel(1, 1);
                game.Do("show RoleStrongerPanel");
                game.Do("click RoleStrongerPanel OnUpdate");
                Assert.Equal(3, GameRecordUtil.GetRoleLevel(1));
                Assert.Equal("8元", game.Host.Find("RoleStrongerPanel/all/updateCost").GetComponent<UILabel>().text);
                game.Do("click RoleStrongerPanel OnAllUpdate");
                Assert.Equal(5, GameRecordUtil.GetRoleLevel(1));
                Assert.Equal("满级", game.Host.Find("RoleStrongerPanel/all/update").GetComponent<UILabel>().text);

                game.Do("show GiftBagPanel");
                // The BearMaster gift sets role 4 to level 5, and the running total across this
                // test's charges reaches 46.
                GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearMaster);
                game.Do("click GiftBagPanel ClickBuy");
                Assert.Equal(5, GameRecordUtil.GetRoleLevel(4));
                Assert.Equal(46f, PayStatistics.Instance.TotalPrice);

                UIManager.isSpecialUser = false;
                game.Do("show Role_Panel");
                // One right step from role 1 lands on role 8, so browsing wraps. A paid buy takes
                // it to level 2.
                game.Do("click Role_Panel OnRightClick");
                game.Do("click Role_Panel OnRoleBuy");
                Assert.Equal(2, GameRecordUtil.GetRoleLevel(8));
                Assert.Equal("Lv2", game.Host.Find("Role_Panel/left/levelshow").GetComponent<UILabel>().text);

                game.Do("show RoleAllUnLockPanel");
                // Unlock-all raises each role below 2 to level 2 and leaves roles 1 and 4 at 5.
                game.Do("click RoleAllUnLockPanel OnBuy");
                Assert.Equal(new[] { 5, 2, 2, 5, 2, 2, 2, 2 }, Enumerable.Range(1, 8).Select(GameRecordUtil.GetRoleLevel));
                Assert.False(UIManager.instance.IsPanelActive("RoleAllUnLockPanel"));
            }
            finally
            {
                PaymentSDK.TestPaid = false;
            }
        }
    }

    [Fact]
    public void PaidPetPointsGrantOnceAndCloseThePanel()
    {
        using (TestGame game = new TestGame())
        {
            PaymentSDK.TestPaid = true;
            try
            {
                game.Do("show PetBuyPanel2");
                // The paid pet purchase sets pet 2 to level 1 and closes the panel. The PetAll
                // gift shows its description and grants every pet.
                game.Do("click PetBuyPanel2 OnBuy");
                Assert.Equal(1, Pet_Manager.GetPetLevel(2));
                Assert.False(UIManager.instance.IsPanelActive("PetBuyPanel2"));

                game.Do("show GiftBagPanel");
                GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.PetAll);
                Assert.Equal("获得全部宠物", game.Host.Find("GiftBagPanel/center/desc").GetComponent<UILabel>().text);
                game.Do("click GiftBagPanel ClickBuy");
                Assert.True(Pet_Manager.IsGetAllPet());
            }
            finally
            {
                PaymentSDK.TestPaid = false;
            }
        }
    }

    [Fact]
    public void GiftPopUpPicksOnlyUnownedGifts()
    {
        using (TestGame game = new TestGame())
        {
            GiftManager.Instance.popGiftList.Clear();
            GameRecordUtil.AddRoleLevel(4, 5);
            // Both entries target panel 5 with probability 100. Showing Panel_MISSION_New pops
            // GiftBagPanel with only one of the two icons active and logs the jump.
            AldeniaSDK.Instance.SetGiftConfig("3_5_100_1,4_5_100_1");
            game.Do("show Panel_MISSION_New");
            Assert.True(UIManager.instance.IsPanelActive("GiftBagPanel"));
            Assert.True(GiftBagPanel.self.giftIcons[3].activeSelf);
            Assert.False(GiftBagPanel.self.giftIcons[2].activeSelf);
            Assert.Contains("界面跳转日志从Panel_MISSION_New到", game.Log);

            GiftManager.Instance.popGiftList.Clear();
            UIManager.instance.HidePanel("GiftBagPanel");
            // Every role is raised to 5 and every pet set to 1, and after that ShowGift opens no
            // gift panel.
            for (int i = 1; i <= 8; i++)
            {
                GameRecordUtil.AddRoleLevel(i, 5 - GameRecordUtil.GetRoleLevel(i));
                Pet_Manager.SetPetLevel(i, 1);
            }
            ShowGiftManager.ShowGift("page");
            Assert.False(UIManager.instance.IsPanelActive("GiftBagPanel"));
        }
    }

    [Fact]
    public void DeathLogCarriesTheRunFiguresWhenTheServerAllowsIt()
    {
        using (TestGame game = new TestGame())
        {
            // When the first init-log value is 0 no death log is sent; when it is 1 one is sent.
            Sdk(game, "onGotInitLog", "{\"status\":\"1\",\"data\":[\"0\",\"0\",\"0\"]}");
            LogSender.Instance.sendDieLog(1);
            Assert.DoesNotContain("LogSender___sendLog", game.Log);

            Sdk(game, "onGotInitLog", "{\"status\":\"1\",\"data\":[\"1\",\"0\",\"0\"]}");
            Pet_Manager.SetCurPet(1);
            ResurrectPoint.current = null;
            TmpRecordMgr run = TmpRecordMgr.Instance;
            // Traced: score 150 times pointIncrease 2 logs 300, and coins 40 times 1.5 logs 60.
            // GameTime set 30.5 seconds back logs 30. With no resurrect point the distance is -1.
            // Mission 2 and relive count 1 pass through unchanged.
            run.playerStat.Score = 150;
            run.playerStat.pointIncrease = 2f;
            run.playerStat.Coin = 40;
            run.playerStat.coinIncrease = 1.5f;
            run.playerStat.GameTime = Time.time - 30.5f;
            run.CurrentMission = 2;
            run.ReliveCount = 1;
            LogSender.Instance.sendDieLog(1);
            Assert.Contains("{\"initLogT\":1,\"setDeathScore\":300,\"setDeathDistance\":-1,\"setDeathRoadName\":2,\"setDeathRevieveCount\":1," +
                "\"setDeathCoinCollection\":60,\"setDeathGameTime\":30,\"setDeathResult\":1}", game.Log);
            // Disabled again so later tests send no death log.
            Sdk(game, "onGotInitLog", "{\"status\":\"1\",\"data\":[\"0\",\"0\",\"0\"]}");
        }
    }

    [Fact]
    public void PageCountsAreFlushedOnPause()
    {
        using (TestGame game = new TestGame())
        {
            // The private caching field is read by reflection so the test can clear the page
            // counts and inspect them.
            Dictionary<int, int> counts = (Dictionary<int, int>)typeof(LogPageManager)
                .GetField("caching", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LogPageManager.Instance);
            counts.Clear();
            game.Do("show CurrShopPanel");
            UIManager.instance.HidePanel("CurrShopPanel");
            game.Do("show CurrShopPanel");
            // Showing CurrShopPanel twice counts its page, key 9, twice.
            Assert.Equal(2, counts[9]);
            // RequireReceiver makes Unity report an error if no component on the object handles
            // the message. The pause flushes and empties the counts.
            UIManager.instance.gameObject.SendMessage("OnApplicationPause", true, SendMessageOptions.RequireReceiver);
            Assert.Empty(counts);
        }
    }
}
