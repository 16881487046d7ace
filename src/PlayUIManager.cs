/*
 * Holds the store panel and the back-panel list for the scene, reachable through self. AddPanel
 * only activates the panel it is given.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏内界面管理（商店面板与返回列表）
/// </summary>
public class PlayUIManager : MonoBehaviour
{
    public static PlayUIManager self;
    public GameObject storePanel;
    public List<GameObject> backPanels = new List<GameObject>();

    void Awake()
    {
        self = this;
    }

    public void AddPanel(GameObject panel)
    {
        panel.SetActive(true);
    }
}
