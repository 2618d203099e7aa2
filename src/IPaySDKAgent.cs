/*
 * Reacts to SDK callbacks by updating ThirdPartyPlatform: init reports success, login derives a
 * numeric user id from the callback text, and logout is forwarded.
 */
using UnityEngine;

/// <summary>
/// 与sdk交互的代理类。主要调用sdk方法和接受sdk回调
/// </summary>
public class IPaySDKAgent : MonoBehaviour
{
	private static readonly string AppId = "YOUR_APP_ID";//开发者平台创建应用后获取，请填写真实值
	private static readonly string AppKey = "YOUR_APP_KEY";//开发者平台创建应用后获取，请填写真实值
    public static readonly float RmbYuan2NdBeanExchangeRatio =1;//人民币与平台代币的兑换比例，比如：10:1就填写每元人民币兑换0.1个平台代币，就是1/10=0.1
	///初始化SDK
	public static void InitSDK()
	{

    }
    /// <summary>
    /// 登陆
    /// </summary>
    public static void Login()
    {
      
    }
    public static void Logout()
    {

    }
    ///支付
    public static void PayForCommodity(CommodityData data)
    {
    }



    #region SDK回调
    /// <summary>
    /// 初始化回调
    /// </summary>
    public void OnInitSDK(string args)
    {
        ThirdPartyPlatform.OnInitSDK(true);

    }
    /// <summary>
    /// 登陆回调
    /// </summary>
    public void OnLogin(string args)
    {
        // GetHashCode gives an int, and adding 2147483647L + 1 (2^31) in long arithmetic shifts it
        // into 0 to 4294967295, so a hash of -5 becomes 2147483643 without overflow.
        long akeyhash = args.GetHashCode() + 2147483647L + 1;

        // The raw callback text also serves as the nickname.
        ThirdPartyPlatform.NickName = args;
        ThirdPartyPlatform.UserUniqId = akeyhash.ToString();
        ThirdPartyPlatform.OnLogin(true);

    }

    public void OnLogout(string args)
    {
        ThirdPartyPlatform.Logout_impl(true);
    }

   
    #endregion
}
