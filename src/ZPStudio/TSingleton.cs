/*
 * Lazy singleton for plain classes: the first Instance read builds T with its parameterless
 * constructor, and later reads return that same object.
 */
namespace ZPStudio
{
    /// <summary>
    /// 普通单例基类，首次访问时创建
    /// </summary>
    public class TSingleton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }
}
