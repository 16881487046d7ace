/*
 * Holds start and end vectors for each animated part of the role-choice entrance, plus three
 * timing values, all editable in the inspector.
 */
using System;
using UnityEngine;

/// <summary>
/// 选人界面入场动效的参数
/// </summary>
public class AppearShow : MonoBehaviour
{
    [Serializable]
    public struct FromTo
    {
        public Vector3 from;
        public Vector3 to;
    }

    public FromTo bottom;
    public FromTo left;
    public FromTo right;
    public FromTo Title;
    public FromTo Rotate;
    public float outTime1;
    public float outTime2;
    public float outTime3;
}
