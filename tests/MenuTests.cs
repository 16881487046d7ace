/*
 * Drives the menu screens through a TestGame host. Each test opens panels with "show", presses
 * buttons with "click <panel> <method>" and advances time with "wait". It then checks three
 * things: the saved record through GameRecordUtil, which panels are shown through UIManager, and
 * the rendered labels through Host.Screen(). The static Coins and Active helpers read that shared
 * state. ShowRoles resets the static switches before opening the role screen. Static flags changed
 * inside a test are reset in finally blocks, because static fields keep their values after the
 * TestGame is disposed at the end of each using block.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads the coin balance fresh on every access, so each assertion sees the value after the
    /// clicks that came before it.
    /// </summary>
    static int Coins
    {
        get { return GameRecordUtil.GetCurrency(UICurrencyType.Coin); }
    }

    /// <summary>
    /// A panel that is hidden but still loaded counts as inactive here; GetPanel still finds it, as
    /// PanelsHideDestroyAndReturnToTheMainUi shows.
    /// </summary>
    static bool Active(string panel)
    {
        return UIManager.instance.IsPanelActive(panel);
    }

    /// <summary>
    /// Role screen captions and purchase results depend on isSpecialUser and TestPaid, and an
    /// earlier test may have changed them, so both are put into the plain-user, unpaid state first.
    /// The menu bar is shown after Role_Panel so that both are active together.
    /// </summary>
    static void ShowRoles(TestGame game)
    {
        UIManager.isSpecialUser = false;
        PaymentSDK.TestPaid = false;
        game.Do("show Role_Panel");
        game.Do("show PublicMenuPanel");
    }

    [Fact]
    public void RoleScreenBrowsesAndBuysWithCoinsOnlyWhenThereAreEnough()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // Screen text lists each label in quotes, separated by spaces. Role 1 starts owned at
            // level 1, shown next to its name.
            Assert.Contains("\"熊大\" \"Lv1\"", game.Host.Screen());
            // Each left click moves the selection up one role ID (1 to 2 to 3), and the choice is
            // written to the record under RoleID at once.
            game.Do("click Role_Panel OnLeftClick");
            game.Do("click Role_Panel OnLeftClick");
            Assert.Equal(3, GameRecordUtil.GetInt("RoleID"));
            // With no coins, buying role 3 leaves its level at 0 and opens the coin purchase
            // dialog with its 10000 coin offer instead.
            game.Do("click Role_Panel OnRoleBuy");
            Assert.Equal(0, GameRecordUtil.GetRoleLevel(3));
            Assert.True(Active("CurrencyBuyPanel_2"));
            Assert.Contains("\"10000金币\"", game.Host.Screen());
            game.Do("click CurrencyBuyPanel_2 OnClose");
            // Buying with 8500 coins leaves 500, so this role costs 8000 coins. The purchase sets
            // its level straight to 2, not 1, and the on-screen balance updates in the same step.
            GameRecordUtil.AddCurrency(UICurrencyType.Coin, 8500);
            game.Do("click Role_Panel OnRoleBuy");
            Assert.Equal(2, GameRecordUtil.GetRoleLevel(3));
            Assert.Equal(500, Coins);
            Assert.Contains("\"500\"", game.Host.Screen());
            // One right step goes back to role 2, which shows a money price rather than a coin
            // price. A second step reaches role 1, which is owned, so no price caption remains.
            game.Do("click Role_Panel OnRightClick");
            Assert.Contains("\"资费10元\"", game.Host.Screen());
            game.Do("click Role_Panel OnRightClick");
            Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
            Assert.DoesNotContain("资费", game.Host.Screen());
        }
    }

    [Fact]
    public void RoleUpgradeIsFreeOnceThenPaidAndClosesBack()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // The first upgrade of role 1 is offered free, and taking it raises the level from 1
            // to 2.
            game.Do("click Role_Panel OnlevelUp");
            Assert.Contains("\"免费升级\"", game.Host.Screen());
            game.Do("click RoleupPanel OnUpdate");
            Assert.Equal(2, GameRecordUtil.GetRoleLevel(1));
            // Later single and all-level upgrades are paid, so with TestPaid false the level stays
            // at 2.
            game.Do("click RoleupPanel OnUpdate");
            game.Do("click RoleupPanel OnUpdateAll");
            Assert.Equal(2, GameRecordUtil.GetRoleLevel(1));
            // Stepping right inside the upgrade panel changes the role that Role_Panel shows after
            // closing. Its level label then reads as not unlocked, so the upgrade panel's choice
            // carries back to the role screen.
            game.Do("click RoleupPanel OnRoleRight");
            game.Do("click RoleupPanel OnClose");
            Assert.False(Active("RoleupPanel"));
            Assert.True(Active("Role_Panel"));
            Assert.Equal("未解锁", game.Host.Find("Role_Panel/left/levelshow").GetComponent<UILabel>().text);
        }
    }

    [Fact]
    public void MaxLevelRoleShowsTipInsteadOfUpgrade()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // Adding 4 to the starting level 1 gives 5, the top level. At that level OnlevelOver
            // shows a tip and does not open RoleupPanel.
            GameRecordUtil.AddRoleLevel(1, 4);
            game.Do("click Role_Panel OnlevelUp");
            game.Do("click Role_Panel OnlevelOver");
            Assert.False(Active("RoleupPanel"));
            Assert.Contains("当前角色已满级！", game.Host.Screen());
        }
    }

    [Fact]
    public void SpecialUserConfirmsThePriceAndUnpaidGetsNothing()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // Role 1 moves to level 2, so the next upgrade goes to level 3. A special user must
            // confirm its price of 6 in SpecialUserPanel first.
            GameRecordUtil.AddRoleLevel(1, 1);
            game.Do("click Role_Panel OnlevelUp");
            UIManager.isSpecialUser = true;
            try
            {
                game.Do("click RoleupPanel OnUpdate");
                Assert.Contains("\"是否花费6元购买角色升到3级\"", game.Host.Screen());
                // Confirming without payment leaves the level at 2 and closes the confirmation.
                // Cancelling the all-levels confirmation returns to the open RoleupPanel.
                game.Do("click SpecialUserPanel CliceSure");
                Assert.Equal(2, GameRecordUtil.GetRoleLevel(1));
                Assert.False(Active("SpecialUserPanel"));
                game.Do("click RoleupPanel OnUpdateAll");
                game.Do("click SpecialUserPanel BtnCanel");
                Assert.False(Active("SpecialUserPanel"));
                Assert.True(Active("RoleupPanel"));
            }
            finally
            {
                // Reset even when an assertion fails, so later tests start in the plain-user
                // state.
                UIManager.isSpecialUser = false;
            }
        }
    }

    [Fact]
    public void MenuBarBuysCurrencyAndOpensGifts()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // The diamond pack dialog offers 120 diamonds. Buying unpaid grants none.
            game.Do("click PublicMenuPanel ClickBuyDiam");
            Assert.Contains("\"120钻石\"", game.Host.Screen());
            game.Do("click CurrencyBuyPanel_2 OnBuy");
            Assert.Equal(0, GameRecordUtil.GetCurrency(UICurrencyType.Diamond));
            game.Do("click CurrencyBuyPanel_2 OnClose");
            // The privilege button and the super gift button each open their own gift panel.
            game.Do("click PublicMenuPanel ClickBtnTeQuan");
            Assert.True(Active("Panel_DashengGift"));
            game.Do("click PublicMenuPanel OnSuperGift");
            Assert.True(Active("Panel_SuperGift"));
            // Moving to the tools screen hides Role_Panel; both of its currency counters read 0.
            // OnBack shows the role screen and the menu bar together again.
            game.Do("click PublicMenuPanel ClicktoTools");
            Assert.False(Active("Role_Panel"));
            Assert.Contains("[Tools_Panel] \"0\" \"0\"", game.Host.Screen());
            game.Do("click Tools_Panel OnBack");
            Assert.False(Active("Tools_Panel"));
            Assert.True(Active("Role_Panel") && Active("PublicMenuPanel"));
            // Back from the menu bar finishes only after a delay; the one-second wait lets it
            // reach LogoMAIN before the checks.
            game.Do("click PublicMenuPanel OnBack");
            game.Do("wait 1");
            Assert.False(Active("Role_Panel"));
            Assert.True(Active("LogoMAIN"));
        }
    }

    [Fact]
    public void NotEnoughCurrencyDialogLeadsToTheShop()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // Show is called directly, not through a click, so a zero wait is needed before the
            // panel appears in Screen(). Angle brackets in the screen text hold an image name.
            SureBuyCurPanel.Show(UICurrencyType.Diamond);
            game.Do("wait 0");
            Assert.Contains("[SureBuyCurrPanel] \"钻石购买\"", game.Host.Screen());
            Assert.Contains("<7>", game.Host.Screen());
            // Confirming closes the dialog and opens the currency shop.
            game.Do("click SureBuyCurrPanel ClickSure");
            Assert.False(Active("SureBuyCurrPanel"));
            Assert.True(Active("CurrShopPanel"));
            game.Do("click CurrShopPanel ClickClose");
            Assert.False(Active("CurrShopPanel"));
        }
    }

    [Fact]
    public void GiftPanelsShowPricesSwitchAndCloseUnpaid()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // Each gift panel prints its price. Switching to the other gift with the arrow and
            // buying unpaid leaves role 4, and later role 8, unowned.
            game.Do("show Panel_DashengGift");
            Assert.Contains("本次需支付资费20元", game.Host.Screen());
            game.Do("click Panel_DashengGift ClicktoRight");
            game.Do("click Panel_DashengGift OnBuy");
            Assert.Equal(0, GameRecordUtil.GetRoleLevel(4));
            game.Do("click Panel_DashengGift OnClose");
            Assert.False(Active("Panel_DashengGift"));
            game.Do("show Panel_JijiaGift");
            Assert.Contains("本次需支付资费15元", game.Host.Screen());
            game.Do("click Panel_JijiaGift ClicktoLeft");
            game.Do("click Panel_JijiaGift OnBuy");
            Assert.Equal(0, GameRecordUtil.GetRoleLevel(8));
            game.Do("click Panel_JijiaGift OnClose");
            // OnXEGift on the role screen opens GiftBagPanel with a price of 15. Buying unpaid and
            // closing leaves role 8 at level 0.
            game.Do("click Role_Panel OnXEGift");
            Assert.Contains("\"花费15元即可购买\"", game.Host.Screen());
            game.Do("click GiftBagPanel ClickBuy");
            game.Do("click GiftBagPanel OnClose");
            Assert.False(Active("GiftBagPanel"));
            Assert.Equal(0, GameRecordUtil.GetRoleLevel(8));
        }
    }

    [Fact]
    public void SuggestionsTurnAndCloseWithTheCallbackUnpaid()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            game.Do("show SuggestPanel");
            // The whole screen text is compared: a right step changes it and a left step restores
            // it exactly.
            string first = game.Host.Screen();
            game.Do("click SuggestPanel OnRight");
            Assert.NotEqual(first, game.Host.Screen());
            game.Do("click SuggestPanel OnLeft");
            Assert.Equal(first, game.Host.Screen());
            bool closed = false;
            // The hide callback is attached after showing. It runs on cancel but not on an unpaid
            // buy.
            SuggestsPanel.Instance.SetHideCall(() => closed = true);
            game.Do("click SuggestPanel OnClickBuy");
            Assert.False(closed);
            game.Do("click SuggestPanel OnClickCanel");
            Assert.False(Active("SuggestPanel"));
            Assert.True(closed);
        }
    }

    [Fact]
    public void UnownedRoleAtStartSuggestsItsPurchase()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // One left step selects role 2, which is unowned, so StartGame opens a purchase
            // suggestion for it instead of starting. An unpaid buy closes the suggestion without
            // granting the role.
            game.Do("click Role_Panel OnLeftClick");
            game.Do("click PublicMenuPanel StartGame");
            Assert.True(Active("RoleBuySuggest"));
            Assert.Contains("\"光头强\"", game.Host.Screen());
            game.Do("click RoleBuySuggest OnBuy");
            Assert.Equal(0, GameRecordUtil.GetRoleLevel(2));
            Assert.False(Active("RoleBuySuggest"));
            game.Do("click PublicMenuPanel StartGame");
            // Cancelling sets the selection back to role 1, so the third StartGame goes on to
            // Ride_Panel.
            game.Do("click RoleBuySuggest ClickBtnCancel");
            Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
            game.Do("click PublicMenuPanel StartGame");
            Assert.True(Active("Ride_Panel"));
        }
    }

    [Fact]
    public void RedEnvelopeGrantsCoinsAndReturnsToTheRun()
    {
        using (TestGame game = new TestGame())
        {
            // The run screen is shown and then hidden so the red envelope panel has something to
            // return to; it is active again at the end.
            game.Do("show game_running");
            UIManager.instance.HidePanel("game_running");
            game.Do("show hongbaoPanel");
            game.Do("click hongbaoPanel OnButtonClick");
            game.Do("click hongbaoPanel OnButtonClick");
            // After the two clicks the balance is 100.
            Assert.Equal(100, Coins);
            // The panel is still open 0.8 seconds after the clicks and gone by 1.1 seconds, when
            // game_running is shown again.
            game.Host.Wait(0.8f);
            Assert.True(Active("hongbaoPanel"));
            game.Host.Wait(0.3f);
            Assert.False(Active("hongbaoPanel"));
            Assert.True(Active("game_running"));
        }
    }

    [Fact]
    public void HintAndUnlockAllPanelsClose()
    {
        using (TestGame game = new TestGame())
        {
            game.Do("show HintPanel");
            game.Do("click HintPanel ClickClose");
            Assert.False(Active("HintPanel"));
            // Showing this panel sets Time.timeScale to 0, and closing it sets it back to 1. An
            // unpaid buy unlocks nothing.
            game.Do("show RoleAllUnLockPanel");
            Assert.Equal(0f, Time.timeScale);
            game.Do("click RoleAllUnLockPanel OnBuy");
            Assert.Equal(0, GameRecordUtil.GetRoleLevel(2));
            game.Do("click RoleAllUnLockPanel OnClose");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Active("RoleAllUnLockPanel"));
        }
    }

    [Fact]
    public void StrongerMenuLeadsToRoleStrongerWhichUpgradesFreeOnceThenPays()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            game.Do("show StrongerChoosePanel2");
            Assert.Contains("\"升级\" \"购买\"", game.Host.Screen());
            // OnRoleUpdate opens RoleStrongerPanel with a free first upgrade. The later single and
            // all upgrades are paid, so role 1 stops at level 2.
            game.Do("click StrongerChoosePanel2 OnRoleUpdate");
            Assert.Contains("\"免费\"", game.Host.Screen());
            game.Do("click RoleStrongerPanel OnUpdate");
            game.Do("click RoleStrongerPanel OnUpdate");
            game.Do("click RoleStrongerPanel OnAllUpdate");
            Assert.Equal(2, GameRecordUtil.GetRoleLevel(1));
            game.Do("click RoleStrongerPanel OnClose");
            Assert.False(Active("RoleStrongerPanel"));
            // GoRole closes the chooser and shows the role screen.
            game.Do("click StrongerChoosePanel2 GoRole");
            Assert.False(Active("StrongerChoosePanel2"));
            Assert.True(Active("Role_Panel"));
        }
    }

    [Fact]
    public void TooWeakTipOffersUpgradeThenStrongerAtMaxLevel()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            game.Do("show StrongerTipsPanel2");
            // At role 1's starting level the tip offers an upgrade. Opening RoleupPanel hides the
            // tip, and closing RoleupPanel brings the tip back.
            Assert.Contains("\"我要升级\"", game.Host.Screen());
            game.Do("click StrongerTipsPanel2 OnUpdate");
            Assert.True(Active("RoleupPanel"));
            Assert.False(Active("StrongerTipsPanel2"));
            game.Do("click RoleupPanel OnClose");
            Assert.True(Active("StrongerTipsPanel2"));
            // The tip is hidden and shown again after role 1 reaches level 5, and it then offers
            // the other option.
            GameRecordUtil.AddRoleLevel(1, 4);
            UIManager.instance.HidePanel("StrongerTipsPanel2");
            game.Do("show StrongerTipsPanel2");
            Assert.Contains("\"我要变强\"", game.Host.Screen());
            game.Do("click StrongerTipsPanel2 OnClose");
            Assert.False(Active("StrongerTipsPanel2"));
        }
    }

    [Fact]
    public void RoleGiftClosesOnlyWhenPaid()
    {
        using (TestGame game = new TestGame())
        {
            // Create builds the panel from a config with no show step. An unpaid buy keeps it
            // open, the config's icon appears as its image, and the roleXD_SX child is active.
            RoleGiftPanel.Create(new SuggestsConfig { payID = 33, icon = "suggest33" });
            game.Do("click RoleGiftPanel OnBuy");
            Assert.True(Active("RoleGiftPanel"));
            Assert.Contains("<suggest33>", game.Host.Screen());
            Assert.True(UIManager.instance.GetPanel("RoleGiftPanel").transform.Find("roleXD_SX").gameObject.activeSelf);
        }
    }

    [Fact]
    public void ToastShowsAndGoesAndTextTypesOut()
    {
        using (TestGame game = new TestGame())
        {
            // The toast appears after a zero wait and is gone two seconds later.
            UITipsShow.self.showAlertTip("tip");
            game.Do("wait 0");
            Assert.Contains("\"tip\"", game.Host.Screen());
            game.Do("wait 2");
            Assert.DoesNotContain("tip", game.Host.Screen());

            GameObject typer = new GameObject("typer");
            // The component is added bare, so its label is assigned by hand. After a zero wait
            // only the first character shows; one second later all three are shown and isShowEnd
            // is set.
            ShowText text = typer.AddComponent<ShowText>();
            text.label = typer.AddComponent<UILabel>();
            text.StartShow("abc");
            game.Do("wait 0");
            Assert.Equal("a", text.label.text);
            game.Do("wait 1");
            Assert.Equal("abc", text.label.text);
            Assert.True(text.isShowEnd);
        }
    }

    [Fact]
    public void MusicFollowsTheVolumeSetting()
    {
        using (TestGame game = new TestGame())
        {
            GameObject bg = new GameObject("bg");
            // The object stays inactive while MusicManager is added, so isBackgroundMusic is
            // already true when Unity runs the component's Awake and OnEnable on activation.
            bg.SetActive(false);
            AudioSource source = bg.AddComponent<AudioSource>();
            bg.AddComponent<MusicManager>().isBackgroundMusic = true;
            bg.SetActive(true);
            // Setting MusicVolumn changes the background source's volume at once.
            GameRecordUtil.MusicVolumn = 0.5f;
            Assert.Equal(0.5f, source.volume);
            // The second AudioSource on musicManager.self plays effects. At volume 0 onChoseRole
            // plays nothing; at volume 1 it plays the first RolesChose clip.
            AudioSource effects = musicManager.self.GetComponents<AudioSource>()[1];
            GameRecordUtil.MusicVolumn = 0f;
            musicManager.self.onChoseRole();
            Assert.False(effects.isPlaying);
            GameRecordUtil.MusicVolumn = 1f;
            musicManager.self.onChoseRole();
            Assert.True(effects.isPlaying);
            Assert.Equal(musicManager.self.RolesChose[0], effects.clip);
            bg.SetActive(false);
        }
    }

    [Fact]
    public void PanelsHideDestroyAndReturnToTheMainUi()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // HidePanel without the flag only deactivates, so GetPanel still finds the panel. With
            // true, the panel is destroyed.
            UIManager.instance.HidePanel("PublicMenuPanel");
            Assert.False(Active("PublicMenuPanel"));
            Assert.NotNull(UIManager.instance.GetPanel("PublicMenuPanel"));
            UIManager.instance.HidePanel("PublicMenuPanel", true);
            Assert.Null(UIManager.instance.GetPanel("PublicMenuPanel"));
            game.Do("show boss_UI");
            UIManager.instance.HideBossUI();
            Assert.False(Active("boss_UI"));
            UIManager.instance.ShowBossUI();
            Assert.True(Active("boss_UI"));
            // After ResetBossUI, ShowBossUI no longer shows the boss UI.
            UIManager.instance.ResetBossUI();
            UIManager.instance.ShowBossUI();
            Assert.False(Active("boss_UI"));
            UIManager.instance.HideAllPanel();
            Assert.False(Active("Role_Panel"));
            game.Do("show game_BoxOpen");
            // goToPetPanel loads the "main UI" scene. After one second Role_Panel is active, with
            // its Guide child shown.
            game.Do("click game_BoxOpen goToPetPanel");
            game.Do("wait 1");
            Assert.Equal("main UI", Application.loadedLevelName);
            Assert.True(Active("Role_Panel"));
            Assert.True(game.Active("Role_Panel/Guide"));
        }
    }

    [Fact]
    public void PayCaptionsFollowTheServerSwitches()
    {
        using (TestGame game = new TestGame())
        {
            ShowRoles(game);
            // Role 2 is selected, so StartGame opens the purchase suggestion. Its head image,
            // price text and button captions follow GameDefine.isShowPayCount and showBtnCount. A
            // special user sees a different caption on the super gift.
            game.Do("click Role_Panel OnLeftClick");
            try
            {
                GameDefine.isShowPayCount = ShowPayCountType.消失;
                GameDefine.showBtnCount = 2;
                game.Do("click PublicMenuPanel StartGame");
                Assert.Contains("[RoleBuySuggest] <head2> \"光头强\" \"领取\"", game.Host.Screen());
                UIManager.instance.HidePanel("RoleBuySuggest");
                GameDefine.isShowPayCount = ShowPayCountType.减小;
                GameDefine.showBtnCount = 1;
                game.Do("click PublicMenuPanel StartGame");
                Assert.Contains("\"是否花费10元\" \"解锁\"", game.Host.Screen());
                UIManager.isSpecialUser = true;
                game.Do("show Panel_SuperGift");
                Assert.Contains("\"立即购买\"", game.Host.Screen());
            }
            finally
            {
                // Reset to 默认, 0 and false even on failure, since these statics outlive the test.
                GameDefine.isShowPayCount = ShowPayCountType.默认;
                GameDefine.showBtnCount = 0;
                UIManager.isSpecialUser = false;
            }
        }
    }

    [Fact]
    public void SetModelReplacesTheLoadedModel()
    {
        using (TestGame game = new TestGame())
        {
            Transform parent = new GameObject("parent").transform;
            // A second SetModel on the same parent replaces the first model. One child is left,
            // named after the later prefab and scaled by the fourth argument.
            UIManager.instance.SetModel("prefab/pet/pet1_1", parent, Vector3.one, Vector3.one * 2, Vector3.zero);
            UIManager.instance.SetModel("prefab/pet/pet2_1", parent, Vector3.one, Vector3.one * 2, Vector3.zero);
            Assert.Equal(1, parent.childCount);
            Assert.Equal("pet2_1(Clone)", parent.GetChild(0).name);
            Assert.Equal(Vector3.one * 2, parent.GetChild(0).localScale);
            UIManager.instance.SetModel(parent.GetChild(0).gameObject, parent, Vector3.zero, Vector3.one, Vector3.zero, true);
            Assert.Equal(Vector3.one, parent.localScale);
        }
    }

    [Fact]
    public void InLevelSwapOffersRolesAndPicksOne()
    {
        using (TestGame game = new TestGame())
        {
            // The camera and player initializer need one frame before PlayerControl.self exists.
            TmpRecordMgr.Instance.Reset(1);
            new GameObject("Camera").AddComponent<CameraControl>();
            new GameObject("InitPlayer").AddComponent<InitPlayer>();
            game.Host.Wait(GameHost.FrameTime);
            PlayerControl first = PlayerControl.self;
            game.Do("show game_running");
            // Showing the role picker hides the run screen. Clicking role3 closes the picker,
            // shows the run screen again, records chooseId 3 and replaces the player object.
            game.Do("show RoleSelectPanel");
            Assert.False(Active("game_running"));
            Assert.Contains("[RoleSelectPanel] <head", game.Host.Screen());
            game.Do("click RoleSelectPanel/roles/role3 OnClick");
            Assert.False(Active("RoleSelectPanel"));
            Assert.True(Active("game_running"));
            Assert.Equal(3, UIManager.instance.GetPanel("RoleSelectPanel").GetComponent<RoleSelectPanel>().chooseId);
            Assert.NotSame(first, PlayerControl.self);
        }
    }
}
