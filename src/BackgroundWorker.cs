/*
 * Gives static code a way to run a callback after a delay. Instance creates a host GameObject with
 * this component on first use, and Play starts a coroutine that waits the given seconds and then
 * calls the delegate.
 */
using UnityEngine;

using System.Collections;


class BackgroundWorker : MonoBehaviour {

    private static BackgroundWorker instance = null;
    public static BackgroundWorker Instance {
        get {
            if(instance == null) {
                instance = new GameObject() { name = "BackgroundWorker" }.AddComponent<BackgroundWorker>();
            }
            return instance;
        }
    }

    void Awake() {
        if (instance != null)
            instance = null;
        instance = this;
    }

    /// <summary>
    /// 延时方法(注意，不会自动释放)
    /// </summary>
    /// <param name="delay">延时时间.</param>
    /// <param name="method">延时方法.</param>
    public void Play(float delay, DelayRunMethod method)
    {
        StartCoroutine(IEPlay(delay, method));
    }

    public IEnumerator IEPlay(float delay, DelayRunMethod method)
    {
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the callback does not
        // run.
        yield return new WaitForSeconds(delay);
        if(method != null)
            method();
        yield return null;
    }

    public delegate void DelayRunMethod();
}
