/*
 * Static wrappers over Unity's Debug logging, each gated by its own static flag. All three flags
 * start false by default, so nothing is logged until they are set.
 */
using UnityEngine;
public class WDebug : MonoBehaviour
{
    public static bool AllowLog;
    public static bool AllowLogError;
    public static bool AllowLogWarning;

    /// <summary>
    /// log
    /// </summary>
    /// <param name="message">传入的信息</param>
    /// <returns></returns>
    public static void WLog(params object[] message)
    {
        if (AllowLog)
        {
            // A null or empty argument list logs nothing.
            if (message != null && message.Length > 0)
            {
                string response = string.Empty;
                for (int i = 0; i < message.Length; i++)
                {
                    // Joins the arguments with "+_+" between them, so WLog("buy", 5) logs
                    // "buy+_+5".
                    response = response == string.Empty ? System.Convert.ToString(message[i]) : response + "+_+" + message[i];
                }
                Debug.Log(response);
            }
        }
    }
    /// <summary>
    /// LogError
    /// </summary>
    /// <param name="errorMessage">传入的信息</param>
    /// <returns></returns>
    public static void WLogError(object errorMessage)
    {
        // Errors are filtered separately from plain logs, so AllowLog has no effect here.
        if (AllowLogError)
        {
            Debug.LogError(errorMessage);
        }
    }

    /// <summary>
    /// LogWarning
    /// </summary>
    /// <param name="warningMessage">传入的信息</param>
    /// <returns></returns>
    public static void WLogWarning(object warningMessage)
    {
        if (AllowLogWarning)
        {
            Debug.LogWarning(warningMessage);
        }
    }
}
