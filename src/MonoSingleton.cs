/*
 * Gives lazy access to a component singleton. The first access finds an existing T in the scene,
 * or otherwise creates a GameObject named after T and adds one. The result is cached in a static
 * field.
 */
using UnityEngine;

/// <summary>
/// 组件单例基类，首次访问时查找或创建
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            // Unity's overloaded equality treats a destroyed component as null, so the lookup runs
            // again after destruction.
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return _instance;
        }
    }
}
