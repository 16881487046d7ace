/*
 * Samples a Catmull-Rom curve through its children's world positions, reaching the last point at
 * duration seconds; Setup must run first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 滑道样条：子节点为路径点，duration秒走完全程
/// </summary>
public class SplineController : MonoBehaviour
{
    public float duration = 1;
    List<Vector3> points = new List<Vector3>();

    /// <summary>
    /// 读取子节点为路径点；closed为真时终点连回起点
    /// </summary>
    public void Setup(bool closed)
    {
        points.Clear();
        foreach (Transform child in transform)
        {
            points.Add(child.position);
        }
        if (closed)
        {
            points.Add(points[0]);
        }
    }

    /// <summary>
    /// 时间t处的点（Catmull-Rom曲线）
    /// </summary>
    public Vector3 getPointAtTime(float t)
    {
        int last = points.Count - 1;
        // With 5 points and duration 2, t = 1.25 gives f = 2.5, so i = 2 and u = 0.5. Any t of 2
        // or more gives f = 4, i capped at 3 and u = 1, which lands on the last point.
        float f = Mathf.Clamp(t / duration, 0, 1) * last;
        int i = Mathf.Min((int)f, last - 1);
        float u = f - i;
        // End segments repeat the nearest point for the missing neighbour, and at least two points
        // are needed.
        Vector3 p0 = points[Mathf.Max(i - 1, 0)], p1 = points[i], p2 = points[i + 1], p3 = points[Mathf.Min(i + 2, last)];
        return 0.5f * (2 * p1 + (p2 - p0) * u + (2 * p0 - 5 * p1 + 4 * p2 - p3) * u * u + (3 * p1 - p0 - 3 * p2 + p3) * u * u * u);
    }
}
