/*
 * Starts AldeniaSDK and LogSender, then passes each callback string unchanged to the matching
 * handler on one of those two. The static helper grants a JSON list of rewards: gift types go to
 * PaymentManager as their paired charge, and every other type is added as currency using the
 * amount field.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// SDK消息接收：启动SDK，把平台回调转给AldeniaSDK和LogSender
/// </summary>
public class SDKLinkUI : MonoBehaviour
{
    public static SDKLinkUI Instance;

    /// <summary>
    /// 非安卓时是否从网址拉取开关配置
    /// </summary>
    public bool IsGetPageList;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        AldeniaSDK.Instance.InitSDK();
        LogSender.Instance.InitSDK();
    }

    void onGotGameSwitches(string data)
    {
        AldeniaSDK.Instance.onGotGameSwitches(data);
    }

    void onGotCDKeyData(string data)
    {
        AldeniaSDK.Instance.onGotCDKeyData(data);
    }

    void onGotPuzzlePieceData(string data)
    {
        AldeniaSDK.Instance.onGotPuzzlePieceData(data);
    }

    void onGotInitLog(string data)
    {
        LogSender.Instance.onGotInitLog(data);
    }

    /// <summary>
    /// 发放物品，每项为 "1_物品类型_数量"
    /// </summary>
    public static void addUserItemByJsonData(JsonData items)
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Each item is turned into a string and split on '_'. For "1_5_100", s[1] = "5" is the
            // type and s[2] = "100" is the amount; s[0] is not read.
            string[] s = (items[i] + string.Empty).Split('_');
            // int.Parse throws on a non-numeric field, which ends the loop and leaves later items
            // ungiven.
            UICurrencyType type = (UICurrencyType)int.Parse(s[1]);
            switch (type)
            {
                case UICurrencyType.Gift_SX:
                    PaymentManager.Instance.Give(ChargeID.Gift_XD_SX);
                    break;
                case UICurrencyType.Gift_JJ:
                    PaymentManager.Instance.Give(ChargeID.Gift_XE_JJ);
                    break;
                case UICurrencyType.Gift_Pet:
                    PaymentManager.Instance.Give(ChargeID.Gift_Pet);
                    break;
                case UICurrencyType.Gift_AllRole:
                    PaymentManager.Instance.Give(ChargeID.AllRoleUnlock);
                    break;
                case UICurrencyType.Gift_First:
                    PaymentManager.Instance.Give(ChargeID.SuperGift);
                    break;
                default:
                    // Only this branch parses s[2]; gift items are granted without reading an
                    // amount.
                    GameRecordUtil.AddCurrency(type, int.Parse(s[2]));
                    break;
            }
        }
    }
}
