/*
 * Plays gameplay scenarios without an engine through TestGame and its GameHost. Each test builds a
 * level with Level and adds the objects a prefab would hold, built by Monster, Trigger and Pickup.
 * Engine events are sent by SendMessage: trigger entries, floor contacts, and presses and drags on
 * the joystick. Host.Wait then advances time before the asserts on positions, HUD labels, panels
 * and TmpRecordMgr's counts. The static ground contact is set by Level and read afterwards, so
 * Level must run before any test that sends OnCollisionExit with it.
 */
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// The floor contact from the latest Ground call. Tests send it with OnCollisionExit to take
    /// the player off the floor, and the mine car test uses its collider as what the tree falls on.
    /// Each Level call replaces it.
    /// </summary>
    static Collision ground;

    /// <summary>
    /// A level as its scene holds it: the camera, the score effects, a resurrect point with the props under it,
    /// and the InitPlayer that spawns the player and the joystick; the player on the ground inside the point, past its entrance animation.
    /// </summary>
    static PlayerControl Level(TestGame game, params GameObject[] props)
    {
        // The run record is reset before any level object exists, because the tests read its
        // playerStat counts, Honey and rewardNum afterwards.
        TmpRecordMgr.Instance.Reset(1);
        CameraControl camera = new GameObject("Camera").AddComponent<CameraControl>();
        // The camera's Star starts hidden; the star pickup in EachPickupAppliesItsEffectOnce must
        // show it.
        camera.Star = new GameObject("Star");
        camera.Star.SetActive(false);
        ScoreManager score = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        // One Effect prefab serves every score, nut and fruit effect. A test can then count
        // spawned effects under the single name Effect(Clone), whatever item made them.
        GameObject effect = Resources.Load<GameObject>("player/Effect");
        score.scores = new[] { effect };
        score.nut = effect;
        score.fruit = new ScoreManager.Fruit { apple = effect, orange = effect, banana = effect, watermelon = effect };
        // The resurrect point is a trigger at the origin, which is where revive and Resurrect put
        // the player back, as the death test asserts with Vector3.zero.
        GameObject point = new GameObject("ResurrectPoint");
        point.AddComponent<BoxCollider>().isTrigger = true;
        point.AddComponent<ResurrectPoint>();
        // Props become children of the point so that a revive puts them back: the crate returns to
        // (5, 1, 0) after a paid revive, and the water, car, stone and tree return after
        // Resurrect.
        foreach (GameObject prop in props)
        {
            prop.transform.parent = point.transform;
        }
        new GameObject("InitPlayer").AddComponent<InitPlayer>();
        // One frame lets InitPlayer spawn the player, so PlayerControl.self is set on the next
        // line.
        game.Host.Wait(GameHost.FrameTime);
        PlayerControl player = PlayerControl.self;
        Ground(player);
        // RequireReceiver makes a missing OnTriggerEnter handler show as an error instead of
        // passing unnoticed.
        point.SendMessage("OnTriggerEnter", player.GetComponent<Collider>(), SendMessageOptions.RequireReceiver);
        game.Host.Wait(0.1f);
        // OnInitOver ends the entrance animation; each 0.1 s wait lets the step before it take
        // effect.
        player.SendMessage("OnInitOver");
        game.Host.Wait(0.1f);
        return player;
    }

    /// <summary>
    /// The engine's contact of the player's feet with a floor.
    /// </summary>
    static void Ground(PlayerControl player)
    {
        GameObject floor = new GameObject("floor");
        // A single contact at the player's own position with an upward normal puts the floor under
        // the player's feet.
        ground = new Collision { collider = floor.AddComponent<BoxCollider>(), contacts = new[] { new ContactPoint { point = player.transform.position, normal = Vector3.up } } };
        player.SendMessage("OnCollisionEnter", ground, SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// A bare trigger on the given layer. The receiver goes by the layer: on
    /// Layer.MonsterAttackIndex the player takes it as a bite costing one heart.
    /// </summary>
    static Collider Trigger(string name, int layer)
    {
        GameObject go = new GameObject(name);
        go.layer = layer;
        Collider collider = go.AddComponent<BoxCollider>();
        collider.isTrigger = true;
        return collider;
    }

    static void Touch(Component target, Collider other)
    {
        // The target is told that other entered it, the way the engine reports an overlap.
        target.SendMessage("OnTriggerEnter", other, SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// A monster as its prefab holds it: body, model, stomp trigger and attack trigger.
    /// </summary>
    static Monster Monster(Vector3 position)
    {
        // The root stays inactive until every part and field is set, so the Monster component
        // first runs with its model, triggers and hp in place.
        GameObject go = new GameObject("monster");
        go.SetActive(false);
        go.transform.position = position;
        go.AddComponent<Rigidbody>();
        go.AddComponent<CapsuleCollider>();
        go.AddComponent<AudioSource>();
        Monster monster = go.AddComponent<Monster>();
        go.AddComponent<Animator>(); // on the root, it plays on once the model is hidden
        monster.monster = new GameObject("model");
        monster.monster.transform.parent = go.transform;
        // The stomp trigger carries a MonsterTrigger that points back at the monster; touching it
        // is how tests step on or hit the monster.
        monster.trigger = Trigger("trigger", Layer.MonsterTriggerIndex);
        monster.trigger.gameObject.AddComponent<MonsterTrigger>().monster = monster;
        monster.triggerAttack = Trigger("attack", Layer.MonsterAttackIndex);
        // The chained assignment hangs both triggers under the root.
        monster.trigger.transform.parent = monster.triggerAttack.transform.parent = go.transform;
        // With one hit point, a single stomp or nut kills; dropBigCoin makes the death leave one
        // bigCoin(Clone).
        monster.maxHP = 1;
        monster.dropBigCoin = true;
        monster.bodys = new GameObject[0];
        go.SetActive(true);
        return monster;
    }

    static PropTrigger Pickup(eProp type)
    {
        GameObject go = new GameObject(type.ToString());
        go.AddComponent<BoxCollider>().isTrigger = true;
        PropTrigger prop = go.AddComponent<PropTrigger>();
        prop.type = type;
        return prop;
    }

    /// <summary>
    /// The player runs into a pickup (the engine may report it twice before it goes).
    /// </summary>
    static void Take(TestGame game, eProp type)
    {
        // The double touch stands for the engine's double report. Tests that read counts
        // afterwards expect each effect once, such as one NutCount per nut.
        PropTrigger prop = Pickup(type);
        Touch(prop, PlayerControl.self.GetComponent<Collider>());
        Touch(prop, PlayerControl.self.GetComponent<Collider>());
        game.Host.Wait(0.05f);
        // Asserts that the pickup has been destroyed within 0.05 s.
        Assert.True(prop == null);
    }

    static int Count(string name)
    {
        int n = 0;
        // Counts every Transform with exactly that name, so clones are counted by their (Clone)
        // suffix.
        foreach (Transform t in Object.FindObjectsOfType(typeof(Transform)))
        {
            n += t.name == name ? 1 : 0;
        }
        return n;
    }

    [Fact]
    public void PlayerLosesHeartsDiesOpensDeathScreenAndPaidReviveResetsProps()
    {
        using (TestGame game = new TestGame())
        {
            game.Do("show Role_Panel"); // the run is entered from the role screen
            UIManager.instance.HideAllPanel();
            GameObject crate = new GameObject("crate");
            crate.transform.position = new Vector3(5, 1, 0);
            crate.AddComponent<ResetObject>();
            // The crate is a level prop at (5, 1, 0), which the revive must restore.
            PlayerControl player = Level(game, crate);
            // Pressing, dragging 50 to the right for 0.5 s and releasing runs the player right,
            // past x 5.
            InitPlayer.touch.SendMessage("OnPress", true, SendMessageOptions.RequireReceiver);
            InitPlayer.touch.SendMessage("OnDrag", new Vector2(50, 0), SendMessageOptions.RequireReceiver);
            game.Host.Wait(0.5f);
            InitPlayer.touch.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
            Assert.True(player.transform.position.x > 5);
            UILabel blood = PlayPanel.self.bloodLabel;
            Collider attack = Trigger("bite", Layer.MonsterAttackIndex);
            Assert.Equal("X 3", blood.text);
            // The player starts with three hearts. Two touches in the same instant cost only one
            // heart. Each later bite comes 2.1 s after the one before, so it counts too, and the
            // third brings the label to X 0 and the state to dead.
            Touch(player, attack);
            Touch(player, attack);
            Assert.Equal("X 2", blood.text);
            game.Host.Wait(2.1f);
            Touch(player, attack);
            game.Host.Wait(2.1f);
            Touch(player, attack);
            Assert.Equal("X 0", blood.text);
            Assert.Equal(eGameState.dead, GameState.state);
            // The death screen replaces the running HUD 0.1 s later.
            game.Host.Wait(0.1f);
            Assert.True(game.Active("DieOver3Panel"));
            Assert.False(game.Active("game_running"));

            // The role-up and super-gift panels open from the death screen and go back to it when
            // closed; after the gift panel, the death screen's superGift child is shown.
            game.Do("click DieOver3Panel OnRoleUp");
            Assert.True(game.Active("RoleupPanel"));
            Assert.False(game.Active("DieOver3Panel"));
            game.Do("click RoleupPanel OnClose");
            Assert.True(game.Active("DieOver3Panel"));
            game.Do("click DieOver3Panel OnSuperGift");
            Assert.True(game.Active("Panel_SuperGift"));
            game.Do("click Panel_SuperGift OnClose");
            Assert.True(game.Active("DieOver3Panel/superGift"));

            // The crate is moved away so the revive has something to put back.
            crate.transform.position = new Vector3(9, -4, 0);
            // An unpaid revive leaves the death screen and the dead state as they were.
            game.Do("click DieOver3Panel OnRevive");
            Assert.True(game.Active("DieOver3Panel"));
            Assert.Equal(eGameState.dead, GameState.state);
            // TestPaid makes the next revive count as paid; finally clears it so later tests are
            // unpaid even if the click throws.
            PaymentSDK.TestPaid = true;
            try
            {
                game.Do("click DieOver3Panel OnRevive");
            }
            finally
            {
                PaymentSDK.TestPaid = false;
            }
            // A paid revive closes the death screen and brings back 3 hearts. It puts the player
            // at the point and the crate in its place, sets the state to init and lets physics
            // move the player again.
            Assert.False(game.Active("DieOver3Panel"));
            Assert.True(game.Active("game_running"));
            Assert.Equal("X 3", blood.text);
            Assert.Equal(Vector3.zero, player.transform.position);
            Assert.Equal(new Vector3(5, 1, 0), crate.transform.position);
            Assert.Equal(eGameState.init, GameState.state);
            Assert.False(player.GetComponent<Rigidbody>().isKinematic);
        }
    }

    [Fact]
    public void DeathScreenRestartsLevelOrGoesBackToMissions()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            // Three bites 2.1 s apart use up the three hearts and open the death screen.
            for (int i = 0; i < 3; i++)
            {
                Touch(player, Trigger("bite", Layer.MonsterAttackIndex));
                game.Host.Wait(2.1f);
            }
            // Restart loads level 1's scene by the name its config gives.
            game.Do("click DieOver3Panel OnRestart");
            Assert.False(game.Active("DieOver3Panel"));
            Assert.Equal(ConfigManager.Instance.GetLevelConfig(1).scname, Application.loadedLevelName);
            // The death screen is shown again by hand so that Back can be tried; it leads to the
            // mission panel.
            game.Do("show DieOver3Panel");
            game.Do("click DieOver3Panel OnBack");
            Assert.False(game.Active("DieOver3Panel"));
            Assert.True(game.Active("Panel_MISSION_New"));
        }
    }

    [Fact]
    public void JoystickMovesPlayerAndHudButtonsJumpAttackAndThrow()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            GameObject touch = InitPlayer.touch;
            touch.SendMessage("OnPress", true, SendMessageOptions.RequireReceiver);
            // A drag of -50 runs the player left: after 0.5 s it is past x -5 and faces -1. A drag
            // of 100 then carries it more than 5 units to the right.
            touch.SendMessage("OnDrag", new Vector2(-50, 0), SendMessageOptions.RequireReceiver);
            game.Host.Wait(0.5f);
            float x = player.transform.position.x;
            Assert.True(x < -5);
            Assert.Equal(-1, player.Direction);
            touch.SendMessage("OnDrag", new Vector2(100, 0), SendMessageOptions.RequireReceiver);
            game.Host.Wait(0.5f);
            Assert.True(player.transform.position.x > x + 5);
            // Releasing the joystick stops the player, so x is unchanged 0.2 s later.
            touch.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
            x = player.transform.position.x;
            game.Host.Wait(0.2f);
            Assert.Equal(x, player.transform.position.x);

            float y = player.transform.position.y;
            // The jump button lifts the player more than 2 units in 0.2 s.
            game.Do("click game_running OnJump");
            game.Host.Wait(0.2f);
            Assert.True(player.transform.position.y > y + 2);

            // A monster 3 units to the right; after an attack, touching its stomp trigger disables
            // its attack trigger.
            Monster monster = Monster(player.transform.position + new Vector3(3, 0, 0));
            game.Host.Wait(2.1f);
            game.Do("click game_running OnAttack");
            Touch(player, monster.trigger);
            Assert.False(monster.triggerAttack.enabled);
            // No nut has been taken in this test, so the throw button opens nut_pay_panel.
            game.Do("click game_running OnThrow");
            Assert.True(game.Active("nut_pay_panel"));
        }
    }

    [Fact]
    public void MonsterSteppedOnDiesDropsOneCoinAndScores()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            // The monster sits 3 units below the player, and OnCollisionExit takes the player off
            // the floor before the stomp.
            Monster monster = Monster(new Vector3(0, -3, 0));
            player.SendMessage("OnCollisionExit", ground, SendMessageOptions.RequireReceiver);
            game.Host.Wait(2.1f);
            float y = player.transform.position.y;
            player.OnWeightlessnessBounce(Vector3.up, new AnimationCurve(), player.transform.position, 1); // as a weightless pad would
            Touch(player, monster.trigger);
            game.Host.Wait(0.2f);
            Assert.True(player.transform.position.y > y);
            y = player.transform.position.y;
            // One stomp scores 10 and counts one enemy.
            Assert.Equal(10, TmpRecordMgr.Instance.playerStat.Score);
            Assert.Equal(1, TmpRecordMgr.Instance.playerStat.Enemy);
            game.Host.Wait(1f);
            Assert.True(player.transform.position.y < y); // the stomp bounce ends the weightless state: it falls
            Assert.False(monster.monster.activeSelf);
            // The model is hidden and exactly one bigCoin(Clone) has dropped; taking it adds one
            // coin.
            Assert.Equal(1, Count("bigCoin(Clone)"));
            Coin coin = GameObject.Find("bigCoin(Clone)").GetComponent<Coin>();
            Touch(coin, player.GetComponent<Collider>());
            game.Host.Wait(0.05f);
            Assert.True(coin == null);
            Assert.Equal(1, TmpRecordMgr.Instance.playerStat.Coin);
            // Ten seconds later the monster object itself has been destroyed.
            game.Host.Wait(10f);
            Assert.True(monster == null);
        }
    }

    /// <summary>
    /// Coins of the level within the magnet's reach fly to the player, who takes them.
    /// </summary>
    [Fact]
    public void MagnetPullsCoinsInReachToPlayer()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            // near at (5, 2, 0) is within the magnet's reach and far at (12, 2, 0) is not. 0.5 s
            // after the pickup, near sits exactly on the player and far has not moved.
            Coin near = Trigger("coin", Layer.coinIndex).gameObject.AddComponent<Coin>();
            near.transform.position = new Vector3(5, 2, 0);
            Coin far = Trigger("coin", Layer.coinIndex).gameObject.AddComponent<Coin>();
            far.transform.position = new Vector3(12, 2, 0);
            Take(game, eProp.magnet);
            game.Host.Wait(0.5f);
            Assert.Equal(player.transform.position, near.transform.position);
            Assert.Equal(new Vector3(12, 2, 0), far.transform.position);
            Touch(near, player.GetComponent<Collider>());
            game.Host.Wait(0.05f);
            Assert.True(near == null);
            Assert.Equal(1, TmpRecordMgr.Instance.playerStat.Coin);
        }
    }

    [Fact]
    public void ThrownNutFliesAndKillsMonster()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            // The monster is at (8, 4, 0). After a nut is taken and 2 s pass, the throw button is
            // pressed and HandleThrow is sent by hand; 0.1 s later the nut must be between x 4 and
            // 9.
            Monster monster = Monster(new Vector3(8, 4, 0));
            Take(game, eProp.nut);
            game.Host.Wait(2f);
            game.Do("click game_running OnThrow");
            player.SendMessage("HandleThrow");
            Nut nut = Object.FindObjectOfType<Nut>();
            game.Host.Wait(0.1f);
            Assert.InRange(nut.transform.position.x, 4, 9);
            // The hit on the one-hp monster destroys the nut, counts the enemy and disables the
            // stomp trigger.
            Touch(nut, monster.trigger);
            game.Host.Wait(0.05f);
            Assert.True(nut == null);
            Assert.Equal(1, TmpRecordMgr.Instance.playerStat.Enemy);
            Assert.False(monster.trigger.enabled);

            // revived whole: shown, and with its hp back it takes a second nut and lives
            game.Host.Wait(1f);
            Assert.False(monster.monster.activeSelf);
            // maxHP is raised before ResetState so that the refilled hp outlasts one nut.
            monster.maxHP = 2;
            monster.ResetState();
            Assert.True(monster.monster.activeSelf);
            Take(game, eProp.nut);
            game.Host.Wait(2f);
            game.Do("click game_running OnThrow");
            player.SendMessage("HandleThrow");
            nut = Object.FindObjectOfType<Nut>();
            game.Host.Wait(0.1f);
            Touch(nut, monster.trigger);
            Assert.True(monster.trigger.enabled);
        }
    }

    [Fact]
    public void ShootingMonsterFiresBulletThatHurtsPlayer()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            // The bullet template sits far up at y 100, away from the player. The monster clones
            // it, and the test finds the clone by the name bullet(Clone).
            GameObject prefab = new GameObject("bullet");
            prefab.transform.position = new Vector3(0, 100, 0);
            prefab.AddComponent<BoxCollider>().isTrigger = true;
            prefab.AddComponent<MonsterBullet>().moveSpeed = new Vector3(0.2f, 0, 0);
            // A shooting monster at x -5; moveSpeed (0.2, 0, 0) sends its bullet toward positive
            // x, where the player stands.
            Monster monster = Monster(new Vector3(-5, 0, 0));
            monster.isShootMonster = true;
            monster.shootCD = 100;
            monster.shootPrefab = prefab;
            game.Host.Wait(0.5f);
            GameObject bullet = GameObject.Find("bullet(Clone)");
            // After 0.5 s the clone is between x -4 and 0. Touching the player costs one heart,
            // and the bullet is destroyed.
            Assert.InRange(bullet.transform.position.x, -4, 0);
            Touch(bullet.GetComponent<MonsterBullet>(), player.GetComponent<Collider>());
            Assert.Equal("X 2", PlayPanel.self.bloodLabel.text);
            game.Host.Wait(0.05f);
            Assert.True(bullet == null);
        }
    }

    [Fact]
    public void TongueOnRidePullsInMonsterInReach()
    {
        using (TestGame game = new TestGame())
        {
            // Ride 1 is chosen before Level, so the spawned player is on it and OnRideAttack
            // shoots the tongue.
            RideDataManager.instance.SetCurRideID(1);
            PlayerControl player = Level(game);
            // Both monsters carry AdsorbedItem; the one at x 3 is within reach and the one at x 9
            // is not.
            Monster monster = Monster(new Vector3(3, -1, 0));
            monster.gameObject.AddComponent<AdsorbedItem>();
            Monster far = Monster(new Vector3(9, -1, 0));
            far.gameObject.AddComponent<AdsorbedItem>();
            game.Do("click game_running OnRideAttack");
            Assert.True(player.tongueGo.gameObject.activeSelf);
            // After 1 s the near monster has been pulled inside x 1, shrunk and hidden. The far
            // one is still shown, and the tongue has been put away.
            game.Host.Wait(1f);
            Assert.True(monster.transform.position.x < 1);
            Assert.True(monster.transform.localScale.x < 0.5f); // shrunk over the pull
            Assert.False(monster.monster.activeSelf);
            Assert.True(far.monster.activeSelf);
            Assert.False(player.tongueGo.gameObject.activeSelf);
            Assert.False(player.isTongueAttack);
        }
    }

    [Fact]
    public void EachPickupAppliesItsEffectOnce()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            TmpRecordMgr.PlayerStat stat = TmpRecordMgr.Instance.playerStat;
            // Ten pickups in a row; each effect must land once despite Take's double touch.
            foreach (eProp type in new[] { eProp.magnet, eProp.nut, eProp.apple, eProp.orange, eProp.banana, eProp.watermelon, eProp.Chest, eProp.Honey, eProp.heart, eProp.star })
            {
                Take(game, type);
            }
            // Nut count, apple, orange, banana, watermelon, chest and honey must each be 1, and
            // the score 3.
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1, 3 }, new[] { stat.NutCount, stat.Apple, stat.Orange, stat.Banana, stat.WaterMelon, stat.Chest, TmpRecordMgr.Instance.Honey, stat.Score });
            Assert.Equal("X 1", PlayPanel.self.nutLabel.text);
            Assert.True(CameraControl.self.Star.activeSelf);
            game.Host.Wait(0.5f);
            Assert.Equal(1, Count("Effect(Clone)"));

            // The bite takes one heart and the doughnut gives it back, up to 3.
            Touch(player, Trigger("bite", Layer.MonsterAttackIndex));
            Take(game, eProp.doughnut);
            Assert.Equal(3, player.UIHP);

            // The hongbao pickup opens its panel in place of the HUD and counts one reward. It
            // also makes the player's Rigidbody kinematic, so physics stops moving the player.
            Take(game, eProp.hongbao);
            Assert.True(UIManager.instance.IsPanelActive("hongbaoPanel"));
            Assert.False(UIManager.instance.IsPanelActive("game_running"));
            Assert.Equal(1, TmpRecordMgr.Instance.rewardNum);
            Assert.True(player.GetComponent<Rigidbody>().isKinematic);
        }
    }

    [Fact]
    public void TrialRolePickupSwapsPlayerKeepingHeartsAndOwnedRole()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            // The bite leaves 2 of the 3 hearts before the swap.
            Touch(player, Trigger("bite", Layer.MonsterAttackIndex));
            GameObject holder = new GameObject("holder");
            // The JinGubang pickup sits under a holder that must be destroyed along with it.
            PropTrigger prop = Pickup(eProp.JinGubang);
            prop.transform.parent = holder.transform;
            Touch(prop, player.GetComponent<Collider>());
            // The touch puts a new player in PlayerControl.self, which is then given the floor
            // contact; 0.1 s later the old player and the holder are destroyed.
            PlayerControl trial = PlayerControl.self;
            Assert.NotSame(player, trial);
            Ground(trial);
            game.Host.Wait(0.1f);
            Assert.True(player == null && holder == null);
            // The trial role keeps the 2 hearts, and the saved RoleID stays 1, the role that is
            // owned.
            Assert.Equal(2, trial.UIHP);
            Assert.Equal(1, GameRecordUtil.GetInt("RoleID"));
            // Another bite brings it to 1 heart, and 2 s later the HUD's attack effect is shown.
            Touch(trial, Trigger("bite", Layer.MonsterAttackIndex));
            Assert.Equal(1, trial.UIHP);
            game.Host.Wait(2f);
            Assert.True(PlayPanel.self.attackEffect.activeSelf);
        }
    }

    [Fact]
    public void MineCarFloatStoneAndFallingTreeActAndReset()
    {
        using (TestGame game = new TestGame())
        {
            // The car rides from start x 10 to end x 40 at speed 10; it is built inactive and
            // turned on once start, end and speed are set.
            GameObject track = new GameObject("track");
            Transform start = new GameObject("start").transform, end = new GameObject("end").transform;
            start.position = new Vector3(10, 0, 0);
            end.position = new Vector3(40, 0, 0);
            GameObject carObject = new GameObject("car");
            carObject.SetActive(false);
            carObject.AddComponent<AudioSource>();
            MineCar car = carObject.AddComponent<MineCar>();
            car.start = start;
            car.end = end;
            car.speed = 10;
            car.transform.parent = track.transform;
            carObject.SetActive(true);
            // The rails are a box centred at (25, -1, 0), spanning x 5 to 45 and y -1.5 to -0.5.
            BoxCollider rails = new GameObject("rails").AddComponent<BoxCollider>();
            rails.center = new Vector3(25, -1, 0);
            rails.size = new Vector3(40, 1, 2);
            rails.transform.parent = track.transform;
            MineCarActivator activator = new GameObject("activator").AddComponent<MineCarActivator>();
            activator.mineCar = car;

            GameObject stones = new GameObject("stones");
            stones.AddComponent<AudioSource>();
            GameObject stone = new GameObject("stone");
            stone.transform.parent = stones.transform;
            stone.AddComponent<Animation>();
            // The float stone has the Effect prefab and a 0.5 s delay. After the player lands on
            // it, it is still there at 1 s and gone at 2 s, with one Effect(Clone) spawned.
            FloatStone floatStone = stone.AddComponent<FloatStone>();
            floatStone.fxPrefab = Resources.Load<GameObject>("player/Effect");
            floatStone.delay = 0.5f;

            GameObject tree = new GameObject("tree");
            tree.AddComponent<Rigidbody>();
            tree.AddComponent<AudioSource>();
            tree.AddComponent<TreeFall>();
            tree.AddComponent<ResetObject>();
            // Track, stones and tree are props under the resurrect point, so Resurrect resets
            // them.
            PlayerControl player = Level(game, track, stones, tree);

            // Touching the activator starts the car. 2 s later it is between x 25 and 35, about 10
            // + 10 × 2 = 30, at height 0.5.
            Touch(activator, player.GetComponent<Collider>());
            // The stone's collider is added here and sent as the floor the player lands on.
            player.SendMessage("OnCollisionEnter", new Collision { collider = stone.AddComponent<BoxCollider>(), contacts = new[] { new ContactPoint { point = player.transform.position, normal = Vector3.up } } }, SendMessageOptions.RequireReceiver);
            game.Host.Wait(1f);
            Assert.True(stone.activeSelf);
            game.Host.Wait(1f);
            Assert.False(stone.activeSelf);
            Assert.Equal(1, Count("Effect(Clone)"));
            // The tree is tipped over by 90° and meets the floor collider from Ground.
            tree.transform.rotation = Quaternion.Euler(0, 0, 90);
            Touch(tree.GetComponent<TreeFall>(), ground.collider);
            Assert.InRange(car.transform.position.x, 25, 35);
            Assert.Equal(0.5f, car.transform.position.y);

            // Resurrect shows the stone again, moves the car back to start and sets the tree
            // upright; a second landing makes the stone vanish again.
            player.Resurrect();
            Assert.True(stone.activeSelf);
            Assert.Equal(start.position, car.transform.position);
            Assert.Equal(Quaternion.identity, tree.transform.rotation);
            player.SendMessage("OnCollisionEnter", new Collision { collider = stone.GetComponent<Collider>(), contacts = new[] { new ContactPoint { point = player.transform.position, normal = Vector3.up } } }, SendMessageOptions.RequireReceiver);
            game.Host.Wait(2f);
            Assert.False(stone.activeSelf);
        }
    }

    [Fact]
    public void WaterPoolUpDownStoneDinosaurAndStoneActAndWaterResets()
    {
        using (TestGame game = new TestGame())
        {
            RideDataManager.instance.SetCurRideID(1);
            GameObject water = new GameObject("water");
            // The water sinks to (0, -4, 0) through a tween that stays disabled until the pool
            // switch under it is touched.
            TweenPosition sink = water.AddComponent<TweenPosition>();
            sink.to = new Vector3(0, -4, 0);
            sink.enabled = false;
            WaterPoolTrigger pool = new GameObject("switch").AddComponent<WaterPoolTrigger>();
            pool.tweenPosition = sink;
            pool.transform.parent = water.transform;

            // The lift swings between its place and y 10; its sound is silent at 0.5 s and playing
            // by 1.7 s.
            GameObject lift = new GameObject("lift");
            lift.SetActive(false);
            AudioSource liftSound = lift.AddComponent<AudioSource>();
            TweenPosition swing = lift.AddComponent<TweenPosition>();
            swing.to = new Vector3(0, 10, 0);
            swing.style = UITweener.Style.PingPong;
            lift.AddComponent<UpDownStone>().sound = new AudioClip();
            lift.SetActive(true);

            new GameObject("hashes").AddComponent<AnimatorHash>();
            // The dinosaur is built inactive, with one path point at (10, 0, 0) and a 1 s flight,
            // and is activated once set up.
            GameObject dino = new GameObject("dino");
            dino.SetActive(false);
            dino.AddComponent<Animator>();
            dino.AddComponent<DG.Tweening.DOTweenPath>().wps.Add(new Vector3(10, 0, 0));
            DecorateKLManager kl = dino.AddComponent<DecorateKLManager>();
            kl.klType = KLType.长颈龙;
            kl.flyTime = 1;
            dino.SetActive(true);
            KLTrigger klTrigger = new GameObject("klTrigger").AddComponent<KLTrigger>();
            klTrigger.triggerKL = kl;

            // The stone, a Boss-type AdsorbedItem, stays inactive until the level is built and is
            // not one of its props.
            GameObject stone = new GameObject("stone");
            stone.SetActive(false);
            stone.transform.position = new Vector3(3, -1, 0);
            stone.AddComponent<Stone>();
            stone.AddComponent<AdsorbedItem>().mType = AdsorbedItemType.Boss;
            PlayerControl player = Level(game, water);
            stone.SetActive(true);

            game.Host.Wait(0.5f);
            Assert.False(liftSound.isPlaying);
            game.Host.Wait(1.2f);
            Assert.True(liftSound.isPlaying);

            // A bite on the dinosaur's trigger does nothing. The player's touch sends it along the
            // path: it is between x 1 and 9 at 0.5 s and at (10, 0, 0) by 1.1 s. A second touch
            // after it is moved back leaves it at the origin.
            Touch(klTrigger, Trigger("bite", Layer.MonsterAttackIndex));
            game.Host.Wait(0.5f);
            Assert.Equal(Vector3.zero, dino.transform.position);
            Touch(klTrigger, player.GetComponent<Collider>());
            game.Host.Wait(0.5f);
            Assert.InRange(dino.transform.position.x, 1, 9);
            game.Host.Wait(0.6f);
            Assert.Equal(new Vector3(10, 0, 0), dino.transform.position);
            dino.transform.position = Vector3.zero;
            Touch(klTrigger, player.GetComponent<Collider>());
            game.Host.Wait(0.5f);
            Assert.Equal(Vector3.zero, dino.transform.position);

            // The switch sinks the water to -4 within 1.1 s. Resurrect brings it back to zero and
            // disables the tween, and a new touch starts it again, partway down at 0.5 s.
            Touch(pool, player.GetComponent<Collider>());
            game.Host.Wait(1.1f);
            Assert.Equal(sink.to, water.transform.localPosition);
            player.Resurrect();
            Assert.Equal(Vector3.zero, water.transform.localPosition);
            Assert.False(sink.enabled);
            Touch(pool, player.GetComponent<Collider>());
            game.Host.Wait(0.5f);
            Assert.InRange(water.transform.localPosition.y, -3.9f, -0.1f);

            // The tongue reaches the Boss stone, whose OnExplode must find a receiver, so the log
            // may not report it missing.
            game.Do("click game_running OnRideAttack");
            game.Host.Wait(1f);
            Assert.DoesNotContain("OnExplode has no receiver", game.Log);
        }
    }

    [Fact]
    public void FlightRisesOnlyWhilePressedAndHidesThrow()
    {
        using (TestGame game = new TestGame())
        {
            PlayerControl player = Level(game);
            // The flight pickup enables flight, shows the PaoPao bubble and hides the throw
            // button.
            Take(game, eProp.flight);
            Assert.True(player.flight.flightEnable);
            Assert.True(player.PaoPao.activeSelf);
            Assert.False(PlayPanel.self.throwButton.activeSelf);
            // Off the floor, holding OnFly raises the player more than 5 units in 0.5 s; once
            // released, it drops 4 to 6 units in the next 0.5 s.
            player.SendMessage("OnCollisionExit", ground, SendMessageOptions.RequireReceiver);
            game.Host.Find("game_running").SendMessage("OnFly", true, SendMessageOptions.RequireReceiver);
            float y = player.transform.position.y;
            game.Host.Wait(0.5f);
            Assert.True(player.transform.position.y > y + 5);
            game.Host.Find("game_running").SendMessage("OnFly", false, SendMessageOptions.RequireReceiver);
            y = player.transform.position.y;
            game.Host.Wait(0.5f);
            Assert.InRange(player.transform.position.y, y - 6, y - 4);
        }
    }

    [Fact]
    public void TestModeFixesThreeHeartsWhateverTheRoleLevel()
    {
        using (TestGame game = new TestGame())
        {
            // Four more levels on role 1 give 7 hearts, yet in test mode a heal of 100 stops at 3.
            GameRecordUtil.AddRoleLevel(1, 4);
            Assert.Equal(7, Level(game).UIHP);
            CameraControl.self.IsTestGame = true;
            PlayerControl.self.OnHeal(100);
            Assert.Equal(3, PlayerControl.self.UIHP);
        }
    }
}
