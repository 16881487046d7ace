/*
 * Runs the level-complete screen. When the panel is enabled it slides the center group in, works
 * out the boosted coin and score totals, saves fruit pickups and world-pass flags, and starts
 * ExeCompletion. That coroutine records the mission pass and pays rewards. It then reveals the
 * stars with sounds and a screen shake that Update drives, and shows the time, coin and enemy
 * areas one after another. If coins were earned, a pet plays its skill clip; Update destroys the
 * pet when the clip ends and starts StartCoinEffect, which counts the coins up, saves them and
 * calls UpdateUI. Most button handlers first check timeArea.activeSelf, so they only act once the
 * areas have been revealed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameCompletePanel : MonoBehaviour {
	
	/// <summary>
	/// Static handle assigned in Awake; if several instances wake, the last one to run Awake is the
	/// one kept.
	/// </summary>
	public static GameCompletePanel self;
	public UILabel scoreLabel;
	public UILabel timeLabel;
	
	public UILabel coinLabel;
	public UILabel enemyLabel;
	public UISprite enemySprite;
	
	public GameObject Diamoid;
	public UILabel DiamoidLabel;
	
	public GameObject scoreArea;
	public GameObject timeArea;
	public GameObject coinArea;
	public GameObject enemyArea;

	public UILabel moreLevel;
	
	/// <summary>
	/// Coins earned this run after the pet multiplier, set in OnEnable; any positive value sends
	/// the flow through the pet and coin count-up steps.
	/// </summary>
	private int coin = 0;
	/// <summary>
	/// Run score times pointIncrease; it is shown cast to an int, so 123.9 displays as 123.
	/// </summary>
	private float score = 0;

	/// <summary>
	/// Delay in seconds before each of the time, coin and enemy areas appears, and once more before
	/// the pet or UpdateUI step; at 0.5 these waits add 2 seconds after the stars.
	/// </summary>
	public float areaShowInterval = 0.5f;

	/// <summary>
	/// Cleared on every OnEnable and set at the end of UpdateUI, once the experience point has been
	/// granted.
	/// </summary>
	public bool addedExp = false;

	public GameObject[] stars;  //左下角关卡成绩星星

	/// <summary>
	/// Duration in seconds of the slide-in tween on center.
	/// </summary>
	public float comeTime = 1f;

	public GameObject buttons;

	public GameObject center;
	AnimationCurve curves;
	
	/// <summary>
	/// Start and end points of the slide, read once in Awake from the center object's TweenPosition
	/// so each show can replay the same slide.
	/// </summary>
	private Vector3 prePos;
	private Vector3 toPos;
	
	public AudioClip starAudio1; //第一颗星星出现时声音
	public AudioClip starAudio2; //第二颗星
	public AudioClip starAudio3; //第三颗星
	
	public AudioClip panelAudio; //界面动画最后时间线上，与星星差不多
	
	/// <summary>
	/// NGUI color tags and sprite names that ExeCompletion uses to show the task reward as diamonds
	/// or coins.
	/// </summary>
	private string m_COLOR_COIN = "[F1FF00]";
	private string m_COLOR_DIAMOND = "[00F4FF]";
	private string m_NAME_SPRITE_COIN = "jinbi";
	private string m_NAME_SRPITE_DIAMOND = "zuanshi";
	
	public UILabel updateButtonLabel;
	
	public GameObject guideContent;
	
	void Awake () {
		self = this;
		
		TweenPosition tp = center.GetComponent<TweenPosition>();
		curves = tp.animationCurve;
		prePos = tp.from;
		toPos = tp.to;
	}
	
	/// <summary>
	/// Runs on every show, so every per-run value is recomputed here rather than in Awake.
	/// </summary>
	private void OnEnable() {
		WDebug.WLog("Game_Complete");
		
		// A max HP of 5 or more picks the second label text; Update keeps re-checking this every
		// frame.
		if(PlayerControl.self.GetMaxHp(true) >= 5) {
			updateButtonLabel.text = "变强";
		} else {
			updateButtonLabel.text = "升级";
		}
		
		// The buttons stay hidden until UpdateUI reaches showButton.
		buttons.SetActive(false);
		
		addedExp = false;
		
		// The center is snapped to the start point first, because Begin takes its starting value
		// from the object's current position.
		center.transform.localPosition = prePos;
		TweenPosition tween = TweenPosition.Begin(center, comeTime, toPos);
		tween.ResetToBeginning();
		// The curve cached in Awake is assigned again after Begin, so the slide keeps the curve
		// that was set on the component.
		tween.animationCurve = curves;
		tween.PlayForward();

        WDebug.WLog("level end time " + Time.time);
		
		// Example: 41 coins with coinIncrease 1.5 gives 61.5, which the cast truncates to 61.
		coin = (int)((float)TmpRecordMgr.Instance.playerStat.Coin * PetControl.instance.coinIncrease);
		score = (float)TmpRecordMgr.Instance.playerStat.Score*TmpRecordMgr.Instance.playerStat.pointIncrease;
		
		// All three stars are hidden here, so stars needs at least three entries; ExeCompletion
		// turns them back on one by one.
		for(int i = 0; i < 3; ++i) {
			stars[i].SetActive(false);
		}
		
		// ExeCompletion runs synchronously up to its first yield, so the mission-pass save, the
		// diamond reward and the task reward all happen before the world-pass code below.
		StartCoroutine(ExeCompletion());


       
		LevelData TempData = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);
		// The current scene name is matched against this list, and its position becomes the world
		// index, so stage2-5boss gives 2; a name not in the list leaves index at -1.
		string[] array =new string[]{"guanka04","stage1-6boss","stage2-5boss","stage3-5boss","stage4-5boss","stage5-5boss","stage6-5boss","stage7-5boss"};
		int index = -1;
		
		for (int i = 0; i < array.Length; i++)
		{
			if(array[i] == TempData.scname)
			{
				index =i;
				break;
			}
		}
		// On a matched boss scene, the world is marked passed, the egg counter goes up and the
		// buy-role popup is suppressed; otherwise that popup is allowed.
		if(index != -1)
		{
            GameRecordUtil.SetPassWorld(index, true);
			MissionPanel.self.showEggTimes+=1;
			
			TmpRecordMgr.Instance.CanPopBuyRoleUI = false;
		}else{
			TmpRecordMgr.Instance.CanPopBuyRoleUI = true;
		}
        // Each fruit count from the run is added to its saved currency.
        GameRecordUtil.AddCurrency(UICurrencyType.Tools1_Apple, TmpRecordMgr.Instance.playerStat.Apple);
        GameRecordUtil.AddCurrency(UICurrencyType.Tools5_Orange, TmpRecordMgr.Instance.playerStat.Orange);
        GameRecordUtil.AddCurrency(UICurrencyType.Tools6_Banana, TmpRecordMgr.Instance.playerStat.Banana);
        GameRecordUtil.AddCurrency(UICurrencyType.Tools7_Watermelon, TmpRecordMgr.Instance.playerStat.WaterMelon);
        // Refreshes the mission-list items for this mission and the next one so the map reflects
        // the new result.
        OnRefreshData();


        // The super gift needs FirstPayGift not equal to 100, a mission index of 3 or less and
        // gifts enabled; HideSuperGift uses the same test without the mission limit.
        superGrift.SetActive(GameRecordUtil.GetInt("FirstPayGift") != 100 && TmpRecordMgr.Instance.CurrentMission <= 3 && GameDefine.isShowGift);
        ShowUpdateBtn();
    }

    public void clickemoGift()
    {
        // The flag is set before the pet panel opens, so that panel can tell it was opened from a
        // finished level.
        PetPanelManager.IsFromGame = true;
        UIManager.instance.ShowPanel(UIID.PetPanel_W, 400, true);
    }

    public void HideSuperGift()
    {
        superGrift.SetActive(GameRecordUtil.GetInt("FirstPayGift") != 100 && GameDefine.isShowGift);
    }
	IEnumerator ExeCompletion () {
        // The previous pass state is read before SetMissionPass overwrites it, so the diamond
        // reward below is paid only on the first clear.
        bool isOldPass = GameRecordUtil.IsMissionPass(TmpRecordMgr.Instance.CurrentMission);
        
		GameRecordUtil.SetMissionPass(TmpRecordMgr.Instance.CurrentMission,TmpRecordMgr.Instance.Star);

        scoreLabel.text = ((int)score).ToString();
        // Elapsed seconds since the run's GameTime, truncated and formatted as hh:mm:ss by
        // TimeFormat.
        timeLabel.text = TimeFormat((int)(Time.time - TmpRecordMgr.Instance.playerStat.GameTime));


        if (!isOldPass)
        {
            int getD = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission).reward;

            Diamoid.SetActive(true);
            DiamoidLabel.text = "" + getD;
            GameRecordUtil.AddCurrency(UICurrencyType.Diamond, getD);
        }
        else
        {
            Diamoid.SetActive(false);
        }
        
        // The label starts with the playerStat.coin value; StartCoinEffect later adds the "(+n)"
        // count to it.
        if (coin > 0)
        {
			coinLabel.text = "" + TmpRecordMgr.Instance.playerStat.coin;
        }
        else
        {
			coinLabel.text = "" + TmpRecordMgr.Instance.playerStat.coin;
        }
		
        // The task reward pays diamonds when rewardType is 1 and coins for any other value; the
        // label gets the matching color tag followed by the count.
        if (TmpRecordMgr.Instance.isTaskComplete())
        {
			enemySprite.gameObject.SetActive(true);
			
			TaskConfig TempData = ConfigManager.Instance.GetTaskConfig(TmpRecordMgr.Instance.CurrentMission);
			
			enemyLabel.text = TempData.rewardType == 1 ?  m_COLOR_DIAMOND + TempData.rewardCount : m_COLOR_COIN + TempData.rewardCount;
			
			enemySprite.spriteName = TempData.rewardType == 1 ? m_NAME_SRPITE_DIAMOND : m_NAME_SPRITE_COIN;
			
			GameRecordUtil.AddCurrency(TempData.rewardType == 1 ? UICurrencyType.Diamond : UICurrencyType.Coin, TempData.rewardCount);
			
		} else
        {
			enemySprite.gameObject.SetActive(false);
			enemyLabel.text = "" + 0;
        }
		
		// All four areas are hidden so the waits below can reveal them in order.
		scoreArea.SetActive(false);
		timeArea.SetActive(false);
		coinArea.SetActive(false);
		enemyArea.SetActive(false);
		
		// Starts the panel sound after a delay equal to the star count in seconds.
		StartCoroutine(playAudio());
		
		// Each star sound also reveals the next star. With Star 2: star 0 appears at once, after
		// 1.2 s sound 1 plays and star 1 appears, and after 0.8 s more sound 2 plays while star 2
		// stays hidden. That is 2.0 s before the area reveals. With 3 stars, the third sound plays
		// at 3.7 s.
		if(TmpRecordMgr.Instance.Star != 0) {
			stars[0].SetActive(1 <= TmpRecordMgr.Instance.Star);
			if(1 <= TmpRecordMgr.Instance.Star) {
				yield return new WaitForSeconds(1.2f);
				// Each shake lasts 0.4 s, shorter than the next wait, so it has ended before the
				// next call; otherwise that call would be ignored.
				PlayFullScreenShake(false, 0.4f);
				NGUITools.PlaySound(starAudio1, GameRecordUtil.EffectVolumn);


				stars[1].SetActive(2 <= TmpRecordMgr.Instance.Star);
			}
			if(2 <= TmpRecordMgr.Instance.Star) {
				yield return new WaitForSeconds(0.8f);
				PlayFullScreenShake(false, 0.4f);
				NGUITools.PlaySound(starAudio2, GameRecordUtil.EffectVolumn);
				stars[2].SetActive(3 <= TmpRecordMgr.Instance.Star);
			}
			if(3 <= TmpRecordMgr.Instance.Star) {
				yield return new WaitForSeconds(1.7f);
				PlayFullScreenShake(false, 0.4f);
				NGUITools.PlaySound(starAudio3, GameRecordUtil.EffectVolumn);
			}
		}
		
		yield return new WaitForSeconds(areaShowInterval);
		
		timeArea.SetActive(true);
		
		yield return new WaitForSeconds(areaShowInterval);
		
		coinArea.SetActive(true);
		
		yield return new WaitForSeconds(areaShowInterval);
		
		enemyArea.SetActive(true);


		yield return new WaitForSeconds(areaShowInterval);

		// With coins, the flow reaches UpdateUI later through the pet clip, Update and
		// StartCoinEffect; without coins it goes there directly.
		if (coin > 0) {
			initPet();

		} else {
			UpdateUI();
		}

		LogSender.Instance.sendDieLog(1);
	}

	private void initPet() {
		// Pet 7 gets a container scale 100 times smaller than every other pet.
		if(Pet_Manager.GetCurPet() == 7)
		{
			petContent.transform.localScale = new Vector3(600f, 600f, 600f);
		}else{
			petContent.transform.localScale = new Vector3(60000f, 60000f, 60000f);
		}


		// Update watches this instance's Animation and destroys it once the skill clip stops.
		pet = NGUITools.AddChild(petContent, PetControl.instance.GetPetPrefeb());
		pet.SetActive(true);

		pet.GetComponent<Animation>().Play("skill");

		GameObject level_peteffect = GameObject.FindGameObjectWithTag("PetEffect");

		// The tagged effect is turned off and back on in one call, so its enable-time behaviour
		// runs again.
		if(level_peteffect != null) {
			level_peteffect.SetActive(false);
			level_peteffect.SetActive(true);
		}
	}
	
	/// <summary>
	/// Counts the label from +0 to +coin at one step per frame, which takes coin+1 frames (60 coins
	/// take 61 frames). The coins are saved only after the count, and UpdateUI runs half a second
	/// later.
	/// </summary>
	IEnumerator StartCoinEffect () {
		for (int i = 0; i <= coin; i++)
		{
			coinLabel.text = "" + TmpRecordMgr.Instance.playerStat.coin + "(+" + i +")";
			
			yield return new WaitForEndOfFrame();
		}
		
		GameRecordUtil.AddCurrency(UICurrencyType.Coin, coin);
		yield return new WaitForSeconds(0.5f);

		UpdateUI();
	}
	
	IEnumerator playAudio() {
		yield return new WaitForSeconds(TmpRecordMgr.Instance.Star);
        NGUITools.PlaySound(panelAudio, GameRecordUtil.EffectVolumn);
	}
	
	/// <summary>
	/// Adds one experience point on every call, then opens exactly one of the following: the chest
	/// panel when chests were collected, the level-up panel when IsPlayerUpdate allows it, or the
	/// buttons.
	/// </summary>
	private void UpdateUI ()
	{
        int nowRole = GameRecordUtil.GetInt(RecordID.RoleID);
        LevelData levelData = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);
        
        int exp = GameRecordUtil.GetInt(RecordID.PlayerExp);
        exp ++;

        GameRecordUtil.SetInt(RecordID.PlayerExp, exp);
		if (TmpRecordMgr.Instance.playerStat.Chest>0)
		{
			UIManager.instance.ShowPanel("game_BoxOpen", 400, true);
			GameObject gobox =UIManager.instance.GetPanel("game_BoxOpen");
			gobox.GetComponent<GameBoxOpen>().setBoxNum(TmpRecordMgr.Instance.playerStat.Chest);
		}
		else if (PlayerUpdate.IsPlayerUpdate(GameRecordUtil.GetInt(RecordID.PlayerLevel)))
        {
            // The level is raised before the level-up panel opens, so that panel sees the new
            // level.
            GameRecordUtil.AddPlayLevel();
            UIManager.instance.ShowPanel("game_update", 0, true);
        }
        else
        {
            showButton();
        }
        // Set in all three branches, after the experience point has been saved.
        addedExp = true;
	}
	
	/// <summary>
	/// Counts the coin label up to coin and then the enemy label up to the enemy count, one per
	/// frame; yielding 1 waits a single frame.
	/// </summary>
	IEnumerator FillValue(){
		int ct = 0;
		while(ct < coin){
            ct++;

			coinLabel.text = ct.ToString();
			yield return 1;
		}

		ct = 0;
		while(ct < TmpRecordMgr.Instance.playerStat.Enemy){
            ct++;

			enemyLabel.text = ct.ToString();
			yield return 1;
		}
		
	}
	
	/*------------------run by the button called by  widget-----*/
	
	public void Back()
    {
        // Acts only once the time area and the buttons are both visible.
        if (timeArea.activeSelf && buttons.activeSelf)
        {
			
            UIManager.instance.Back2MainUI(UIID.Role_Panel, false);
        }
	}
	public void OnNext()
	{
		// The scene name of the finished mission decides below whether this was a chapter end.
		string levelName = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission).scname;
        int next = TmpRecordMgr.Instance.CurrentMission+1;
		
		// updateThroughGift reports whether a new big level opened. If it did, and one was not
		// already recorded, the player goes back to the mission map instead of moving on.
		bool isOpenNewBigLevel = MissionPanel.self.updateThroughGift(MissionPanel.self.levelID);

        if (!MissionPanel.self.isBigLevelComp && isOpenNewBigLevel)
        {
                UIManager.instance.Back2MainUI("Panel_MISSION_New", false);
        }			
		else
		{
			// stage5-5boss always returns to the mission map.
			if(levelName == "stage5-5boss") {
				UIManager.instance.Back2MainUI("Panel_MISSION_New", false);
				return;
			}		
	        // The next mission can be entered if it is already open or if the total stars reach
	        // its unlockStar.
	        if (GameRecordUtil.IsMissionOpen(next)
	            || GameRecordUtil.GetTotalMissionStar() >= ConfigManager.Instance.GetLevelConfig(next).unlockStar)
	        {
	            UIManager.instance.HidePanel("game_COMPLETE", false);
	            // The run record is reset to the next mission before any page change or scene
	            // load.
	            TmpRecordMgr.Instance.Reset(next);
		
				// After a chapter-ending scene, the mission panel moves to the next page and is
				// shown instead of a scene being loaded.
				if(levelName == "game04-1" || levelName == "stage1-6boss" || levelName == "stage2-5boss" || levelName == "stage3-5boss" || levelName == "stage4-5boss" || levelName == "stage5-5boss" || levelName == "stage6-5boss"){
					MissionPanel.self.NextPage(MissionPanel.self.levelID+1);//凤凰之后滚到下一个章节
					SpringPanel sp = MissionPanel.self.levelScroll.GetComponent<SpringPanel>();
					Vector3 pos = MissionPanel.self.levelScroll.transform.localPosition;
					// The scroll view jumps straight to the spring target, and the clip offset is
					// set to minus that x, so the visible area matches the moved content without
					// animating.
					pos.x = sp.target.x;
					MissionPanel.self.levelScroll.transform.localPosition = pos;
					Vector2 offset = MissionPanel.self.levelScroll.panel.clipOffset;
					offset.x = - pos.x;
					MissionPanel.self.levelScroll.panel.clipOffset = offset;

					UIManager.instance.ShowPanel("Panel_MISSION_New", 0, true);//再弹出关卡选择界面
				}else{
					UIManager.instance.HidePanel("Panel_MISSION_New", false);
					
					// The big-level flag is stored before the next scene starts loading, so the
					// next completion compares against it.
					MissionPanel.self.isBigLevelComp = isOpenNewBigLevel;
					
					var levelData = ConfigManager.Instance.GetLevelConfig(next);
		            string sceneName = levelData.scname;
		            // The async load is handed to the loading panel, which is told to open
		            // game_START afterwards.
		            AsyncOperation asy = Application.LoadLevelAsync(sceneName);
		            var load = UIManager.instance.ShowPanel("Panel_LOADING", 500, true);
		            load.GetComponent<LoadingPanel>().setNextPanel(asy, "game_START", false,sceneName);
				}
	        }
	        else
	        {
	            // When the next mission is locked, the player returns to the map, and a chapter
	            // end also pages it forward.
	            UIManager.instance.Back2MainUI("Panel_MISSION_New", false);
				if(levelName == "game04-1" || levelName == "stage1-6boss" || levelName == "stage7-5boss" || levelName == "stage2-5boss" || levelName == "stage3-5boss"|| levelName == "stage4-5boss"|| levelName == "stage5-5boss" || levelName == "stage6-5boss"){
					MissionPanel.self.NextPage(MissionPanel.self.levelID+1);
				}
				
	        }
		}
		
		
		
	}

	public void Next()
    {
        // Does nothing until the time area has been revealed.
        if (!timeArea.activeSelf)
        {
            return;
        }
        // When gifts can be shown, a 30% roll succeeds and not every gift is owned, the suggestion
        // panel opens and ExecuteNext is deferred to its hide callback.
        if (AldeniaSDK.Instance.IsCanShowGift() && Random.value < 0.3f && !GameRecordUtil.isHaveAllGift())
        {
            UIManager.instance.HidePanel("game_COMPLETE", false);
            UIManager.instance.ShowPanel("SuggestPanel", 0, true);
            SuggestsPanel.Instance.SetHideCall(ExecuteNext);
        }
        else
        { 
            ExecuteNext();
        }
	}
    public void ExecuteNext()
    {
        if (timeArea.activeSelf)
        {
            // Flags the return to the role panel; it is cleared when the last mission (index equal
            // to LevelSize) was just played.
            TmpRecordMgr.Instance.isOverNext = true;

            // The pet guide runs once GetPet_0 is set, PetGuide is not set yet, and missions 3 and
            // 4 are both passed.
            if (DataUtil.GetBool("GetPet_0") && !DataUtil.GetBool("PetGuide") &&
                GameRecordUtil.IsMissionPass(3) && GameRecordUtil.IsMissionPass(4))
            {
                RoleRelatePanel.self.petGuide();
            }


            UIManager.instance.Back2MainUI(UIID.Role_Panel, true);
            if (TmpRecordMgr.Instance.CurrentMission == ConfigManager.Instance.LevelSize)
            {
                TmpRecordMgr.Instance.isOverNext = false;
            }

        }
    }

    public void OnSuperGrift()
    {
        // A FirstPayGift value of 100 blocks the super gift panel.
        if (GameRecordUtil.GetInt("FirstPayGift") == 100)
            return;
        UIManager.instance.ShowPanel("Panel_SuperGift", 1100, true);
    }

	public void OnRestart(){
		
		LevelData levelData = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);
		// Reloads the same mission's scene through the loading panel, then restores normal time
		// scale and hides this panel.
		AsyncOperation asy = Application.LoadLevelAsync(levelData.scname);
		var loadPanel = UIManager.instance.ShowPanel("Panel_LOADING", 500, true);
		loadPanel.GetComponent<LoadingPanel>().setNextPanel(asy, "game_START", false, levelData.scname);
		
		Time.timeScale = 1f;
		UIManager.instance.HidePanel("game_COMPLETE", false);
	}
	
	public void OnRefreshData()
	{
		// The next index wraps from 39 to 0, so mission 12 refreshes items 13 and 12 and mission
		// 39 refreshes items 0 and 39. Each loop updates only the first match.
		int Cur = TmpRecordMgr.Instance.CurrentMission;
		if(Cur == 39){
			Cur = 0;
		}else{
			Cur += 1;
		}
		
		
		
		for(int i=0;i<MissionItem.missionItem.Count;i++)
		{			
			if(MissionItem.missionItem[i].GetComponent<MissionItem>().missionIndex == Cur){
				MissionItem.missionItem[i].GetComponent<MissionItem>().UpdateUI();
				break;
			}
		}
		
		for(int i=0;i<MissionItem.missionItem.Count;i++)
		{
			if(MissionItem.missionItem[i].GetComponent<MissionItem>().missionIndex == TmpRecordMgr.Instance.CurrentMission)
			{
				MissionItem.missionItem[i].GetComponent<MissionItem>().UpdateUI();
				break;
			}
		}
	}
	
	
	
	//全屏摇动
	private float fullScreenShakeTime=0;
	/// <summary>
	/// Time collected since the last shake offset; the offset changes once more than 1/fps seconds
	/// (about 0.033 s at 30 fps) have built up.
	/// </summary>
	private float frameTime=0;
	private bool isLoopShake=false;
	private float fps = 30f;
	/// <summary>
	/// Largest offset from the center on x and y during a shake.
	/// </summary>
	public float shakeDelta=0.01f;
	public bool isfullScrrenShake=false;
	private Vector3 shakeOrigin;
	/// <summary>
	/// Ignored while a shake is already running. The current local position is saved so
	/// StopFullScreenShake can put the panel back.
	/// </summary>
	public void PlayFullScreenShake(bool isLoop,float duration=1)
	{
		if(isfullScrrenShake)
		{
			return;
		}
		isfullScrrenShake=true;
		shakeOrigin = gameObject.transform.localPosition;
		fullScreenShakeTime = duration;
		isLoopShake=isLoop;
	}
	
	GameObject pet;
	public GameObject petContent;

	public GameObject superGrift;
	public GameObject emoGift;
	
	public Animation petAni;
	
	void Update()
    {
		// The label is set again every frame from max HP; the full-level text replaces it when
		// IsDianXin is true at 5 HP or more.
		updateButtonLabel.text =   PlayerControl.self.GetMaxHp(true)<5 ? "升级":"变强" ;
            if (PlayerControl.self.GetMaxHp(true) >=5 && AldeniaSDK.Instance.IsDianXin())
            {
                updateButtonLabel.text = "已满级";
            }
		// Shows how many levels the current role still needs to reach 5; a role at level 3 shows
		// 2.
		if(GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID)) < 5){
			moreLevel.transform.parent.gameObject.SetActive(true);
			int more = 5 - GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID));
			moreLevel.text = "" + more;
		}else{
			moreLevel.transform.parent.gameObject.SetActive(false);
		}

		// Fires once the pet's clip stops. After Destroy, Unity's null check on pet returns true
		// from the next frame, so the coin count starts only once.
		if(pet != null && pet.GetComponent<Animation>() != null && !pet.GetComponent<Animation>().isPlaying) {
			Destroy(pet);
			StartCoroutine(StartCoinEffect());
		}

		if(isfullScrrenShake)
		{
			fullScreenShakeTime -= Time.deltaTime;
			// A looping shake keeps going after its time runs out; a one-off shake ends through
			// StopFullScreenShake once its time reaches zero.
			if (isLoopShake || fullScreenShakeTime > 0)
			{
				frameTime += Time.deltaTime;
				if(frameTime>1.0/fps)
				{
					frameTime=0;
				
					float ran1 = UnityEngine.Random.value;
					float ran2 = UnityEngine.Random.value;
					
					// Each axis gets a random offset between -shakeDelta and +shakeDelta, and z is
					// set to 1; with 0.01 and a roll of 0.75 the x offset is 0.005.
					gameObject.transform.localPosition =
						new Vector3(shakeDelta * (-1 + 2 * ran1),
						            shakeDelta * (-1 + 2 * ran2), 1);
				}
			}
			else
			{
				StopFullScreenShake();
			}
		}
		// Escape goes back only when none of the listed overlay panels is open and active.
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameObject openPanel = UIManager.instance.GetPanel(UIID.PetPanel_W);
            if (openPanel != null && openPanel.activeSelf)
            {
                return;
            }

            openPanel = UIManager.instance.GetPanel("RoleupPanel");
            if (openPanel != null && openPanel.activeSelf)
            {
                return;
            }

            openPanel = UIManager.instance.GetPanel("CurrencyBuyPanel_2");
            if (openPanel != null && openPanel.activeSelf)
            {
                return;
            }

            openPanel = UIManager.instance.GetPanel("PetBuyPanel");
            if (openPanel != null && openPanel.activeSelf)
            {
                return;
            }

            openPanel = UIManager.instance.GetPanel(UIID.GiftBagPanel);
            if (openPanel != null && openPanel.activeSelf)
            {
                return;
            }
            

            Back();

        }
		
		
	}
	
	
	public void StopFullScreenShake()
	{
		// Clears all shake state and returns the panel to the position saved when the shake
		// started.
		isfullScrrenShake=false;
		fullScreenShakeTime = 0;
		frameTime=0;
		isLoopShake=false;

		gameObject.transform.localPosition = shakeOrigin;

	}


    public void OnUpDate()
    {
		// Works only after the time area is visible, and hides the guide first.
		if (timeArea.activeSelf)
        {
			guideContent.SetActive(false);
			
			// Below 5 max HP the role upgrade panel opens. Above it, and unless IsDianXin is true,
			// the choice depends on gifts, locked roles and unlocked pets.
			if(PlayerControl.self.GetMaxHp(true) < 5) {
				GameObject uiObject = UIManager.instance.ShowPanel("RoleupPanel", 600, true);
			} else if (!AldeniaSDK.Instance.IsDianXin()) {
                int activeNum = Pet_Manager.GetPetUnlockNum();
                if (AldeniaSDK.Instance.IsCanShowGift())
                {
                    // With gifts allowed and role 2 or 3 still locked, the gift bag opens when 8
                    // or more pets are unlocked or a 0–99 roll lands under 50; otherwise the
                    // pet-buy panel opens.
                    if (!GameRecordUtil.IsRoleOpen(3) || !GameRecordUtil.IsRoleOpen(2))
                    {
                        if (activeNum >= 8 || Random.Range(0, 100) < 50)
                        {
                            GameObject giftBagPanel = UIManager.instance.ShowPanel(UIID.GiftBagPanel, 600, true);
                            giftBagPanel.GetComponent<GiftBagPanel>().preWindow = gameObject;
                            GiftBagPanel.self.SetGiftType(GiftBagPanel.GiftType.BearAll);
                        }
                        else
                        {
                            GameObject petBuyPanel = UIManager.instance.ShowPanel("PetBuyPanel", 600, true);
                            petBuyPanel.GetComponent<petupdatepanel>().preWindow = gameObject;

                        }
                        return;
                    }
                }
                // Without that gift path, fewer than 8 pets leads to the pet-buy panel, and 8 or
                // more leads to a 120-diamond purchase prompt.
                if (activeNum < 8)
                {
                    GameObject petBuyPanel = UIManager.instance.ShowPanel("PetBuyPanel", 600, true);
                    petBuyPanel.GetComponent<petupdatepanel>().preWindow = gameObject;

                    return;
                }
                else
                {
                    GameRecordUtil.BuyCurrency(UICurrencyType.Diamond, 120, true,null,true);
                    GameObject currencyBuyPanel = UIManager.instance.GetPanel("CurrencyBuyPanel_2");
                    if (currencyBuyPanel != null)
                    {
                        // This panel is stored as preWindow on the opened purchase panel, as it is
                        // for the gift and pet panels above.
                        currencyBuyPanel.GetComponent<CurrencyBuyPanel_2>().preWindow = gameObject;
                    }
                    return;
                }
            }
		}
	}

	[Header("升级变强按钮")]
	public GameObject UpdateBtn;

    public void showButton()
    {
     	buttons.SetActive(true);
        // The scale tween is rewound before playing so the pop-in repeats on every completion.
        buttons.GetComponent<TweenScale>().ResetToBeginning();
        buttons.GetComponent<TweenScale>().Play(true);

		// Chests from this run are added to the saved chest total.
		int chest = GameRecordUtil.GetInt(RecordID.ChestNum);
		chest += TmpRecordMgr.Instance.playerStat.Chest;
		GameRecordUtil.SetInt(RecordID.ChestNum,chest);



		DoGuide();

		// The pet button stays hidden before mission 4 while pet 2 is below level 1. On mission 3
		// in that same state, and when IsDianXin is false, a pet offer with a message opens.
		if (TmpRecordMgr.Instance.CurrentMission < 4 && Pet_Manager.GetPetLevel(2) < 1)
        {
			ShowPetBtn(false);
		}
        else
        {
			ShowPetBtn(true);
		}

        if (TmpRecordMgr.Instance.CurrentMission == 3 && Pet_Manager.GetPetLevel(2) < 1 &&
            !AldeniaSDK.Instance.IsDianXin())
        {
            UIManager.instance.ShowPanel("PetBuyPanel2", 300, true);
            PetBuyPanel2.Instance.SetText("和你在一起真的很开心，让我们继续冒险吧!");
            
        }
       
    }


    public void ShowPetBtn(bool show)
    {
        // The gift object also needs isShowGift, but the idle clip plays whenever show is true.
        emoGift.SetActive(show && GameDefine.isShowGift);
        if (show)
        {
            StartCoroutine(Play(petAni,"idle", false, null));
        }
	}

    public void DoGuide()
    {
		LevelData levelData = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);
		// After mission 3, the guide appears if no role is above level 2; this method never hides
		// it, but OnUpDate does.
		if(TmpRecordMgr.Instance.CurrentMission > 3 && !GameRecordUtil.IsHasRoleLevelMoreThan2()){
			guideContent.SetActive(true);
		}
	}

	/// <summary>
	/// Splits seconds into hours, minutes and seconds; 3725 gives 01:02:05, and hours are not
	/// capped, so 100 hours prints 100.
	/// </summary>
	string TimeFormat(int _time){
		int h = _time / 3600;
		int m = (_time % 3600) / 60;
		int s = _time % 60;

		return getTwoLength(h) + ":" + getTwoLength(m) + ":" + getTwoLength(s);
	}

	string getTwoLength(int data){
		// Values below 10 get a leading zero.
		if(data < 10){
			return "0" + data;
		}else{
			return "" + data;
		}
	}

    private void OnDisable()
    {
        // The buttons are hidden again so the next show starts without them.
        buttons.SetActive(false);
    }

    // Play an animation
    private IEnumerator Play(Animation animation, string clipName, bool useTimeScale, System.Action onComplete)
    {
        // Without time scale, the clip is advanced with realtimeSinceStartup and sampled each
        // frame, so it keeps moving while Time.timeScale is 0. A clip that does not loop stops
        // once progress reaches its length and calls onComplete one frame later. A looping clip
        // restarts at 0 and never completes.
        if (!useTimeScale)
        {
            var _currState = animation[clipName];
            var isPlaying = true;
            var _startTime = 0f;
            var _progressTime = 0f;
            var _timeAtLastFrame = 0f;
            var _timeAtCurrentFrame = 0f;
            var deltaTime = 0f;

            animation.Play(clipName);
            _timeAtLastFrame = Time.realtimeSinceStartup;
            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += deltaTime;
                // Example: at 0.5 s into a 2 s clip, normalizedTime is 0.25.
                _currState.normalizedTime = _progressTime / _currState.length;
                animation.Sample();
                if (_progressTime >= _currState.length)
                {
                    if (_currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;
                    }
                    else
                    {
                        _progressTime = 0;
                    }
                }
                yield return new WaitForEndOfFrame();
            }

            yield return null;
            if (onComplete != null)
            {
                onComplete();
            }
        }
        else
        {
            // With time scale, the clip simply plays and onComplete is never called.
            animation.Play(clipName);
        }
    }

    private void ShowUpdateBtn()
    {
        // The upgrade button follows the same isShowGift switch as the gift buttons.
        UpdateBtn.SetActive(GameDefine.isShowGift);
    }
}
