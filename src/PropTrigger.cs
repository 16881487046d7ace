/*
 * Handles pickups that the player touches. When the player's own collider enters the trigger, the
 * switch on type applies the effect to shared singletons: player control, score, run record and UI
 * manager. It then plays the sound and destroys the pickup. The two role pickups also destroy
 * their parent and pass EnterAttackGuide to BackgroundWorker.
 */
using UnityEngine;
using System.Collections;
using ZPStudio;

public class PropTrigger : MonoBehaviour 
{
	public eProp type;
	public AudioClip soundEffect;
	/// <summary>
	/// Destroy takes effect only at frame end, so this flag makes any further trigger call before
	/// then return early.
	/// </summary>
	private bool isDead;
    public GameObject StarAnim;
    public GameObject BianShen;

    [Header("添加栗子数量")]
    public int AddNutCount=1;

	void Awake()
	{
		ShowTriggle();
	}

	//侦测角色碰撞事件进行对应的处理并删除道具
	public void OnTriggerEnter(Collider other)
	{
		// Only the single player object counts; other bodies passing through leave the pickup in
		// place.
		if(other.gameObject != PlayerControl.self.gameObject ||
		   isDead)
		{
			return;
		}

		switch (type) 
		{
		case eProp.magnet:
			PlayerControl.self.MangetStart();
			PlayPanel.self.UpdateUI();
			break;
		case eProp.heart:
			ScoreManager.self.Create(0,3);
			break;
		case eProp.luckyCoin:
			break;
		case eProp.flight:
			PlayerControl.self.FlightEnable();
			break;
		case eProp.doughnut:
			PlayerControl.self.OnHeal(100);
			break;
		case eProp.star:
                // The camera's star object is shown only while the run has fewer than three stars,
                // but the pickup is consumed either way.
                if (TmpRecordMgr.Instance.Star < 3)
                {
                    CameraControl.self.Star.SetActive(true);
                }
			break;
		case eProp.nut:
			TmpRecordMgr.Instance.playerStat.NutCount += AddNutCount;
			PlayPanel.self.UpdateUI();
                ScoreManager.self.CreateNut();
			break;
		case eProp.apple:
			TmpRecordMgr.Instance.playerStat.Apple++;
				ScoreManager.self.CraateFruit(ScoreManager.self.fruit.apple,0.5f);
			break;
		case eProp.orange:
			TmpRecordMgr.Instance.playerStat.Orange++;
				ScoreManager.self.CraateFruit(ScoreManager.self.fruit.orange,0.5f);
			break;
		case eProp.banana:
			TmpRecordMgr.Instance.playerStat.Banana++;
				ScoreManager.self.CraateFruit(ScoreManager.self.fruit.banana,0.5f);
			break;
		case eProp.watermelon:
            TmpRecordMgr.Instance.playerStat.WaterMelon++;
				ScoreManager.self.CraateFruit(ScoreManager.self.fruit.watermelon,0.5f);
			break;
		case eProp.Chest:
			TmpRecordMgr.Instance.playerStat.Chest++;
			break;
		case eProp.Honey:
			TmpRecordMgr.Instance.Honey++;	
			break;
		case eProp.JinGubang:
			InitPlayer.ChangeRole(4);
			BackgroundWorker.Instance.Play(2, EnterAttackGuide);
			break;
		case eProp.JiJiaMao:
			InitPlayer.ChangeRole(8);
			BackgroundWorker.Instance.Play(2, EnterAttackGuide);
			break;
		case eProp.hongbao:
			UIManager.instance.HidePanel("game_running");
			UIManager.instance.ShowPanel("hongbaoPanel");
			TmpRecordMgr.Instance.rewardNum ++;	
			break;
        case eProp.hammer:
            PlayerControl.self.stay();
			UIManager.instance.ShowPanel("RoleSelectPanel");
			break;
		case eProp.baoxiangBoss:
                // The gift panel opens only if role 4 and role 8 are both below the max level and
                // IsDianXin is false. Mission 1 shows Panel_DashengGift and mission 2 shows
                // Panel_JijiaGift. Any other mission picks one at random, since Random.Range(0, 2)
                // returns 0 or 1.
                if (GameRecordUtil.GetRoleLevel(4) < ConfigManager.Instance.RoleMaxLevel && GameRecordUtil.GetRoleLevel(8) < ConfigManager.Instance.RoleMaxLevel 
                    && !TSingleton<AldeniaSDK>.Instance.IsDianXin())
                {
                    if (TmpRecordMgr.Instance.CurrentMission == 1) //大圣砸蛋 
                    {
                        UIManager.instance.ShowPanel("Panel_DashengGift");
                    }
                    else if (TmpRecordMgr.Instance.CurrentMission == 2)  //及嘉宝箱
                    {
                        UIManager.instance.ShowPanel("Panel_JijiaGift");
                    }
                    else 
                    {
                        if (Random.Range(0, 2) == 0)
                        {
                            UIManager.instance.ShowPanel("Panel_DashengGift");
                        }
                        else
                        {
                            UIManager.instance.ShowPanel("Panel_JijiaGift");
                        }
                    }
                }
			break;
		case eProp.坐骑:
			PlayerControl.self.stay();
			UIManager.instance.HidePanel("game_running");
			UIManager.instance.ShowPanel("RideSelectPanel");
			break;
        }
		
		NGUITools.PlaySound(soundEffect,GameRecordUtil.EffectVolumn);
		// Destroy is deferred to the end of the frame, so the lines below still run and can still
		// read transform.parent.
		Destroy(gameObject);

		//销毁加速器开关物件
		if (type == eProp.JinGubang || type == eProp.JiJiaMao)
		{
			// For the two role pickups the parent object is destroyed as well, together with all
			// of its children.
			Destroy(transform.parent.gameObject);
		}

		isDead = true;
	}

	IEnumerator showStar()
    {
        Vector3 AniPos = gameObject.transform.position;
        AniPos.z = AniPos.z - 10;
        Vector3 uiPos = UICamera.currentCamera.ScreenToWorldPoint(new Vector3(640, 360, 0));
        Instantiate(StarAnim, uiPos, StarAnim.transform.rotation);
        yield return new WaitForSeconds(1.5f);
        Destroy(gameObject);
    }

	/// <summary>
	/// 加速器指引
	/// </summary>
	public void EnterAttackGuide()
	{
		GuideControl.Enter(GuideControl.GuideType.Attack);
	}


    public void show()
    {
        // Spawns a score effect at the pickup's position, then deactivates the object 0.1 s later.
        // The delay uses Invoke with the method name as a string, so renaming Hide breaks it
        // silently.
        ScoreManager.self.Create(0, gameObject.transform.position);
        Invoke("Hide", 0.1f);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

	/// <summary>
	/// The ride pickup hides itself at wake when a ride is already selected (CurRideID not 0) or
	/// when rides 1 and 2 are both owned.
	/// </summary>
	private void ShowTriggle()
	{
		if (type == eProp.坐骑)
		{
			if (RideDataManager.instance.CurRideID != 0 
				|| (RideDataManager.instance.IsRideHave(1) && RideDataManager.instance.IsRideHave(2)))
			{
				gameObject.SetActive(false);
			}
		}
	}
}
