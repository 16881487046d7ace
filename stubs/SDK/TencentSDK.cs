// Stand-in for the Tencent ads SDK (TencentSDK): no ads are shown, so there is no banner to close.
/// <summary>
/// 广告SDK
/// </summary>
public class TencentSDK
{
    public static readonly TencentSDK Instance = new TencentSDK();

    public void closeBannerAd()
    {
    }
}
