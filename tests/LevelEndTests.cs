/*
 * Tests the end-of-level flow and the pet and ride shops through a TestGame harness that drives
 * panels with "show", "click" and "wait" commands and reads the rendered screen back as text.
 * Player and CompleteLevel build the play state that most tests start from. Each test owns one
 * TestGame, disposed by its using block. Results are checked through the saved records read by
 * GameRecordUtil, Pet_Manager and RideDataManager, and through which panels and children are
 * active.
 */
using UnityEngine;
using Xunit;

public class LevelEndTests
{
    /// <summary>
    /// The level scene's camera and InitPlayer, which spawns the player of the saved role.
    /// </summary>
    static PlayerControl Player(TestGame game)
    {
        // The camera gets a Star object before the frame runs, and InitPlayer is added after it.
        new GameObject("Camera").AddComponent<CameraControl>().Star = new GameObject("Star");
        new GameObject("InitPlayer").AddComponent<InitPlayer>();
        // PlayerControl.self is read only after one frame time has passed, so the components added
        // above have had a frame to run first.
        game.Host.Wait(GameHost.FrameTime);
        return PlayerControl.self;
    }

    /// <summary>
    /// A level entered from the mission list, its player spawned, ended with these stars and the coins the player took.
    /// </summary>
    static void CompleteLevel(TestGame game, int star, int coin, int chest)
    {
        // Mission_1 is chosen from the mission list and started from game_START. The first test
        // checks that this leaves CurrentMission at 1.
        game.Do("show Panel_MISSION_New");
        game.Do("click Panel_MISSION_New/scroll/Mission_1 OnClick");
        game.Do("click game_START OnStartOver");
        PlayerControl player = Player(game);
        // The star count is written straight into the temporary record instead of being earned in
        // play.
        TmpRecordMgr.Instance.Star = star;
        for (int i = 0; i < coin; i++)
        {
            // Each coin is a new Coin given the player's collider through OnTriggerEnter.
            // RequireReceiver makes Unity log an error if no component handles the message. With
            // coin = 10, the completion panel later shows "10(+10)".
            new GameObject("coin").AddComponent<Coin>().SendMessage("OnTriggerEnter", player.GetComponent<Collider>(), SendMessageOptions.RequireReceiver);
        }
        TmpRecordMgr.Instance.playerStat.Chest = chest;
        // Apples are set to 2 on every run. In the first test, the second completion raises the
        // Apple currency from 3 to 5.
        TmpRecordMgr.Instance.playerStat.Apple = 2;
        game.Do("show game_COMPLETE");
        // Waiting 8 lets the completion panel finish its sequence before callers read the screen
        // or records.
        game.Do("wait 8");
    }

    [Fact]
    public void LevelResultsGrantedOnceLevelUpShownThenButtonsMoveOn()
    {
        using (TestGame game = new TestGame())
        {
            // With PlayerExp at 1, this completion raises the level, so game_update is shown on
            // top of game_COMPLETE.
            GameRecordUtil.SetInt(RecordID.PlayerExp, 1);
            CompleteLevel(game, 2, 10, 0);
            Assert.Equal(1, TmpRecordMgr.Instance.CurrentMission);
            // The expected coin total is 510, which is the 10 coins taken plus the 500 shown on
            // the level-up panel. The last value is the 2 stars saved for mission 1.
            Assert.Equal(new[] { 15, 510, 3, 1, 1, 1, 2 }, new[] { GameRecordUtil.GetCurrency(UICurrencyType.Diamond), GameRecordUtil.GetCurrency(UICurrencyType.Coin),
                GameRecordUtil.GetCurrency(UICurrencyType.Tools1_Apple), GameRecordUtil.GetCurrency(UICurrencyType.Tools5_Orange),
                GameRecordUtil.GetCurrency(UICurrencyType.Tools6_Banana), GameRecordUtil.GetCurrency(UICurrencyType.Tools7_Watermelon), GameRecordUtil.GetMissionStar(1) });
            Assert.Contains("[game_COMPLETE] \"00:00:00\" \"10(+10)\" \"0\" \"10\"", game.Host.Screen());
            Assert.Contains("[game_update] \"2\" \"500\" \"5\" \"1\" \"1\" \"1\" \"1\"", game.Host.Screen());
            // The result buttons stay hidden while the level-up panel is open, and they appear
            // only once it closes.
            Assert.False(game.Active("game_COMPLETE/center/buttons"));
            game.Do("click game_update OnClose");
            Assert.True(game.Active("game_COMPLETE/center/buttons"));
            Assert.DoesNotContain("game_update", game.Host.Screen());

            game.Do("click game_COMPLETE OnRestart");
            Assert.EndsWith("[game_START]\n", game.Host.Screen());
            // This second clear uses 3 stars and no coins. Diamonds and coins stay at 15 and 510,
            // apples gain the 2 set in CompleteLevel, and the saved star count for mission 1 rises
            // to 3.
            CompleteLevel(game, 3, 0, 0);
            Assert.Equal(new[] { 15, 510, 5, 3 }, new[] { GameRecordUtil.GetCurrency(UICurrencyType.Diamond), GameRecordUtil.GetCurrency(UICurrencyType.Coin),
                GameRecordUtil.GetCurrency(UICurrencyType.Tools1_Apple), GameRecordUtil.GetMissionStar(1) });
            // GameDefine.isShowGift is static, so it is switched off only around the Next click
            // and then restored. Later tests then see the same value.
            GameDefine.isShowGift = false;
            game.Do("click game_COMPLETE Next");
            GameDefine.isShowGift = true;
            // After 3 waits the role panel is open and isOverNext has been set. The last test
            // shows OnStartOver clearing that flag.
            game.Do("wait 3");
            Assert.Contains("[Role_Panel]", game.Host.Screen());
            Assert.True(TmpRecordMgr.Instance.isOverNext);
        }
    }

    [Fact]
    public void PetCoinBonusUpgradeGiftButtonsAndContinue()
    {
        using (TestGame game = new TestGame())
        {
            // Pet 1 is made owned at level 1 and set as the current pet, so its coin bonus applies
            // to this level.
            Pet_Manager.SetPetLevel(1, 1);
            Pet_Manager.SetCurPet(1);
            CompleteLevel(game, 1, 20, 0);
            // Coins end at 21, one more than the 20 collected. This fits the 5% shown for pet 1 at
            // level 1, since 20 × 5% = 1.
            Assert.Equal(21, GameRecordUtil.GetCurrency(UICurrencyType.Coin));
            game.Do("click game_COMPLETE OnUpDate");
            Assert.Contains("[RoleupPanel]", game.Host.Screen());
            // The superGift child is active here, and the gift buttons below open their panels.
            Assert.True(game.Active("game_COMPLETE/center/superGift"));
            game.Do("click game_COMPLETE OnSuperGrift");
            Assert.Contains("[Panel_SuperGift]", game.Host.Screen());
            game.Do("click game_COMPLETE clickemoGift");
            Assert.True(UIManager.instance.IsPanelActive("PetPanel_W"));
            game.Do("click PetPanel_W BtnBack");
            Assert.False(UIManager.instance.IsPanelActive("PetPanel_W"));
            // OnNext moves to mission 2, loads the scene guanka02 and returns to game_START.
            game.Do("click game_COMPLETE OnNext");
            Assert.Equal(2, TmpRecordMgr.Instance.CurrentMission);
            Assert.Equal("guanka02", Application.loadedLevelName);
            Assert.EndsWith("[game_START]\n", game.Host.Screen());
        }
    }

    [Fact]
    public void ChestsCostFiftyCoinsEachOpenAtMostThreeThenResultButtons()
    {
        using (TestGame game = new TestGame())
        {
            CompleteLevel(game, 1, 0, 5);
            // Five chests are held, and three of them are offered for 150 coins.
            Assert.Contains("[game_BoxOpen] \"150\" \"X5\"", game.Host.Screen()); // three open, for three
            game.Do("click game_BoxOpen ClickOpenBox");
            // With no coins, the open click leaves all five chests.
            Assert.Equal(5, TmpRecordMgr.Instance.playerStat.Chest);
            GameRecordUtil.AddCurrency(UICurrencyType.Coin, 300);
            game.Do("click game_BoxOpen ClickOpenBox");
            // After 300 coins are added, one click takes 150 coins and opens three chests, leaving
            // 2.
            Assert.Equal(new[] { 150, 2 }, new[] { GameRecordUtil.GetCurrency(UICurrencyType.Coin), TmpRecordMgr.Instance.playerStat.Chest });
            Assert.False(game.Active("game_COMPLETE/center/buttons"));
            // OnJump plus one wait closes the chest panel, shows the result buttons and saves the
            // 2 unopened chests under ChestNum.
            game.Do("click game_BoxOpen OnJump");
            game.Do("wait 1");
            Assert.False(game.Active("game_BoxOpen"));
            Assert.True(game.Active("game_COMPLETE/center/buttons"));
            Assert.Equal(2, GameRecordUtil.GetInt("ChestNum"));
        }
    }

    [Fact]
    public void PetChestShowsEffectOnOpenAndCloseJumpsOnToResultButtons()
    {
        using (TestGame game = new TestGame())
        {
            CompleteLevel(game, 1, 0, 1);
            game.Do("show game_BoxOpen2");
            GameObject box = game.Host.Find("game_BoxOpen2/all/box");
            GameObject eff = game.Host.Find("game_BoxOpen2/all/box/eff");
            // BoxOpenEff is sent straight to the box and turns its eff child on. BoxClose turns it
            // off again.
            box.SendMessage("BoxOpenEff");
            Assert.True(eff.activeSelf);
            Assert.False(game.Active("game_COMPLETE/center/buttons"));
            game.Do("click game_BoxOpen2/all/box BoxClose");
            Assert.False(eff.activeSelf);
            // One wait after BoxClose, game_BoxOpen2 has closed and the result buttons are shown.
            game.Do("wait 1");
            Assert.False(game.Active("game_BoxOpen2"));
            Assert.True(game.Active("game_COMPLETE/center/buttons"));
        }
    }

    [Fact]
    public void PetBoughtWithCoinsIsOwnedAndShownPayPointPetNotWhileUnpaid()
    {
        using (TestGame game = new TestGame())
        {
            game.Do("show PetPanel_W");
            Assert.Contains("\"狐狸\" \"金币加成15%\" \"2000\" \"购买\"", game.Host.Screen());
            // Clicking buy without the coin price opens CurrencyBuyPanel_2 instead of buying.
            game.Do("click PetPanel_W BtnBuyPet");
            Assert.Contains("[CurrencyBuyPanel_2]", game.Host.Screen());
            GameRecordUtil.AddCurrency(UICurrencyType.Coin, 2000);
            game.Do("click PetPanel_W BtnBuyPet");
            // With exactly the 2000 price, the purchase sets pet 1 to level 1 and leaves 0 coins.
            Assert.Equal(new[] { 1, 0 }, new[] { Pet_Manager.GetPetLevel(1), GameRecordUtil.GetCurrency(UICurrencyType.Coin) });
            Assert.Contains("\"狐狸\" <petB> \"金币加成5%\" \"等级:1\"", game.Host.Screen());
            // SetPetFight makes the shown pet the current one and marks it with its choose child.
            game.Do("click PetPanel_W SetPetFight");
            Assert.Equal(1, Pet_Manager.GetCurPet());
            Assert.True(game.Active("PetPanel_W/list/Pet_1/choose"));

            game.Do("click PetPanel_W/list/Pet_3 OnClick");
            Assert.Contains("\"猫\" \"金币加成15%\" \"6元购买\"", game.Host.Screen());
            // Pet 3 is priced as a paid purchase, so this buy click grants nothing: its level
            // stays 0 and the owned section stays hidden.
            game.Do("click PetPanel_W BtnBuyPet");
            Assert.Equal(0, Pet_Manager.GetPetLevel(3));
            Assert.False(game.Active("PetPanel_W/have"));

            GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 100);
            game.Do("show PetBuyPanel");
            Assert.Contains("[PetBuyPanel] \"小恶魔\" \"100\"", game.Host.Screen());
            // PetBuyPanel sells pet 2 for 100 diamonds, grants level 1, spends them all and closes
            // itself.
            game.Do("click PetBuyPanel OnBuy");
            Assert.Equal(new[] { 1, 0 }, new[] { Pet_Manager.GetPetLevel(2), GameRecordUtil.GetCurrency(UICurrencyType.Diamond) });
            Assert.False(UIManager.instance.IsPanelActive("PetBuyPanel"));
        }
    }

    [Fact]
    public void PetUpgradesRaiseLevelAndGradeUpToMaxAndFruitFeeds()
    {
        using (TestGame game = new TestGame())
        {
            Pet_Manager.SetPetLevel(1, 1);
            Pet_Manager.SetPetLevel(4, 1);
            // The 14000 coins cover exactly the seven upgrades from level 2 to 8. The extra 2000
            // added after the loop is still unspent at the end.
            GameRecordUtil.AddCurrency(UICurrencyType.Coin, 14000);
            game.Do("show PetPanel_W");
            for (int level = 2; level <= 8; level++)
            {
                game.Do("click PetPanel_W BtnLevelUpPet");
                Assert.Equal(level, Pet_Manager.GetPetLevel(1));
                // Below level 8 the preview and the upgrade button are shown. At level 8 both
                // hide.
                Assert.Equal(level < 8, game.Active("PetPanel_W/have/pre"));
                Assert.Equal(level < 8, game.Active("PetPanel_W/have/last/btn"));
                if (level < 8)
                {
                    // The grade tag on screen is petB up to level 4 and petA from level 5.
                    Assert.Contains((level <= 4 ? "<petB>" : "<petA>") + " \"", game.Host.Screen());
                }
            }
            GameRecordUtil.AddCurrency(UICurrencyType.Coin, 2000);
            // At level 8 this upgrade click changes nothing: no coins are taken and the screen
            // shows the max-level message.
            game.Do("click PetPanel_W BtnLevelUpPet");
            Assert.Equal(new[] { 8, 2000 }, new[] { Pet_Manager.GetPetLevel(1), GameRecordUtil.GetCurrency(UICurrencyType.Coin) });
            Assert.Contains("宠物已满级", game.Host.Screen());

            GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 100);
            game.Do("click PetPanel_W/list/Pet_4 OnClick");
            // One-key levelling takes pet 4 straight to 8 and spends all 100 diamonds.
            game.Do("click PetPanel_W BtnOneKeyLevel");
            Assert.Equal(new[] { 8, 0 }, new[] { Pet_Manager.GetPetLevel(4), GameRecordUtil.GetCurrency(UICurrencyType.Diamond) });

            Pet_Manager.SetPetLevel(2, 1);
            game.Do("click PetPanel_W/list/Pet_2 OnClick");
            game.Do("click PetPanel_W OnLevelUp");
            // With no watermelons, feeding opens apple_pay_panel. The 8000 coins are added after
            // that panel opens.
            game.Do("click PetHatchPanel FeedWatermelon");
            GameRecordUtil.AddCurrency(UICurrencyType.Coin, 8000);
            Assert.Contains("[apple_pay_panel]", game.Host.Screen());
            game.Do("click apple_pay_panel buyApple");
            // The buy turns 8000 coins into 10 watermelons.
            Assert.Equal(new[] { 10, 0 }, new[] { GameRecordUtil.GetCurrency(UICurrencyType.Tools7_Watermelon), GameRecordUtil.GetCurrency(UICurrencyType.Coin) });
            Assert.Contains("[PetHatchPanel] \"0\" \"0\" \"0\" \"10\" \"等级:1\" \"0/10\"", game.Host.Screen());
            GameRecordUtil.AddCurrency(UICurrencyType.Tools6_Banana, 1);
            game.Do("click PetHatchPanel FeedBanana");
            game.Do("click PetHatchPanel FeedWatermelon");
            // One banana and one watermelon add 13 experience. Only the watermelon count drops,
            // from 10 to 9.
            Assert.Equal(new[] { 2, 9 }, new[] { Pet_Manager.GetPetLevel(2), GameRecordUtil.GetCurrency(UICurrencyType.Tools7_Watermelon) });
            Assert.Contains("\"等级:2\" \"3/20\"", game.Host.Screen()); // 13 exp of 10: the 3 over are kept
        }
    }

    [Fact]
    public void RidePricedByItsCurrencyTypeBoughtUpgradedToMaxTrialBoughtWithDiamonds()
    {
        using (TestGame game = new TestGame())
        {
            game.Do("show Ride_Panel");
            game.Do("click Ride_Panel BtnChooseRide_1");
            // Ride 1 is priced in diamonds. Buying it without 100 diamonds opens the currency
            // panel and does not grant the ride.
            Assert.Contains("\"恐龙\" \"人家还只是个恐龙蛋\" \"购买\" \"100钻石购买\"", game.Host.Screen());
            game.Do("click Ride_Panel BtnBuyRide");
            Assert.Contains("[CurrencyBuyPanel_2]", game.Host.Screen());
            Assert.False(RideDataManager.instance.IsRideHave(1));
            GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 100);
            GameRecordUtil.AddCurrency(UICurrencyType.Coin, 6000);
            game.Do("click Ride_Panel BtnBuyRide");
            // The purchase spends the 100 diamonds and starts ride 1 at level 1. The 6000 coins
            // are left for the upgrades.
            Assert.Equal(new[] { 1, 0 }, new[] { RideDataManager.instance.GetRideLevel(1), GameRecordUtil.GetCurrency(UICurrencyType.Diamond) });
            Assert.Contains("\"恐龙\" \"1\"", game.Host.Screen());
            game.Do("click Ride_Panel BtnUpdateRide");
            // The two upgrades cost 2000 and then 4000, taking 6000 coins to 4000 and then 0. Ride
            // 1 reaches level 3, which IsRideMax reports as the maximum.
            Assert.Equal(new[] { 2, 4000 }, new[] { RideDataManager.instance.GetRideLevel(1), GameRecordUtil.GetCurrency(UICurrencyType.Coin) });
            game.Do("click Ride_Panel BtnUpdateRide");
            Assert.Equal(new[] { 3, 0 }, new[] { RideDataManager.instance.GetRideLevel(1), GameRecordUtil.GetCurrency(UICurrencyType.Coin) });
            Assert.True(RideDataManager.instance.IsRideMax(1));
            Assert.True(game.Active("Ride_Panel/max"));
            Assert.False(game.Active("Ride_Panel/have/btnLevel"));
            game.Do("click Ride_Panel BtnChooseRide_2");
            Assert.Contains("\"机甲\" \"成为战神的道路总是曲折的\" \"购买\" \"190钻石购买\"", game.Host.Screen());
            // The wait lets the chosen ride's model appear with its rider seat active.
            game.Do("wait 5");
            Assert.True(game.Active("Ride_Panel/model/JiJia(Clone)/seat/rider1"));
            game.Do("click Ride_Panel BtnNotRide");
            game.Do("click Ride_Panel BtnChooseRide_1"); // an owned ride chosen after "no ride" is the one taken
            game.Do("click Ride_Panel BtnStartGame");
            // Starting the game keeps ride 1 as the current ride and returns to the mission list.
            Assert.Equal(1, RideDataManager.instance.CurRideID);
            Assert.True(game.Active("Panel_MISSION_New"));

            // A player is spawned for the in-level ride panel.
            Player(game);
            game.Do("show RideSelectPanel");
            game.Do("click RideSelectPanel BtnGetRide_2");
            Assert.False(RideDataManager.instance.IsRideHave(2));
            GameRecordUtil.AddCurrency(UICurrencyType.Diamond, 190);
            // Without diamonds the first click leaves ride 2 unowned. With 190 diamonds, the click
            // buys it at level 1, makes it current, spends them all and closes the panel.
            game.Do("click RideSelectPanel BtnGetRide_2");
            Assert.Equal(new[] { 1, 2, 0 }, new[] { RideDataManager.instance.GetRideLevel(2), RideDataManager.instance.CurRideID, GameRecordUtil.GetCurrency(UICurrencyType.Diamond) });
            Assert.False(game.Active("RideSelectPanel"));
        }
    }

    [Fact]
    public void OldGameOverAndStartPanelButtons()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Player(game);
            GameObject point = new GameObject("point");
            point.transform.position = new Vector3(5, 1, 0);
            // The resurrect point sits at x = 5 and is triggered by the player's collider.
            // Resurrect moves the player back to it.
            point.AddComponent<ResurrectPoint>().SendMessage("OnTriggerEnter", player.GetComponent<Collider>(), SendMessageOptions.RequireReceiver);
            game.Do("show GameOverPanel");
            game.Do("click GameOverPanel/over Resurrect");
            Assert.Equal(5f, player.transform.position.x);
            Assert.False(game.Active("GameOverPanel/over"));
            // The over panel is reactivated so its store button can be clicked. The store then
            // records it as the first back panel.
            game.Host.Find("GameOverPanel/over").SetActive(true);
            game.Do("click GameOverPanel/over OnStore");
            Assert.True(game.Active("GameOverPanel/store"));
            Assert.Equal(game.Host.Find("GameOverPanel/over"), PlayUIManager.self.backPanels[0]);
            // With CurrentMission set to 2, Restart loads the scene guanka02.
            TmpRecordMgr.Instance.CurrentMission = 2;
            game.Do("click GameOverPanel/over Restart");
            Assert.Equal("guanka02", Application.loadedLevelName);

            TmpRecordMgr.Instance.isOverNext = true;
            game.Do("show game_START");
            // When isOverNext is set, OnStartOver removes game_START and clears the flag.
            game.Do("click game_START OnStartOver");
            Assert.Null(UIManager.instance.GetPanel("game_START"));
            Assert.False(TmpRecordMgr.Instance.isOverNext);
        }
    }
}
