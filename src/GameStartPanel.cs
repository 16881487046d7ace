/*
 * Hides the start panel when its intro ends and clears isOverNext.
 */
using UnityEngine;

public class GameStartPanel : MonoBehaviour {
	
	public void OnStartOver()
	{
        UIManager.instance.HidePanel("game_START", true);
        TmpRecordMgr.Instance.isOverNext = false;
	}
    
}
