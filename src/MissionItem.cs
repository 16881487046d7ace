/*
 * Represents one level button in level select: it shows the level number, the lock and the earned
 * stars, and loads the level's scene behind the loading panel. MissionPanel adds instances to the
 * static missionItem list and OnDestroy removes them, so the panel can refresh every live item. A
 * level counts as open if the record marks it open or if total stars reach its unlockStar.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡选择项：星级、锁定、进入关卡
/// </summary>
public class MissionItem : MonoBehaviour
{
    public static List<GameObject> missionItem = new List<GameObject>();
    public int missionIndex;
    public UILabel indexLabel;
    public GameObject lockObj;
    public GameObject[] stars;

    void OnDestroy()
    {
        missionItem.Remove(gameObject);
    }

    bool IsOpen()
    {
        return GameRecordUtil.IsMissionOpen(missionIndex)
            || GameRecordUtil.GetTotalMissionStar() >= ConfigManager.Instance.GetLevelConfig(missionIndex).unlockStar;
    }

    public void UpdateUI()
    {
        indexLabel.text = "" + missionIndex;
        lockObj.SetActive(!IsOpen());
        int star = GameRecordUtil.GetMissionStar(missionIndex);
        for (int i = 0; i < stars.Length; i++)
        {
            // With 2 stars and three star objects, the first two are shown.
            stars[i].SetActive(i < star);
        }
    }

    void OnClick()
    {
        if (IsOpen())
        {
            startGame(false);
        }
    }

    public void startGame(bool isForce)
    {
        LevelData levelData = ConfigManager.Instance.GetLevelConfig(missionIndex);
        // Passing true skips the strength check and loads the level directly.
        if (!isForce)
        {
            HeroLevelConfig hlc = ConfigManager.Instance.GetHeroLevelConfig(GameRecordUtil.GetRoleLevel(GameRecordUtil.GetInt(RecordID.RoleID)));
            // If the level's recommended life exceeds the current role's life, the tip panel opens
            // instead, keeping a reference to this item.
            if (levelData.life > hlc.life)
            {
                UIManager.instance.ShowPanel("StrongerTipsPanel2", 500).GetComponent<StrongerTipsPanel>().curMissionItem = this;
                return;
            }
        }
        // Resets the per-level temporary record before the new scene starts loading.
        TmpRecordMgr.Instance.Reset(missionIndex);
        UIManager.instance.HidePanel("Panel_MISSION_New");
        AsyncOperation async = Application.LoadLevelAsync(levelData.scname);
        UIManager.instance.ShowPanel("Panel_LOADING", 500).GetComponent<LoadingPanel>().setNextPanel(async, "game_START", false, levelData.scname);
    }
}
