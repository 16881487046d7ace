/*
 * Shows a role picker over the running game: on enable it hides the "game_running" panel and
 * builds one grid per hero that the current role can change into. On disable it destroys those
 * grids, shows "game_running" again and releases the player. It may play a hammer animation first,
 * depending on chooseId. Instance points at the panel only while it is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleSelectPanel : MonoBehaviour {
	
	public static RoleSelectPanel Instance;
	
	public GameObject PrefabObj;
	
	public Transform roleTras;
	
	public List<RoleSelectGrid> Roles = new List<RoleSelectGrid>();
	
	AnimationCurve leftToCenter;
	AnimationCurve CenterToRight;
	
	int curFocusID;
	public int chooseId;
	
	public bool isClick ;

	
	
	void Awake()
	{
	}
	
	// Use this for initialization
	public void OnEnable () {
		
		Instance = this;
		isClick = false;
		UIManager.instance.HidePanel("game_running",false);
		
		UpdateRole();
	}
	
	
	/// <summary>
	/// 初始化角色信息
	/// </summary>
	void UpdateRole()
	{
		List<HeroData> RolesDatas = new List<HeroData>();
		// The change list comes from the saved RoleID. Only its first three heroes are kept, so a
		// list of five ids yields three grids at most.
		List<int> RoleLists = ConfigManager.Instance.GetRoleChangeList(GameRecordUtil.GetInt(RecordID.RoleID));
		
		foreach (int id in RoleLists) {
			
			if(RolesDatas.Count<3)
				RolesDatas.Add(ConfigManager.Instance.GetHeroConfig(id));
		}
		
		// While riding, index 0 is skipped, so three heroes give only two grids.
		for(int i=RiderManager.instance.IsRidering?1:0;i<RolesDatas.Count;i++)
		{
			
			GameObject obj = GameObject.Instantiate(PrefabObj);
			RoleSelectGrid grid = obj.GetComponent<RoleSelectGrid>();
			if(grid == null)
			{
				grid = obj.AddComponent<RoleSelectGrid>();
				
			}
			// The grids are parented under roleTras so that the UIGrid Reposition call below lays
			// them out.
			obj.transform.parent =roleTras;
			grid.CreateGridData(RolesDatas[i]);
			obj.name = "role"+RolesDatas[i].heroId;
			Roles.Add(grid);
		}
		
		roleTras.GetComponent<UIGrid>().Reposition();
		
	}
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnDisable()
	{
		Instance = null;
		
		// The grids are destroyed and the list is cleared here, so re-enabling the panel rebuilds
		// them instead of adding duplicates.
		for(int i=0;i<Roles.Count;i++)
		{
			if(Roles[i] != null)
				GameObject.Destroy(Roles[i].gameObject);
		}
		Roles.Clear();
		
		UIManager.instance.ShowPanel("game_running",0,true);
		
		// A chooseId of 1, 3, 6 or 7 plays the hammer animation before unstay; any other value
		// only calls unstay.
		if (chooseId == 1 ||chooseId == 3 || chooseId == 6 || chooseId == 7)
		{
			PlayerControl.self.PlayHammerAni();
		}
		
		PlayerControl.self.unstay();
		
		isClick = false;
	}
	
	public void OnClose()
	{
		UIManager.instance.HidePanel("RoleSelectPanel",false);
	}
	
}
