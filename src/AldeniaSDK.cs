/*
 * Connects the game to a native Android SDK class through Unity's Java wrappers, and to a separate
 * native log API. AldeniaSDK.InitSDK creates the SDK class and then asks for remote switch
 * settings. The JSON reply arrives in onGotGameSwitches, which writes static flags on UIManager,
 * GameDefine and GiftManager. Off Android the same JSON may come from an HTTP coroutine, and other
 * features use fixed replies. Native requests pass the name of the method meant to receive the
 * JSON reply. LogSender gates each log type by server flags and turns a JsonData into calls to
 * native setters named by its keys, ending with sendLogT.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using ZPStudio;

/// <summary>
/// Most Android branches call mJavaClass without a null check, so InitSDK must run before any of
/// them. Methods that check mJavaClass instead of the platform degrade quietly when it is missing.
/// </summary>
public class AldeniaSDK : TSingleton<AldeniaSDK>
{
    public delegate void OnGetServiceData(string data);
    /// <summary>
    /// Assigned only by initAPI on Android and kept for the singleton's life; it stays null on
    /// every other platform.
    /// </summary>
    private AndroidJavaClass mJavaClass;
    
    private static string TAG = "AldeniaSDK";

    [HideInInspector]
    public string Uid;

    public int appId = 230;
    /// <summary>
    /// The order matters: initAPI creates mJavaClass, and initGameSwitches and initAdT (through
    /// UpdatePlayer) both dereference it on Android.
    /// </summary>
    public void InitSDK()
    {
        initAPI();
        initGameSwitches();
        initAdT();
    }
    
    private void initAPI()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The static API class is kept in a field; the UnityPlayer and activity wrappers below
            // are only needed for this call, so the using blocks dispose them.
            mJavaClass = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.SdkAPI");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    // Hands the current Android activity and appId to the native init, with an
                    // empty string as the third argument.
                    mJavaClass.CallStatic("initAPIT", activity, appId, string.Empty);
                    Log.Info("{0}___InitSDK Successed, appId = {1}", TAG, appId);
                }
            }
        }
    }

    /// <summary>
    /// Off Android, or before initAPI, this returns the fixed string "123456" and leaves Uid
    /// untouched.
    /// </summary>
    public string GetUID()
    {
        if (mJavaClass != null)
        {
            Uid = mJavaClass.CallStatic<string>("getUid");
            return Uid;
        }
        return "123456";
    }

    /// <summary>
    /// The params array is forwarded as the Java call's variadic arguments. It relies on mJavaClass
    /// being set whenever the platform is Android.
    /// </summary>
    public void Android_CallStatic(string methodName, params object[] args)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic(methodName, args);
        }
    }

    void initGameSwitches()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Offline, only isSpecialUser is derived (NoInterInitSwitch); every other switch keeps
            // its existing value.
            if (PaymentSDK.getInstance().isHaveInternet)//如果获取不到联网权限，直接走不联网方案！
            {
                // Passes the receiving method's name so the native side can deliver the JSON reply
                // to onGotGameSwitches.
                mJavaClass.CallStatic("getPacksListT", "onGotGameSwitches");
            }
            else
            {
                NoInterInitSwitch();
            }
        }
        else if (SDKLinkUI.Instance.IsGetPageList)
        {
            // Off Android the switches are fetched over HTTP only when SDKLinkUI asks for it. The
            // coroutine is started on SDKLinkUI's StartCoroutine.
            SDKLinkUI.Instance.StartCoroutine(GetPackageListDataByUrl());
        }
    }

    System.Collections.IEnumerator GetPackageListDataByUrl()
    {
        WWW www = new WWW("http://switches.example:8100/bigbear/getPacksList?app_id=230&channel_id=9999999&versionCode=1&opName=CM");
        // Yields until the request finishes. The body goes to the same parser as the native
        // callback, and an empty body is dropped by its length check.
        yield return www;
        onGotGameSwitches(www.text);
    }

    /// <summary>
    /// Shared entry for the native callback and the HTTP fallback. A status of "0" returns before
    /// any flag is touched, so earlier values survive. Concatenating with string.Empty compares the
    /// string form, so both a JSON number 0 and the string "0" count as zero. Assignments happen in
    /// sequence, so a failure partway leaves the earlier ones applied.
    /// </summary>
    public void onGotGameSwitches(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        WDebug.WLog("onGotPackageListData", TAG, data);
        // Any parse, cast or index failure below is logged and ends processing there. For example,
        // an IsShowGift value with only three parts throws after isShowGift and showBtnCount were
        // already set, and the probability table is then not loaded.
        try
        {
            JsonData jdata = LitJson.JsonMapper.ToObject(data);
            if (jdata["status"] + string.Empty == "0")
            {
                return;
            }

            // Without an object-valued param, the only switch set is isSpecialUser, taken from the
            // payment SDK.
            if (jdata.Keys.Contains("param") && jdata["param"].IsObject)//特殊参数的走自己的逻辑,正常用户配置走SDK的逻辑
            {
                JsonData json = jdata["param"];

                // Only an explicit "0" takes this branch, and it sets nothing but isAllOpen. An
                // absent GeneralControl falls to the else branch, which reads all the detailed
                // keys.
                if (json.Keys.Contains("GeneralControl") && json["GeneralControl"].ToString() == "0")//对于外层总开关关闭的用户，需要做内外层条目控制
                {
                    WDebug.WLog("走总开关为开逻辑,严格");

                    UIManager.isAllOpen = false;
                }
                else//超级用户的走总开关为关的逻辑
                {
                    WDebug.WLog("走总开关为关逻辑,宽松");

                    // Any value other than "0" enables the popup, so "1" and "2" both give true. A
                    // missing key gives false.
                    if (json.Keys.Contains("isopenactivity") && json["isopenactivity"].ToString() != "0")
                    {
                        WDebug.WLog("可二次弹窗");

                        GameDefine.isShowGift = true;
                    }
                    else
                    {
                        WDebug.WLog("不可二次弹窗");

                        GameDefine.isShowGift = false;
                    }

                    if (json.Keys.Contains("ShowBtUI"))
                    {
                        WDebug.WLog("展示计费按钮");

                        // Must be an integer string; anything else throws FormatException, which
                        // the catch below logs.
                        GameDefine.showBtnCount = int.Parse(json["ShowBtUI"].ToString());
                    }

                    if (json.Keys.Contains("isShowPayHint"))
                    {
                        WDebug.WLog("拥有计费文字提示");

                        // Enum.Parse accepts either a ShowPayCountType member name or its numeric
                        // value as a string; an unknown name throws.
                        GameDefine.isShowPayCount = (ShowPayCountType)Enum.Parse(typeof(ShowPayCountType), json["isShowPayHint"].ToString());
                    }

                    if (json.Keys.Contains("IsShowGift"))
                    {
                        WDebug.WLog("包含展示界面弹窗");

                        string str = json["IsShowGift"].ToString();
                        // Expects at least six underscore-separated flags in this order: cover,
                        // role, pet, ride, checkpoint, die. Only exactly "1" turns a flag on. For
                        // example, "1_0_1_0_0_1" enables cover, pet and die. Parts after the sixth
                        // are ignored, and fewer than six throws at the first missing index.
                        string[] pageFlags = str.Split('_');
                        UIManager.isShowGiftInCover = pageFlags[0].Equals("1");
                        UIManager.isShowGiftInRole = pageFlags[1].Equals("1");
                        UIManager.isShowGiftInPet = pageFlags[2].Equals("1");
                        UIManager.isShowGiftInRide = pageFlags[3].Equals("1");
                        UIManager.isShowGiftInCheckpoint = pageFlags[4].Equals("1");
                        UIManager.isShowGiftInDie = pageFlags[5].Equals("1");
                    }

                    if (json.Keys.Contains("SpecialControl"))
                    {
                        WDebug.WLog("解析是否是特殊用户");

                        // The user counts as special only when the server sends "1" and the
                        // payment SDK also says so. Any other server value forces false.
                        UIManager.isSpecialUser = json["SpecialControl"].ToString() == "1" && PaymentSDK.getInstance().IsSpecialUser();
                        WDebug.WLog(UIManager.isSpecialUser);
                    }
                    else
                    {
                        WDebug.WLog("无参数控制只走SDK控制特殊用户");
                        UIManager.isSpecialUser = PaymentSDK.getInstance().IsSpecialUser();
                    }

                    // "0" means RMB. Any other value switches to Diamond and then requires
                    // deadChargeValue as an integer string for DeadCost.
                    if (json.Keys.Contains("deadCharge"))
                    {
                        if (json["deadCharge"].ToString() == "0")
                        {
                            GameDefine.DeadContinue = PayMethod.RMB;
                        }
                        else
                        {
                            GameDefine.DeadContinue = PayMethod.Diamond;
                            string valueBak = json["deadChargeValue"].ToString();
                            GameDefine.DeadCost = int.Parse(valueBak);
                        }
                    }

                    // Same rule as deadCharge: a non-"0" value requires levelChargeValue to be an
                    // integer string for LockCost.
                    if (json.Keys.Contains("levelCharge"))
                    {
                        if (json["levelCharge"].ToString() == "0")
                        {
                            GameDefine.lockPan = PayMethod.RMB;
                        }
                        else
                        {
                            GameDefine.lockPan = PayMethod.Diamond;
                            string valueBak = json["levelChargeValue"].ToString();
                            GameDefine.LockCost = int.Parse(valueBak);
                        }
                    }

                    if (json.Keys.Contains("ShowGiftsbox"))
                    {
                        // Parsed into GiftManager's per-panel popup lists; see SetGiftConfig for
                        // the format.
                        SetGiftConfig(json["ShowGiftsbox"].ToString());
                    }
                }

            }
            else//普通用户的走SDK逻辑
            {
                UIManager.isSpecialUser = PaymentSDK.getInstance().IsSpecialUser();
            }
            // Read whenever status is not "0", whether or not param was present.
            if (jdata.Keys.Contains("probability") && jdata["probability"].IsArray)
            {
                JsonData probability = jdata["probability"];

                ItemDropMgr.instance.InitLottryProbebility(probability);
            }
        }
        catch (System.Exception ex)
        {
            Log.Exception(ex);
        }
    }

    private void NoInterInitSwitch()
    {
        UIManager.isSpecialUser = PaymentSDK.getInstance().IsSpecialUser();
    }

    /// <summary>
    /// The input is comma-separated entries of the form giftId_panelId_probability_num, grouped
    /// into lists by panelId. For example, "3_2_50_1,4_2_30_1" leaves popGiftList[2] holding two
    /// entries. Entries without exactly four parts are skipped, and a non-numeric part throws
    /// FormatException. Nothing clears the lists first, so each call appends to what is already
    /// there.
    /// </summary>
    public void SetGiftConfig(string config)
    {
        if (config.Equals(null))
            return;
        string[] giftConfigs = config.Split(',');
        for (int i = 0; i < giftConfigs.Length; i++)
        {
            if (giftConfigs[i].Equals(null))
                continue;
            string[] param = giftConfigs[i].Split('_');
            if (param.Length != 4)//取客户端4个
                continue;
            PopGiftConfig popGift = new PopGiftConfig();
            popGift.giftId = int.Parse(param[0]);
            popGift.panelId = int.Parse(param[1]);
            popGift.probability = int.Parse(param[2]);
            popGift.num = int.Parse(param[3]);
            if (GiftManager.Instance.popGiftList.ContainsKey(popGift.panelId))
            {
                GiftManager.Instance.popGiftList[popGift.panelId].Add(popGift);
            }
            else
            {
                GiftManager.Instance.popGiftList.Add(popGift.panelId, new List<PopGiftConfig>() { popGift });
            }
        }
    }

    /// <summary>
    /// Without network the request is refused with a tip before any platform check.
    /// </summary>
    public void OpenCDKey()
    {
        if (!PaymentSDK.getInstance().isHaveInternet)
        {
            UITipsShow.self.showAlertTip("网络没连接！");
            return;
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("showCDKeyT", "onGotCDKeyData");
        }
        else
        {
            // Off Android, a fixed reply with two item strings is fed through the normal handler.
            onGotCDKeyData("{\"data\":[\"1_38_1\",\"1_39_1\"],\"status\":1}");
        }
    }

    /// <summary>
    /// 回调 兑换码数据
    /// </summary>
    /// <param name="data"></param>
    public void onGotCDKeyData(string data)
    {
        // Rejects an empty reply or a zero status. It also rejects a data field that is not an
        // array, so only array payloads reach addUserItemByJsonData.
        if (data.Length == 0)
        {
            UITipsShow.self.showAlertTip("无效的操作！");
            return;
        }
        WDebug.WLog("兑换码全部信息");
        string c = string.Format("{0}___onGotCDKeyData = {1}", TAG, data);
        WDebug.WLog(c);

    JsonData jdata = LitJson.JsonMapper.ToObject(data);
        if (jdata["status"] + string.Empty == "0" || !jdata["data"].IsArray)
        {
            UITipsShow.self.showAlertTip("请输入正确的兑换码！");
            return;
        }
        if (!jdata["data"].IsArray)//反射
        {
            SDKLinkUI.addUserItemByJsonData(jdata["data"].ToString());
        }
        else//反射
        {
            // The JsonData array itself is passed, not its text.
            SDKLinkUI.addUserItemByJsonData(jdata["data"]);
        }
    }

    public void OpenKefu()
    {
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showKefu");
        }
    }

    /// <summary>
    /// Returns an empty string when the native class is missing, so IsCP and IsLianTong are false
    /// off Android.
    /// </summary>
    public string getChannelID()
    {
        string channelID = string.Empty;
        if (mJavaClass != null)
        {
            channelID = mJavaClass.CallStatic<string>("getChannelId");
        }
        return channelID;
    }

    public bool IsCP()
    {
        string channelID = getChannelID();
        // The comparison is exact on strings, so leading zeros matter: "2160" would not match
        // "0002160".
        return channelID == "1000000" || channelID == "2000000" || channelID == "0002160" || channelID == "0001142"; //2000000为联通 "0002160"为MM计费 "0001142"为阅文计费
    }

    public bool IsLianTong()
    {
        string channelID = getChannelID();
        return channelID == "2000000"; //联通，2000000
    }

    /// <summary>
    /// This is only the negation of GameDefine.isShowGift, which onGotGameSwitches sets from
    /// isopenactivity. Until a reply arrives, it reflects that field's default.
    /// </summary>
    public bool IsDianXin()
    {
        return !IsCanShowGift();
    }

    //直接取配置的参数，该参数标识是小包电信还是移动联通；小包电信（ShowGift为off）不拉取广告，不展示弹窗；小包移动联通（ShowGift为on）拉取广告，且在操作行为时弹出相关广告展示UI
    public bool IsCanShowGift()
    {
        return GameDefine.isShowGift;
    }

    public AndroidJavaClass GetSDKJavaClass()
    {
        return this.mJavaClass;
    }

    public void getPuzzlePieceData()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("getPuzzlePiecesT", "onGotPuzzlePieceData");
        }
        else
        {
            // Off Android, success is reported at once without asking any server.
            ItemDropMgr.instance.ServerCallback(true);
        }
    }

    /// <summary>
    /// 拼图碎片数据
    /// </summary>
    /// <param name="data"></param>
    /// data = {"state":"1","data":"1"}
    public void onGotPuzzlePieceData(string data)
    {
        if (data.Length == 0)
        {
            return;
        }
        Log.Info("{0}___onGotPuzzlePieceData = {1}", TAG, data);
        JsonData jdata = LitJson.JsonMapper.ToObject(data);
        // Both fields must have the string form "1". For example, {"state":"1","data":"0"} reports
        // false.
        ItemDropMgr.instance.ServerCallback(jdata["state"] + string.Empty == "1" && jdata["data"] + string.Empty == "1");
    }

    void initAdT()
    {
        // Player stats are pushed first so the native SDK has current values before the ad page
        // request.
        UpdatePlayer();
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("getAdPage");//获取广告
            Log.Info("{0}___getAdPage", TAG);
        }
    }

    public void openRank()
    {
        if (!PaymentSDK.getInstance().isHaveInternet)
        {
            UITipsShow.self.showAlertTip("网络错误，请打开网络后再尝试!");
            return;
        }
        // Player stats are refreshed before the native activity list opens.
        UpdatePlayer();
        bool result = false;
        if (mJavaClass != null)
        {
            // Off Android mJavaClass is null, result stays false, and the "coming soon" tip is
            // shown.
            result = mJavaClass.CallStatic<bool>("getActivityPage");//获取活动列表
        }
        if (!result)
        {
            UITipsShow.self.showAlertTip("即将上线，敬请期待！");
        }
        Log.Info("{0}___getActivityPage, result = {1}", TAG, result);
    }

    /// <summary>
    /// Returns 0 off Android; on Android it returns the native count as is.
    /// </summary>
    public int GetUnReadMailCount()
    {
        int count = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            count = mJavaClass.CallStatic<int>("getNeverReadMailNum");
        }
        Log.Info("{0}___getNeverReadMailNum, count = {1}", TAG, count);
        return count;
    }

    public void OpenMailPage()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            UpdatePlayer();
            mJavaClass.CallStatic("getMailPage");//打开邮件
            Log.Info("{0}___getMailPage", TAG);
        }
    }

    void UpdatePlayer()
    {
        // The role ID is read on every platform, but it is only used on Android. Score is always
        // pushed as 0.
        int id = GameRecordUtil.GetInt(RecordID.RoleID);
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass.CallStatic("setPlayerScore", 0);
            mJavaClass.CallStatic("setPlayerLevel", GameRecordUtil.GetRoleLevel(id));
            mJavaClass.CallStatic("setPlayerDayCharge", PayStatistics.Instance.DailyPay);
            mJavaClass.CallStatic("setPlayerTotalPrice", PayStatistics.Instance.TotalPrice);
            // Sends the return value of GameTools.getItemList as the drop count.
            mJavaClass.CallStatic("setPlayerDropCount", GameTools.getItemList());
        }
    }
}

public class LogSender : TSingleton<LogSender>
{

#region 日志类型
    /// <summary>
    /// The values are 1-based positions in the server flag array: checkConditions reads
    /// logsFlag[logid - 1]. Value 4 is not defined here, so logsFlag[3] is never consulted.
    /// </summary>
    enum LogType
    {
        DEATH_TYPE = 1,       // 游戏结束界面
        CONSUME_TYPE = 2,     // 游戏中消耗
        CHARGE_TYPE = 3,      // 计费请求
        OUTPUT_TYPE = 5,      // 道具产出
        SNAP_TYPE = 6,        // 截图行为
        CLICK_TYPE = 7,       // 停留点统计
        PAGE_TYPE = 8,        // 界面跳转时日志
    }

    enum UIPath
    {
        MainMenu = 1,   //主菜单
        DieOver = 2,    //结算UI
        Lottery = 3,    //抽奖
        ItemShop = 4,   //道具商店
        CoinShop = 5,   //金币商店
        PetShow = 6,    //宠物展示
        Chapter = 7,    //章节界面
        GameComplete = 8,   //通关界面
        RoleUp = 9, //角色升级
        /// <summary>
        /// Has no explicit value, so it follows RoleUp and becomes 10.
        /// </summary>
        Other, //其他
    }
#endregion

    AndroidJavaClass mJavaClass;
    /// <summary>
    /// Stays null until onGotInitLog gets status "1" with an array. While it is null, every log
    /// that goes through checkConditions is dropped.
    /// </summary>
    int[] logsFlag;

    /// <summary>
    /// The checks run in order and the first active panel wins. A RoleupPanel shown over Role_Panel
    /// reports RoleUp, not MainMenu. Only when none of the listed panels is active does it return
    /// Other.
    /// </summary>
    UIPath GetUIPath()
    {
        if (UIManager.instance.IsPanelActive("RoleupPanel"))
        {
            return UIPath.RoleUp;
        }
        else if (UIManager.instance.IsPanelActive("DieOverPanel") || UIManager.instance.IsPanelActive("DieOver3Panel"))
        {
            return UIPath.DieOver;
        }
        else if (UIManager.instance.IsPanelActive("CurrencyBuyPanel_2"))
        {
            return UIPath.CoinShop;
        }
        else if (UIManager.instance.IsPanelActive("Panel_Lottery"))
        {
            return UIPath.Lottery;
        }
        else if (UIManager.instance.IsPanelActive("Tools_Panel"))
        {
            return UIPath.ItemShop;
        }
        else if (UIManager.instance.IsPanelActive(UIID.PetPanel_W))
        {
            return UIPath.PetShow;
        }
        else if (UIManager.instance.IsPanelActive("Panel_MISSION_New"))
        {
            return UIPath.Chapter;
        }
        else if (UIManager.instance.IsPanelActive("game_COMPLETE"))
        {
            return UIPath.GameComplete;
        }
        else if (UIManager.instance.IsPanelActive(UIID.Role_Panel))
        {
            return UIPath.MainMenu;
        }
        else
        {
            return UIPath.Other;
        }
    }

    /// <summary>
    /// Only binds the native log class. The flags come separately through onGotInitLog, and without
    /// the class sendLog returns early.
    /// </summary>
    public void InitSDK()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.dorteza.gamecenter.sdk.offline.api.LogAPI");
        }
    }

    /// <summary>
    /// 服务器数据返回表
    /// </summary>
    /// <param name="data"></param>
    /*
    data==
    {"data":["2","7","8","7","3","6","7"],"status":"1","msg":""}
    */
    public void onGotInitLog(string data)
    {
        // Each element is parsed through its string form, so numbers and numeric strings both
        // work; a non-numeric element throws, since there is no try block here. With the sample
        // reply above, DEATH_TYPE reads logsFlag[0] = 2 and stays off. Only an element equal to
        // exactly 1 turns its type on. A status other than "1" keeps the previous flags.
        Log.Info("LogSender___onGotInitLog = {0}", data);
        if (data.Length == 0)
        {
            return;
        }

        JsonData jdata = LitJson.JsonMapper.ToObject(data);
        if (jdata["status"] + string.Empty == "1")
        {
            if (jdata["data"].IsArray)
            {
                JsonData flags = jdata["data"];
                logsFlag = new int[flags.Count];
                for (int i = 0; i < flags.Count; i++)
                {
                    logsFlag[i] = int.Parse(flags[i] + string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Both conditions are required. With flags [1,0,1] and network on, type 1 is sent and type 2
    /// is dropped.
    /// </summary>
    bool checkConditions(int logid)
    {
        bool hasInternet = PaymentSDK.getInstance().isHaveInternet;
        bool isLogOn = logsFlag != null && logsFlag[logid - 1] == 1;

        return hasInternet && isLogOn;
    }

    /// <summary>
    /// Each JSON key is treated as the name of a static setter on the log class and called with one
    /// argument. Integers and longs go as int, doubles as float, and everything else as its string
    /// form. The sendLogT call afterwards passes the type to the native side once all setters have
    /// run.
    /// </summary>
    void sendLog(int type, JsonData json)
    {
        WDebug.WLog("LogSender___sendLog = " + json.ToJson());
        if (mJavaClass == null)
        {
            return;
        }

        foreach (string key in json.Keys)
        {
            JsonData tmpJson = json[key];
            string value = tmpJson.ToString();
            if (tmpJson.IsInt || tmpJson.IsLong)
            {
                mJavaClass.CallStatic(key, int.Parse(value));
            }
            else if (tmpJson.IsDouble)
            {
                mJavaClass.CallStatic(key, float.Parse(value));
            }
            else
            {
                mJavaClass.CallStatic(key, value);
            }
        }
        mJavaClass.CallStatic("sendLogT", type, string.Empty);
    }

    void success(string data)
    {
        WDebug.WLog("iOS发送日志成功" + data);
    }
    /// <summary>
    /// 结算数据上传，死亡日志（状态1）
    /// </summary>
    /// <param name="result"></param>
    public void sendDieLog(int result)//死亡发
    {
        WDebug.WLog("发送结算日志");

        int initType = (int)LogType.DEATH_TYPE;
        if (!checkConditions(initType))
        {
            return;
        }
        // base data
        int roleId = GameRecordUtil.GetInt(RecordID.RoleID);
        int roleLevel = GameRecordUtil.GetRoleLevel(roleId);
        int curPet = Pet_Manager.GetCurPet();
        int petLevel = Pet_Manager.GetPetLevel(curPet);

        JsonData data = new JsonData();
        data["initLogT"] = initType;
        // The score is multiplied by its bonus multiplier and then truncated: 333 × 1.5 = 499.5 is
        // sent as 499.
        data["setDeathScore"] = (int)(TmpRecordMgr.Instance.playerStat.Score * TmpRecordMgr.Instance.playerStat.pointIncrease);
        // Sends -1 when no resurrect point is current, so a real checkpoint ID and "none" can be
        // told apart.
        data["setDeathDistance"] = ResurrectPoint.current != null ? ResurrectPoint.current.resurrectId : -1;//点位 就是检查点ID
        data["setDeathRoadName"] = TmpRecordMgr.Instance.CurrentMission;
        data["setDeathRevieveCount"] = TmpRecordMgr.Instance.ReliveCount;
        data["setDeathCoinCollection"] = (int)(TmpRecordMgr.Instance.playerStat.Coin * TmpRecordMgr.Instance.playerStat.coinIncrease);
        // Seconds elapsed since the recorded GameTime, truncated to a whole number.
        data["setDeathGameTime"] = (int)(Time.time - TmpRecordMgr.Instance.playerStat.GameTime);
        data["setDeathResult"] = result;
        sendLog(initType, data);
    }

    /// <summary>
    /// 获得消耗点击数据上传,消耗日志（状态2）
    /// </summary>
    /// <param name="id"></param>
    public void sendCurrencyCostLog(UICurrencyType type, int count, UICurrencyType relatedType)
    {
        WDebug.WLog("发送货币消耗日志");
        

        int initType = (int)LogType.CONSUME_TYPE;
        if (!checkConditions(initType))
        {
            return;
        }
        // base data
        int roleId = GameRecordUtil.GetInt(RecordID.RoleID);
        int roleLevel = GameRecordUtil.GetRoleLevel(roleId);
        int curPet = Pet_Manager.GetCurPet();
        int petLevel = Pet_Manager.GetPetLevel(curPet);

        // Outside a level there is no PlayerControl, so -9999 marks that no mission is being
        // played.
        int missionId = PlayerControl.self == null ? -9999 : TmpRecordMgr.Instance.CurrentMission;
        int maxLevelUnlock = ItemManager.GetMaxUnLockLevel();   // 主菜单显示已解锁的最大关卡
        int relatedItemLevel = ItemManager.Instance.GetItemLevel((int)relatedType);

        JsonData data = new JsonData();
        data["initLogT"] = initType;
        data["setConsumeItemId"] = (int)relatedType;
        data["setConsumeDistance"] = missionId;//玩家关卡
        // Sends 0 only when outside a level with just the first level unlocked. For example, -9999
        // with maxLevelUnlock 1 gives 0, while -9999 with maxLevelUnlock 3 gives 3.
        data["setConsumeMaxLevel"] = missionId == -9999 && maxLevelUnlock == 1 ? 0 : maxLevelUnlock;//未解锁关卡
        // 1 for diamonds and 2 for every other currency type.
        data["setConsumeCardNum"] = type == UICurrencyType.Diamond ? 1 : 2;
        data["setConsumeDiamondNum"] = count;
        // Records which screen was open at the time of spending, using the GetUIPath priority
        // order.
        data["setConsumePath"] = (int)GetUIPath();
        sendLog(initType, data);
    }


    /// <summary>
    /// 添加导航跳转的方法
    /// </summary>
    public void sendPageLog(int pageType, string pageFrom, string pageTo, string pageRemark)
    {
        WDebug.WLog("界面跳转日志从" + pageFrom + "到" + pageTo);

        int logType = (int)LogType.PAGE_TYPE;
        JsonData data = new JsonData();
        data["initLogT"] = logType;
        data["setPageType"] = pageType;
        data["setPageFrom"] = pageFrom;
        data["setPageTo"] = pageTo;
        data["setPageRemark"] = pageRemark;
        sendLog(logType, data);
    }

    /// <summary>
    /// 充值点击,日志类型3
    /// </summary>
    /// <param name="id">充值点传ID</param>
    public void sendPaymentLog(ChargeID chargeId)
    {
        WDebug.WLog("计费日志");

        int initType = (int)LogType.CHARGE_TYPE;
        if (!checkConditions(initType))
        {
            return;
        }

        // Looked up by charge ID; a null result is handled where the price is written below.
        PayCost paycost = ConfigManager.Instance.GetPayConfig(chargeId);

        // player data
        int roleId = GameRecordUtil.GetInt(RecordID.RoleID);
        int roleLevel = GameRecordUtil.GetRoleLevel(roleId);
        int curPet = Pet_Manager.GetCurPet();
        int petLevel = Pet_Manager.GetPetLevel(curPet);
        UICurrencyType type = UICurrencyType.None;
        int count = 0;
        switch(chargeId)
        {
            case ChargeID.Coins_10000:  //金币、金币*2万
                {
                    type = UICurrencyType.Coin;
                    count =  10000;
                    break;
                }
            case ChargeID.Coins_20000:
                {
                    type = UICurrencyType.Coin;
                    count = 20000;
                    break;
                }
            case ChargeID.LevelUnLock:  //章节解锁
                {
                    type = UICurrencyType.ChapterUnlock;
                    break;
                }
            case ChargeID.Diamond_50:  //钻石ID、数量
                {
                    type = UICurrencyType.Diamond;
                    count = 50;
                    break;
                }
            case ChargeID.Diamond_120:
                {
                    type = UICurrencyType.Diamond;
                    count = 120;
                    break;
                }
            case ChargeID.Diamond_200:
                {
                    type = UICurrencyType.Diamond;
                    count = 200;
                    break;
                }
            case ChargeID.Diamond_300:
                {
                    type = UICurrencyType.Diamond;
                    count = 300;
                    break;
                }
            // 礼包表
            case ChargeID.Gift_XD_SX:   //礼包（角色、道具、货币信息）
                {
                    type = UICurrencyType.Gift_SX;
                    count = 0;
                    break;
                }
            case ChargeID.Gift_XE_JJ:
                {
                    type = UICurrencyType.Gift_JJ;
                    count = 0;
                    break;
                }
            case ChargeID.Gift_Pet:
                {
                    type = UICurrencyType.Gift_Pet;
                    count = 0;
                    break;
                }
            case ChargeID.AllRoleUnlock:  //玩家状态
                {
                    type = UICurrencyType.Gift_AllRole;
                    count = 0;
                    break;
                }
            case ChargeID.SuperGift:       //超值礼包、首充等
                {
                    type = UICurrencyType.Gift_First;
                    count = 0;
                    break;
                }
            case ChargeID.RoleAdd2_3:       //角色
            case ChargeID.RoleAdd3_4:
            case ChargeID.RoleAdd4_5:
            case ChargeID.RoleAdd_Max:
            case ChargeID.RoleRevive:
            case ChargeID.Role_XD_SX:
            case ChargeID.Role_XE_JJ:
            case ChargeID.Role_XD_FBI:
            case ChargeID.Role_GTQ_TZB:
            case ChargeID.Role_GTQ:
                {
                    type = ItemManager.Instance.RoleId2ItemId(roleId);
                    count = roleLevel;
                    break;
                }
            case ChargeID.Pet_EMO:      //宠物
                {
                    type = UICurrencyType.Pet_EMo;
                    count = 1;
                    break;
                }
            case ChargeID.Pet_Mao:      //宠物
                {
                    type = UICurrencyType.Pet_Mao;
                    count = 1;
                    break;
                }
            case ChargeID.Pet_Zhu:      //宠物
                {
                    type = UICurrencyType.Pet_Zhu;
                    count = 1;
                    break;
                }
            case ChargeID.Pet_ShiZi:      //宠物
                {
                    type = UICurrencyType.Pet_ShiZi;
                    count = 1;
                    break;
                }
            case ChargeID.Pet_XiongMao:      //宠物
                {
                    type = UICurrencyType.Pet_XiongMao;
                    count = 1;
                    break;
                }
            case ChargeID.Pet_TuZi:      //宠物
                {
                    type = UICurrencyType.Pet_TuZi;
                    count = 1;
                    break;
                }
            // 子弹弹窗
            case ChargeID.FirstBulletGift:  //子弹礼包
                {
                    type = UICurrencyType.FirstBulletGift;
                    count = 1;
                    break;
                }
            case ChargeID.BulletGift:  //子弹充值
                {
                    type = UICurrencyType.BulletGift;
                    count = 1;
                    break;
                }
        }

        string commodityDetail = string.Empty;
        if (paycost == null)    // 点击宠物开孵按钮触发计费的是没有ConfigID信息的...
        {
            commodityDetail = "0_0_0_0_0_0";
        }
        else
        {
            commodityDetail = paycost.payType + "_" + (int)type + "_" + count + "_" + petLevel + "_" + roleLevel + "_0";  //类型、ID、数量、宠物、角色、价格
        }

        int missionId = PlayerControl.self == null ? -9999 : TmpRecordMgr.Instance.CurrentMission;
        int maxLevelUnlock = ItemManager.GetMaxUnLockLevel();   // 主菜单显示已解锁的最大关卡

        JsonData data = new JsonData();
        data["initLogT"] = initType;
        data["setChargeId"] = (int)chargeId;
        // 0.0 when the charge has no pay config. A double value reaches the native setter as a
        // float through sendLog.
        data["setChargeMoney"] = paycost == null ? 0.0 : paycost.GetYuanFloat();   //真实价格
        data["setChargeLevel"] = missionId; //关卡
        // Uses the same -9999 and first-level rule as the consume log.
        data["setChargeMaxLevel"] = missionId == -9999 && maxLevelUnlock == 1 ? 0 : maxLevelUnlock; //未解锁关卡

        sendLog(initType, data);
    }

    #region ios SDK

    void SendDieLog_IOS(int result)
    {
        WDebug.WLog("发送IOS结算日志");

        IOSLogSDKManager.Instance.InitLog((int)LogType.DEATH_TYPE);

        IOSLogSDKManager.Instance.SetDeathScore((int)(TmpRecordMgr.Instance.playerStat.Score * TmpRecordMgr.Instance.playerStat.pointIncrease));
        IOSLogSDKManager.Instance.SetDeathDistance((ResurrectPoint.current != null) ? ResurrectPoint.current.resurrectId : -1);
        IOSLogSDKManager.Instance.SetDeathRoadName(TmpRecordMgr.Instance.CurrentMission);
        IOSLogSDKManager.Instance.SetDeathRevieveCount(TmpRecordMgr.Instance.ReliveCount);
        IOSLogSDKManager.Instance.SetDeathCoinCollection((int)(TmpRecordMgr.Instance.playerStat.Coin * TmpRecordMgr.Instance.playerStat.coinIncrease));
        
        IOSLogSDKManager.Instance.SetDeathGameTime((int)(Time.time - TmpRecordMgr.Instance.playerStat.GameTime));
        IOSLogSDKManager.Instance.SetDeathResult(result);
    }

    void SendCurrencyCostLog_IOS(UICurrencyType type, int count, UICurrencyType relatedType)
    {
        WDebug.WLog("发送IOS消耗日志");

        IOSLogSDKManager.Instance.InitLog((int)LogType.CONSUME_TYPE);

        int missionId = PlayerControl.self == null ? -9999 : TmpRecordMgr.Instance.CurrentMission;
        int maxLevelUnlock = ItemManager.GetMaxUnLockLevel();   // 主菜单显示已解锁的最大关卡

        IOSLogSDKManager.Instance.SetConsumeItemId((int)relatedType);
        IOSLogSDKManager.Instance.SetConsumeDistance(missionId);
        IOSLogSDKManager.Instance.SetConsumeMaxLevel(missionId == -9999 && maxLevelUnlock == 1 ? 0 : maxLevelUnlock);
        IOSLogSDKManager.Instance.SetConsumeCardNum(type == UICurrencyType.Diamond ? 1 : 2);
        IOSLogSDKManager.Instance.SetConsumeDiamondNum(count);
        IOSLogSDKManager.Instance.SetConsumePath((int)GetUIPath());        
    }

    void SendPageLog_IOS(int pageType, string pageFrom, string pageTo, string pageRemark)
    {
        WDebug.WLog("发送IOS界面跳转日志");

        IOSLogSDKManager.Instance.InitLog((int)LogType.PAGE_TYPE);

        IOSLogSDKManager.Instance.SetPageType(pageType);
        IOSLogSDKManager.Instance.SetPageFrom(pageFrom);
        IOSLogSDKManager.Instance.SetPageTo(pageTo);
        IOSLogSDKManager.Instance.SetPageRemark(pageRemark);
    }

    void SendPaymentLog_IOS(ChargeID chargeId)
    {
        WDebug.WLog("发送IOS计费日志");

        PayCost paycost = ConfigManager.Instance.GetPayConfig(chargeId);

        int missionId = PlayerControl.self == null ? -9999 : TmpRecordMgr.Instance.CurrentMission;
        int maxLevelUnlock = ItemManager.GetMaxUnLockLevel();   // 主菜单显示已解锁的最大关卡

        IOSLogSDKManager.Instance.InitLog((int)LogType.CHARGE_TYPE);

        IOSLogSDKManager.Instance.SetChargeId((int)chargeId);
        IOSLogSDKManager.Instance.SetChargeMoney(paycost.GetYuanFloat());
        IOSLogSDKManager.Instance.SetChargeLevel(missionId);
        IOSLogSDKManager.Instance.SetChargeMaxLevel(missionId == -9999 && maxLevelUnlock == 1 ? 0 : maxLevelUnlock);
    }
    #endregion

}
