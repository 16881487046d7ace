/*
 * Spawns score and pickup effect prefabs at the player and adds every instance to ScoreList so
 * level cleanup can remove it. Create(id, score) also adds score to the run's PlayerStat, and
 * pickup effects destroy themselves after a delay.
 */
using System;
using UnityEngine;

/// <summary>
/// 得分与拾取特效
/// </summary>
public class ScoreManager : MonoBehaviour
{
    [Serializable]
    public class Fruit
    {
        public GameObject apple;
        public GameObject orange;
        public GameObject banana;
        public GameObject watermelon;
    }

    public static ScoreManager self;
    public GameObject[] scores;
    public GameObject nut;
    public Fruit fruit;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// 加分并在角色处显示得分特效
    /// </summary>
    public void Create(int id, int score)
    {
        TmpRecordMgr.Instance.playerStat.Score += score;
        Create(id, PlayerControl.self.transform.position);
    }

    public void Create(int id, Vector3 pos)
    {
        // id indexes scores directly, so it must lie in 0 to scores.Length - 1.
        ScoreList.Add(Instantiate(scores[id], pos, Quaternion.identity));
    }

    public void CreateNut()
    {
        // Nut pickups show for half a second.
        CraateFruit(nut, 0.5f);
    }

    /// <summary>
    /// 在角色处显示拾取特效，time秒后销毁
    /// </summary>
    public void CraateFruit(GameObject prefab, float time)
    {
        GameObject go = Instantiate(prefab, PlayerControl.self.transform.position, Quaternion.identity);
        ScoreList.Add(go);
        Destroy(go, time);
    }
}
