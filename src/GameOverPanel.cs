/*
 * Handles the game-over buttons: resurrecting the player, reloading the current mission's scene,
 * or opening the store and queuing this panel to come back to.
 */
using UnityEngine;

public class GameOverPanel : MonoBehaviour {
	
	public void OnAnimationOver()
	{
		
	}

	public void Resurrect()
	{
		gameObject.SetActive(false);
		PlayerControl.self.Resurrect();
	}
	
	public void Restart()
	{
		LevelData levelData = ConfigManager.Instance.GetLevelConfig(TmpRecordMgr.Instance.CurrentMission);
		Application.LoadLevelAsync(levelData.scname);
		gameObject.SetActive(false);
	}
	
	public void Back()
	{
	}
	
	
	
	public void OnStore()
	{
		gameObject.SetActive(false);
		PlayUIManager.self.AddPanel(PlayUIManager.self.storePanel);
		PlayUIManager.self.backPanels.Add(gameObject);
	}
}
