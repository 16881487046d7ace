/*
 * Instance is set only while the dialog is enabled, and null otherwise.
 */
using UnityEngine;

/// <summary>
/// 红包对话框：打开时其他界面不响应返回键
/// </summary>
public class HongBaoDialog : MonoBehaviour
{
    public static HongBaoDialog Instance;

    void OnEnable()
    {
        Instance = this;
    }

    void OnDisable()
    {
        Instance = null;
    }
}
