/*
 * Rebuilds one SuggestGrid per configured suggestion under gridParent and keeps only the focused
 * cell active. focusIndex is the shared state: SetFocus finds it from a cell, OnLeft and OnRight
 * step it round the list, and each change is passed to SuggestsPanel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 推荐购买的轮播：按配置生成格子，左右切换焦点
/// </summary>
public class SuggestGridCreator : MonoBehaviour
{
    public static SuggestGridCreator Instance;
    public GameObject gridParent;
    public GameObject gridPrefab;

    List<SuggestGrid> grids = new List<SuggestGrid>();
    int focusIndex;

    public SuggestGrid curFocusGrid
    {
        // Throws when the list is empty or focusIndex is past its end.
        get { return grids[focusIndex]; }
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        UpdateGrid();
        SuggestsPanel.Instance.SetFocus(curFocusGrid);
    }

    public void UpdateGrid()
    {
        foreach (SuggestGrid grid in grids)
        {
            Destroy(grid.gameObject);
        }
        grids.Clear();
        foreach (SuggestsConfig config in ConfigManager.Instance.GetSuggestsList())
        {
            SuggestGrid grid = NGUITools.AddChild(gridParent, gridPrefab).GetComponent<SuggestGrid>();
            grid.SetData(config);
            grids.Add(grid);
        }
        // Keeps the previous index, so a rebuilt list must still be longer than that index.
        SetFocus(curFocusGrid);
    }

    public void SetFocus(SuggestGrid grid)
    {
        focusIndex = grids.IndexOf(grid);
        for (int i = 0; i < grids.Count; i++)
        {
            grids[i].gameObject.SetActive(i == focusIndex);
        }
    }

    public void OnLeft()
    {
        // Adding Count - 1 before the modulo avoids a negative result: with 4 cells, index 0 goes
        // to 3.
        focusIndex = (focusIndex + grids.Count - 1) % grids.Count;
        SuggestsPanel.Instance.SetFocus(curFocusGrid);
    }

    public void OnRight()
    {
        focusIndex = (focusIndex + 1) % grids.Count;
        SuggestsPanel.Instance.SetFocus(curFocusGrid);
    }
}
