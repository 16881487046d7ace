/*
 * Lazily created singleton that, only on Android, loads the Java SDK class and passes it the
 * current Unity activity through a static init call. Login calls the static login method and does
 * nothing when Init has not set the class.
 */
using UnityEngine;

public class AnZhiSDK {
	private static AnZhiSDK _instance;

	private AndroidJavaClass _sdkClass;

	public static AnZhiSDK Instance {
		get {
			if (_instance == null) {
				_instance = new AnZhiSDK();
			}
			return _instance;
		}
	}

	public void Init () {
		if (Application.platform == RuntimePlatform.Android) {
			_sdkClass = new AndroidJavaClass("com.dorteza.anzhisdk.AnZhiSDK");
			if (_sdkClass == null) {
				Debug.LogError("AnZhi SDK class cannot be created");
				return;
			}
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					_sdkClass.CallStatic("init", jo);
				}
			}
		}
	}

	public void Login () {
		if (_sdkClass != null) {
			_sdkClass.CallStatic("login");
		}
	}
}
