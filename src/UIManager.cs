/*
 * Persistent UI controller. Awake registers the instance, raises the UI root height on tall
 * screens, creates a hidden moving background and copies the log switches to WDebug. Start then
 * loads the opening scene behind a loading panel. Panels load from Resources by name on their
 * first ShowPanel and stay pooled under that name for later show, hide and lookup calls, until
 * HidePanel destroys them. Other helpers replace model instances under a parent, set pay label
 * text from configuration, and hide or restore the boss panel.
 */
using UnityEngine;

using ZPStudio;
using System.Collections.Generic;
using System;

public class UIManager : MonoBehaviour
{
    public static bool isAllOpen = true;

    private const string UIPrefabPath = "tempprefab/";
    private UICamera camera;
    public UICamera CurCamera
    {
        get
        {
            if (null == camera)
            {
                // Finds the first child Camera and reads its UICamera component, then caches the
                // result so later reads skip the search.
                camera = GetComponentInChildren<Camera>().GetComponent<UICamera>();
            }
            return camera;
        }
    }
    public Transform UIRoot;
    public GameObject moveBG;

    bool isStart;
    [Header("允许打印普通")]
    public bool IsAllowLog;
    [Header("允许打印错误")]
    public bool IsAllowLogError;
    [Header("允许打印警告")]
    public bool IsAllowLogWarning;
    public static bool isShowGiftInCover;
    public static bool isShowGiftInRole;
    public static bool isShowGiftInRide;
    public static bool isShowGiftInPet;
    public static bool isShowGiftInDie;
    public static bool isShowGiftInCheckpoint;
    public static bool isSpecialUser;
    public static UIManager instance;
    /// <summary>
    /// Maps each panel name given to ShowPanel to its instance. An entry stays until HidePanel is
    /// called with isDestroy.
    /// </summary>
    Dictionary<string, GameObject> PanelsPool = new Dictionary<string, GameObject>();
    /// <summary>
    /// Remembers whether the boss panel was visible when HideBossUI ran, so ShowBossUI reopens it
    /// only in that case.
    /// </summary>
    private bool isExistBossUi;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        Log.Info("Screen___width:{0}, height:{1}", Screen.width, Screen.height);
        // Uses a reference height of 850 on screens taller than 720 pixels whose height-to-width
        // ratio is above 0.7. For example, 1024x768 (ratio 0.75) qualifies, while 1920x1080 (ratio
        // 0.5625) does not.
        if (Screen.height > 720 && (Screen.height*1.0f/Screen.width) > 0.7)
        {
            UIRoot.GetComponent<UIRoot>().manualHeight = 850;
        }
        moveBG = Instantiate(Resources.Load(UIPrefabPath + "MoveBackground") as GameObject);
        moveBG.transform.parent = UIRoot;
        moveBG.transform.localScale = Vector3.one;
        // The background sits at z -1000, further along -z than any panel whose priority is below
        // 1000, such as the loading panel at -500.
        moveBG.transform.localPosition = Vector3.zero + Vector3.forward * -1000;
        moveBG.SetActive(false);

        AddIsAllowLog();
    }

    private void AddIsAllowLog()
    {
        WDebug.AllowLog = IsAllowLog;
        WDebug.AllowLogError = IsAllowLogError;
        WDebug.AllowLogWarning = IsAllowLogWarning;
    }

    private void Start()
    {
        if (isStart)
        {
            return;
        }
        isStart = true;

        if (CameraControl.self != null && CameraControl.self.IsTestGame)
        {
            return;
        }

        AsyncOperation async = Application.LoadLevelAsync("opening");
        GameObject panel = ShowPanel("Panel_LOADING", 500);
        LoadingPanel loading = panel.GetComponent<LoadingPanel>();
        loading.setNextPanel(async, "LogoMAIN", false, "opening");
    }

    public GameObject ShowPanel(string panelName, int priority = 0, bool showGift = true)
    {
        // Reuses a pooled instance when one exists. Otherwise it loads the prefab from
        // Resources/tempprefab, returns null if the prefab is missing, and adds the new instance
        // to the pool.
        GameObject panel = GetPanel(panelName);
        if (null == panel)
        {
            GameObject prefab = (Resources.Load(UIPrefabPath + panelName, typeof(GameObject))) as GameObject;
            if (prefab == null)
            {
                WDebug.WLog("Resource/tempprefab/" + panelName + " don't exist!");
                return null;
            }
            panel = Instantiate(prefab);
            panel.transform.SetParent(UIRoot);
            panel.transform.localScale = Vector3.one;
            // Priority becomes a negative z offset, so priority 500 gives z -500.
            panel.transform.localPosition = Vector3.zero + Vector3.forward * -priority;
            PanelsPool.Add(panelName, panel);
        }
        panel.SetActive(true);

        if (showGift)
        {
            GiftManager.Instance.ShowGift(panelName);
        }

        // For a panel taken from the pool, the offset is reapplied only when priority is positive,
        // so a later call with priority 0 keeps the depth set earlier.
        if (priority > 0)
        {
            panel.transform.localPosition = Vector3.zero + Vector3.forward * -priority;
        }

        return panel;
    }

    public void HidePanel(string panelName, bool isDestroy = false)
    {
        GameObject panel = GetPanel(panelName);
        if (null == panel)
        {
            WDebug.WLog("Can't HidePanel : " + panelName + " Because it not exist!");
            return;
        }

        // Queued gifts are shown whenever any panel is hidden, before that panel is destroyed or
        // deactivated.
        if (GiftManager.Instance.IsHaveGiftToShow())
        {
            GiftManager.Instance.ShowGiftInList();
        }

        if (isDestroy)
        {
            // Once the pool entry is removed, the next ShowPanel with this name loads a fresh
            // instance.
            PanelsPool.Remove(panelName);
            Destroy(panel);
        }
        else
        {
            if (panel.activeSelf)
            {
                panel.SetActive(false);
            }
        }
    }

    public void HideAllPanel()
    {
        foreach (GameObject item in PanelsPool.Values)
        {
            item.SetActive(false);
        }
    }

    public GameObject GetPanel(string panelName)
    {
        return PanelsPool.ContainsKey(panelName) ? PanelsPool[panelName] : null;
    }

    public bool IsPanelActive(string panelName)
    {
        GameObject panel = GetPanel(panelName);
        return null == panel ? false : panel.activeSelf;
    }

    public void Back2MainUI(string showPanelName, bool rolesChange = false)
    {
        TutorialTrigger.RemoveAll();
        ScoreList.ResetAll();
        HideAllPanel();
        // When the role panel is requested from another scene, the loading panel receives the
        // pending load, the panel name and rolesChange, and the method returns early. In every
        // other case the panel is shown at once, even while a scene load is still running.
        if (Application.loadedLevelName != "main UI")
        {
            AsyncOperation async = Application.LoadLevelAsync("main UI");
            if (showPanelName == UIID.Role_Panel)
            {
                GameObject panel = UIManager.instance.ShowPanel("Panel_LOADING", 500);
                LoadingPanel loading = panel.GetComponent<LoadingPanel>();
                loading.setNextPanel(async, UIID.Role_Panel, rolesChange, "main UI");
                return;
            }
        }
        instance.ShowPanel(showPanelName);
    }

    void closeBanaerAd()
    {
        TencentSDK.Instance.closeBannerAd();
    }
    public void fixVisionData()
    {
        // Runs once per app version. When the stored VersionCode is below the current one, each of
        // the 8 worlds that is marked passed and whose pet (i+1) has a level of 0 or more is
        // updated: a pet level of 0 becomes 1, the passed flag is cleared and the search time key
        // is emptied. Storing the new version afterwards stops the loop from running again.
        if (PlayerPrefs.GetInt("VersionCode") < PaymentSDK.getInstance().getVersionCode())
        {
            for (int i = 0; i < 8; i++)
            {
                if (GameRecordUtil.GetPassWorld(i) && Pet_Manager.GetPetLevel(i+1) >= 0)
                {
                    int petLevel = Pet_Manager.GetPetLevel(i + 1);
                    petLevel = petLevel == 0 ? 1 : petLevel;
                    Pet_Manager.SetPetLevel(i + 1, petLevel);
                    GameRecordUtil.SetPassWorld(i, false);
                    PlayerPrefs.SetString("isSearchTime" + (i+1).ToString(), string.Empty);
                }
            }
            PlayerPrefs.SetInt("VersionCode", PaymentSDK.getInstance().getVersionCode());
        }
    }

    public void ResetBossUI()
    {
        HidePanel("boss_UI");
        // With the flag cleared, a later ShowBossUI does nothing.
        isExistBossUi = false;
    }

    //暂时隐藏，为了拍照界面
    public void HideBossUI()
    {
        GameObject bossUI = UIManager.instance.GetPanel("boss_UI");
        isExistBossUi = bossUI != null && bossUI.activeSelf;
        if (bossUI && bossUI.activeSelf)
        {
            bossUI.SetActive(false);
        }
    }

    public void ShowBossUI()
    {
        if (isExistBossUi)
        {
            UIManager.instance.ShowPanel("boss_UI");
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            LogPageManager.Instance.Flush();
        }
    }

    public void SetModel(string modelPath,Transform modelParent,
        Vector3 localPosition = new Vector3(),Vector3 localScale = new Vector3(),
        Vector3 locaEulerAngles = new Vector3() ,bool isChangeParent = false)
    {
        // Creates the new node first, then destroys every existing child whose name ends in
        // (Clone), which is how Instantiate names its copies. The new node is parented only after
        // this loop, so the loop does not remove it. All three vector defaults are zero, including
        // scale.
        GameObject tempNode = Instantiate(Resources.Load(modelPath)) as GameObject;
        //删掉原节点
        for (int i = modelParent.childCount - 1; i >= 0; i--)
        {
            //删除创建的对象
            if (modelParent.GetChild(i).name.EndsWith("(Clone)"))
            {
                // DestroyImmediate removes the children before the new node is added. Walking from
                // the last index keeps the remaining indices valid as children are removed.
                DestroyImmediate(modelParent.GetChild(i).gameObject);
            }
        }
        tempNode.transform.SetParent(modelParent);
        // With isChangeParent set, the given values go to the parent instead, and the new node
        // keeps whatever local values SetParent left it.
        if (!isChangeParent)
        {
            tempNode.transform.localPosition = localPosition;
            tempNode.transform.localScale = localScale;
            tempNode.transform.localEulerAngles = locaEulerAngles;
        }
        else
        {
            modelParent.localPosition = localPosition;
            modelParent.localScale = localScale;
            modelParent.localEulerAngles = locaEulerAngles;
        }

        tempNode.SetActive(true);
    }

    public void SetModel(GameObject child, Transform modelParent,
        Vector3 localPosition = new Vector3(), Vector3 localScale = new Vector3(),
        Vector3 locaEulerAngles = new Vector3(), bool isChangeParent = false,bool needLoad = true)
    {
        GameObject tempNode = null;
        if (needLoad)
        {
            tempNode = Instantiate(child);
        }
        else
        {
            tempNode = child;
        }
        
        //删掉原节点
        for (int i = modelParent.childCount - 1; i >= 0; i--)
        {
            //删除创建的对象
            if (modelParent.GetChild(i).name.EndsWith("(Clone)"))
            {
                DestroyImmediate(modelParent.GetChild(i).gameObject);
            }
        }
        tempNode.transform.SetParent(modelParent);
        if (!isChangeParent)
        {
            tempNode.transform.localPosition = localPosition;
            tempNode.transform.localScale = localScale;
            tempNode.transform.localEulerAngles = locaEulerAngles;
        }
        else
        {
            modelParent.localPosition = localPosition;
            modelParent.localScale = localScale;
            modelParent.localEulerAngles = locaEulerAngles;
        }

        tempNode.SetActive(true);
    }

    /// <summary>
    /// 显示喵币文本
    /// </summary>
    public void ShowPayText(UILabel label,string labelText,int labelFontSize = 25)
    {
        // Picks the label text from GameDefine.isShowPayCount: the text unchanged, the text with
        // the given font size, or empty. Any other value leaves the label untouched.
        switch (GameDefine.isShowPayCount)
        {
            case ShowPayCountType.默认:
                label.text = labelText;
                break;
            case ShowPayCountType.减小:
                label.text = labelText;
                label.fontSize = labelFontSize;
                break;
            case ShowPayCountType.消失:
                label.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// 显示喵币按钮
    /// </summary>
    public void ShowPayBtn(UILabel label, string defaultShow,bool isGiftPanel = false)
    {
        // Special users see the default text on gift panels whatever showBtnCount is. Otherwise
        // values 0, 1 and 2 choose the default, 解锁 or 领取, and any other value leaves the label as
        // it is.
        if (isGiftPanel && isSpecialUser)
        {
            label.text = defaultShow;
            return;
        }
        switch (GameDefine.showBtnCount)
        {
            case 0:
                label.text = defaultShow;
                break;
            case 1:
                label.text = "解锁";
                break;
            case 2:
                label.text = "领取";
                break;
        }
    }

    public bool IsWindowPanel()
    {
        GameObject payPanel = GetPanel("CurrencyBuyPanel_2");
        GameObject surePay = GetPanel("SureBuyCurrPanel");
        GameObject buyPanel = GetPanel(UIID.CurrShopPanel);
        // True when any of the three purchase panels exists in the pool and is active.
        if ((null != payPanel && payPanel.activeSelf) || (surePay != null && surePay.activeSelf) || (buyPanel != null && buyPanel.activeSelf))
        {
            return true;
        }

        return false;
    }
}
