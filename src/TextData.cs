/*
 * Outside Android, copies the Inspector test flag into UIManager.isSpecialUser; on Android the
 * flag is left untouched.
 */
using UnityEngine;

public class TextData : MonoBehaviour
{
    [Header("测试使用是否是特殊用户")]
    public bool isSpecialUser = false;
    void Awake()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            UIManager.isSpecialUser = isSpecialUser;
        }
    }
}
