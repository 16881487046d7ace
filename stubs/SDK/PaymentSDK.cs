// Stand-in for the carrier billing SDK (PaymentSDK): online, normal user, every payment answered unpaid.
/// <summary>
/// 计费SDK
/// </summary>
public class PaymentSDK
{
    /// <summary>
    /// Set to true by test code only: payments then answer paid.
    /// </summary>
    public static bool TestPaid = false;

    static PaymentSDK instance;

    public bool isHaveInternet = true;

    public static PaymentSDK getInstance()
    {
        if (instance == null)
        {
            instance = new PaymentSDK();
        }
        return instance;
    }

    public bool IsSpecialUser()
    {
        return false;
    }

    public int getVersionCode()
    {
        return 1;
    }

    /// <summary>
    /// 支付计费点，返回是否支付成功
    /// </summary>
    public bool Pay(int chargeId)
    {
        return TestPaid;
    }
}
