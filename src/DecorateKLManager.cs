/*
 * Moves a background dinosaur along the waypoints of the DOTweenPath on the same object once
 * SetAnimator is called, choosing flight or walking by klType. Awake copies the waypoints and
 * records the start position, which the looping walk later turns back toward.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 背景恐龙行走控制器
/// </summary>
public class DecorateKLManager : MonoBehaviour
{
    [Header("恐龙类型")]
    public KLType klType;
    public static DecorateKLManager Instance;
    private Animator DecorateKLAnimator;
    
    private DOTweenPath tweenPath;
    private Vector3[] wayPointList;
    [Header("是否循环(仅对长颈龙有效)")]
    public bool IsLoop;
    [Header("是否回头(仅对翼龙有效)")]
    public bool IsComeBack;
    [Header("移动时间")]
    public float flyTime = 5.0f;
    [Header("转头时间")]
    public float trunHeadTime = 2.5f;

    private Vector3 oldPosition; 
    /// <summary>
    /// Says which end the walker faces next; it flips on every yoyo leg, so facing alternates
    /// between the last waypoint and the start.
    /// </summary>
    private bool trunAround = true;

    void Awake()
    {
        Instance = this;
        InitPterosaur();
        // Captured after InitPterosaur and before any tween moves the object, so it stays the
        // path's starting point.
        oldPosition = this.transform.position;
    }

    void OnEnable()
    {
    }
    /// <summary>
    /// 初始化翼龙动画控制器和DoPath
    /// </summary>
    private void InitPterosaur()
    {
        WDebug.WLog("初始化控制龙");
        tweenPath = transform.GetComponent<DOTweenPath>();
        DecorateKLAnimator = this.GetComponent<Animator>();
        GetWayPoint();
    }

    public void SetAnimator()
    {
        switch (klType)
        {
            case KLType.翼龙:
                WDebug.WLog("播放翼龙动画");
                SetKLFly();
                break;
            case KLType.长颈龙:
                WDebug.WLog("播放长颈龙动画");
                SetKLMove();
                break;
        }
    }
    /// <summary>
    /// 设置翼龙动画
    /// </summary>
    public void SetKLFly()
    {
        // The delay applies only when IsComeBack is set; otherwise the path starts at once.
        StartCoroutine(DelayFly(2.33f));
    }

    IEnumerator DelayFly(float delayTime)
    {
        if (IsComeBack)
        {
            DecorateKLAnimator.SetBool(AnimatorHash.KLFlyBack, true);
            yield return new WaitForSeconds(delayTime);
        }
        // Cleared in both branches, so the come-back flag is off once movement starts.
        DecorateKLAnimator.SetBool(AnimatorHash.KLFlyBack, false);
        // Runs a linear full-3D path that is not closed; SetLookAt(0.3f) keeps the object facing a
        // point slightly ahead on the path.
        transform.DOPath(this.wayPointList, this.flyTime, PathType.Linear, PathMode.Full3D)
            .SetLookAt(0.3f)
            .SetOptions(false)
            .OnComplete(() => { })
            .OnWaypointChange((int waypointIndex) => { });
    }
    /// <summary>
    /// 设置长颈龙动画
    /// </summary>
    private void SetKLMove()
    {
        DecorateKLAnimator.SetBool(AnimatorHash.KLLongWalk, true);
        // PathMode.Ignore leaves rotation to these DOLookAt calls, which turn the head toward the
        // far end over trunHeadTime.
        transform.DOLookAt(wayPointList[wayPointList.Length - 1], trunHeadTime);
        // With IsLoop set, -1 loops forever in yoyo, reversing on each leg; OnStepComplete fires
        // at the end of each leg.
        transform.DOPath(wayPointList, flyTime, PathType.Linear, PathMode.Ignore).SetLoops(IsLoop ? -1 : 0, LoopType.Yoyo).OnStepComplete(() => { 
            if (IsLoop) {
                trunAround = !trunAround;
                transform.DOLookAt(trunAround ? wayPointList[wayPointList.Length - 1] : oldPosition, trunHeadTime);
            }
            else {
                WDebug.WLog("重置状态");
                DecorateKLAnimator.SetBool(AnimatorHash.KLLongWalk, false);
            }
        });
    }

    private void GetWayPoint()
    {
        wayPointList = tweenPath.wps.ToArray();
    }
}
