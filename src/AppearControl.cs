/*
 * Holds the scene objects that the role-choice entrance animation moves, set in the inspector.
 */
using UnityEngine;

/// <summary>
/// 选人界面入场动效的物体
/// </summary>
public class AppearControl : MonoBehaviour
{
    public GameObject bottom;
    public GameObject left;
    public GameObject right;
    public GameObject Title;
    public GameObject[] Rotate;
}
