/*
 * Creates the level-select items in Awake and lays them out in horizontal pages, one per chapter,
 * with chapterSize giving the number of levels in each chapter. Levels are numbered consecutively
 * across chapters, capped at LevelSize. OnEnable refreshes every registered item. levelID holds
 * the current page index, and paging moves the scroll content with a spring.
 */
using UnityEngine;

/// <summary>
/// 关卡选择界面：按章节翻页
/// </summary>
public class MissionPanel : MonoBehaviour
{
    public static MissionPanel self;
    public UIScrollView levelScroll;
    public GameObject itemTemplate;
    public int[] chapterSize;
    public float pageWidth = 1280f;
    public GameObject petContent;

    public int showEggTimes;
    public int levelID;
    public bool isBigLevelComp;
    GameObject prePanel;

    void Awake()
    {
        self = this;
        // Clears entries left in the static list by an earlier instance of the panel.
        MissionItem.missionItem.Clear();
        int m = 1;
        for (int c = 0; c < chapterSize.Length; c++)
        {
            // m carries across chapters. With chapterSize {10, 10}, levels 1–10 go on page 0 and
            // levels 11–20 on page 1.
            for (int k = 0; k < chapterSize[c] && m <= ConfigManager.Instance.LevelSize; k++, m++)
            {
                GameObject go = NGUITools.AddChild(levelScroll.gameObject, itemTemplate);
                go.name = "Mission_" + m;
                go.SetActive(true);
                // Level 12 in the example above has c=1 and k=1, giving x = 1280 + 150 = 1430.
                go.transform.localPosition = new Vector3(c * pageWidth + k * 150f, 0, 0);
                go.GetComponent<MissionItem>().missionIndex = m;
                MissionItem.missionItem.Add(go);
            }
        }
        getPetShow();
    }

    void OnEnable()
    {
        foreach (GameObject go in MissionItem.missionItem)
        {
            go.GetComponent<MissionItem>().UpdateUI();
        }
    }

    /// <summary>
    /// The parameter shadows the field and is a chapter index. The method returns true only if
    /// every level in that chapter is passed. With {10, 10} and chapter 1, first is 11 and levels
    /// 11–20 are checked.
    /// </summary>
    public bool updateThroughGift(int levelID)
    {
        int first = 1;
        for (int c = 0; c < levelID; c++)
        {
            first += chapterSize[c];
        }
        for (int m = first; m < first + chapterSize[levelID]; m++)
        {
            if (!GameRecordUtil.IsMissionPass(m))
            {
                return false;
            }
        }
        return true;
    }

    public void NextPage(int page)
    {
        // Clamping keeps OnLeft on the first page and OnRight on the last page in place.
        levelID = Mathf.Clamp(page, 0, chapterSize.Length - 1);
        Vector3 pos = levelScroll.transform.localPosition;
        // Page n moves the content left by n page widths.
        SpringPanel.Begin(levelScroll.gameObject, new Vector3(-levelID * pageWidth, pos.y, pos.z), 8f);
    }

    public void OnLeft()
    {
        NextPage(levelID - 1);
    }

    public void OnRight()
    {
        NextPage(levelID + 1);
    }

    public void getPetShow()
    {
        int id = Pet_Manager.GetCurPet();
        petContent.SetActive(id > 0);
        if (id > 0)
        {
            // Pets 1, 2 and 7 use a smaller model scale than the other pets.
            float scale = id == 1 || id == 2 || id == 7 ? 600f : 60000f;
            PetXmlData data = ConfigManager.Instance.GetPetConfig(id, Pet_Manager.GetPetLevel(id));
            UIManager.instance.SetModel("prefab/pet/" + data.model, petContent.transform, Vector3.zero, Vector3.one * scale, new Vector3(0, 187, 0));
        }
    }

    public void SetPrePanel(GameObject panel)
    {
        prePanel = panel;
    }

    /// <summary>
    /// prePanel must have been set through SetPrePanel beforehand.
    /// </summary>
    public void OnBack()
    {
        UIManager.instance.HidePanel("Panel_MISSION_New");
        prePanel.SetActive(true);
    }
}
