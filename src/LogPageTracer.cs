/*
 * Records which screens are shown. Each LogPage pushes its pageId onto a shared page stack when
 * enabled and removes it when disabled, while LogPageManager counts how often each id came to the
 * front. Every change of the top page is passed to an Android Java class through setMapid. Flush
 * turns the counts into one JSON string, sends it through a second Java class and clears the
 * counts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 界面展示日志记录脚本
/// 常用界面脚本上挂载上该脚本
/// 引擎界面管理器负责界面的显示和隐藏，所以脚本挂载到界面的顶层节点上
/// 使用时，请在inspector面板设置对应页面的ID，ID在 doc/界面展示日志记录..txt 文档中查询
/// <see cref="LogPageManager"/>负责处理具体的日志记录工作
/// </summary>
public class LogPage : MonoBehaviour
{
    /// <summary>
    /// 界面ID, 必须为正数， 对于没有ID的页面添加脚本，则报错
    /// </summary>
    public int pageId;  
    /// <summary>
    /// 页面的中文名字,便于观察，使用时无任何意义
    /// </summary>
    public string CN_Name = string.Empty;

    /// <summary>
    /// 界面监控添加
    /// </summary>
    public void OnEnable()
    {
        // Ids of zero or less are logged as errors and never added, so OnDisable skips them too,
        // keeping Add and Remove paired.
        if (pageId <= 0)
        {
            Debug.LogError(name + " 的界面ID设置为非正数，请检查预制体脚本设置");
            return;
        }
        LogPageManager.Instance.Add(pageId);
    }

    /// <summary>
    /// 界面监控移除
    /// </summary>
    public void OnDisable()
    {
        if (pageId <= 0)
        {
            return;
        }
        LogPageManager.Instance.Remove(pageId);
    }
}

/// <summary>
/// 界面展示日志发送管理器
/// </summary>
class LogPageManager
{
    private static LogPageManager _instance;

    private LogPageManager() { }
    /// <summary>
    /// 当前界面栈中用于显示的界面
    /// </summary>
    private int _curTopPage = -1;
    /// <summary>
    /// Every assignment on Android calls the Java setMapid with the new id, even when the value is
    /// unchanged. The Java class is created on first use.
    /// </summary>
    private int curTopPage
    {
        get { return _curTopPage; }
        set
        {
            _curTopPage = value;
            if (Application.platform == RuntimePlatform.Android)
            {
                if (mPayCls == null)
                {
                    mPayCls = new AndroidJavaClass("com.dorteza.PaymentSdkV2.PaymentJoy");
                }
                mPayCls.CallStatic("setMapid", _curTopPage);
            }
        }
    }
    private AndroidJavaClass mPayCls;
    /// <summary>
    /// 页面栈
    /// 用于保存界面的顺序
    /// </summary>
    private readonly List<int> pages = new List<int>();
    /// <summary>
    /// 用于缓存界面展示信息， 其中key是界面ID，value为切到前台的次数
    /// </summary>
    private readonly Dictionary<int, int> caching = new Dictionary<int, int>();

    private AndroidJavaClass mJavaClass;

    public static LogPageManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LogPageManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 记录页面 点击界面
    /// </summary>
    /// <param name="pageId">界面的id</param>
    public void Add(int pageId)
    {
        // pages serves as the single lock object for both collections.
        lock (pages)
        {
            if (!caching.ContainsKey(pageId))
            {
                caching[pageId] = 0;
            }
            caching[pageId]++;
            // Duplicates are allowed, so a page enabled twice appears twice in the stack.
            pages.Add(pageId);

            curTopPage = pageId;
        }
    }
    /// <summary>
    /// 记录页面 关闭界面
    /// </summary>
    /// <param name="pageId"></param>
    public void Remove(int pageId)
    {
        lock (pages)
        {
            // List.Remove drops only the first matching id, and the top becomes whatever is last
            // afterwards. For example, removing 3 from [3, 7, 3] gives [7, 3], so the top stays 3.
            pages.Remove(pageId);
            if (pages.Count > 0)
            {
                curTopPage = pages[pages.Count - 1];
            }
            else
            {
                curTopPage = 0; // 当前界面栈为空， 则要显示首页， 应该对应的ID为0
            }
        }

    }

    public void Flush()
    {
        SendPageShownLog();
    }

    /// <summary>
    /// 信息上传
    /// </summary>
    private void SendPageShownLog()
    {
        // With no network the counts are kept for a later flush.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return;
        }
        if (mJavaClass == null && Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.LogAPI");
        }
        var logId = 10;
        if (caching == null || caching.Count == 0)
            return;
        Dictionary<string, object> log = new Dictionary<string, object>();

        var ite = caching.Keys.GetEnumerator();
        string strCaching = string.Empty;
        while (ite.MoveNext())
        {
            // Builds id_count pairs in dictionary key order. For example, counts {5: 2, 9: 1} give
            // "5_2,9_1," and the trailing comma is cut below.
            strCaching += ite.Current + "_" + caching[ite.Current] + ",";
        }
        strCaching = strCaching.Substring(0, strCaching.Length - 1);

        log["logid"] = logId;
        log["data"] = strCaching;
        var data = Json.Serialize(log);
        // Off Android there is no Java class, so nothing is sent, yet the counts are still cleared
        // below.
        if (mJavaClass != null)
        {
            WDebug.WLog("界面展示日志:" + data);
            mJavaClass.CallStatic("sendPageLogT", 10, data, string.Empty);
        }
        caching.Clear();
    }

}
