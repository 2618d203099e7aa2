/*
 * Drives the DownJoy Android plugin through DlBillingAndroid; InitSDK registers the app,
 * configures the floating icon and then logs in straight away. Each login, logout or payment
 * request passes the names of three methods on this component (success, fail, system fail), which
 * receive the plugin's string reply. The callbacks record outcome and message in public static
 * fields. Only a well-formed login success hands the member id and nickname to ThirdPartyPlatform,
 * while a login failure with code 100 restarts the game and clears the stored identity.
 */
using System.CodeDom;
using System;
using System.Security.Cryptography;
using UnityEngine;

public class DownJoyPlugin : MonoBehaviour
{
    private static bool m_IsReady = true;
    private static float m_Timer = 0f;

    //------------------------------------------------------------------
    // 部分这里提供一些测试UI相关变量，不影响SDK调用
    //------------------------------------------------------------------
    public static bool LoginSuccess = false;
    public static bool LogoutSuccess = false;
    public static bool PaySuccess = false;
    public static bool EnableDebugInfo = true;
    public static bool EnableTestUI = true;

    //------------------------------------------------------------------
    // 功能相关变量
    //------------------------------------------------------------------
    public static string LoginMessage = string.Empty;
    /// <summary>
    /// Filled from the four '|'-separated parts of a login success message and cleared by
    /// ResetLogin.
    /// </summary>
    public static string MemberID = string.Empty;
    public static string UserName = string.Empty;
    public static string Nickname = string.Empty;
    public static string Token = string.Empty;
    public static string LogoutMessage = string.Empty;
    public static string PayMessage = string.Empty;

    //------------------------------------------------------------------
    // 内部实现SDK调用相关
    //------------------------------------------------------------------
    public static readonly string JavaClass = "com.projectx.game.tank.dl.UnityActivity";
    /// <summary>
    /// Login runs at the end of init, so calling InitSDK alone already opens the login flow.
    /// </summary>
    public static void InitSDK()
    {
        DlBillingAndroid.Instance.InitDownjoy("DownJoy", "YOUR_DOWNJOY_MERCHANT_ID", "YOUR_DOWNJOY_APP_ID", "1", "YOUR_DOWNJOY_APP_KEY");
        // 这个函数必须在initDownjoy之后，doLogin之前使用
        DlBillingAndroid.Instance.showDownjoyIconAfterLoginedForU3d(true);
        DlBillingAndroid.Instance.setInitLocationForU3d(DlBillingAndroid.LOCATION_LEFT_CENTER_VERTICAL);

        Login();
    }

    public static void Login()
    {
        Debug.Log("TankSDK : Login");
        DoLogin();
    }

    public static void Logout()
    {
        Debug.Log("TankSDK : Logout");
        DoLogout();
    }

    public static void Pay(CommodityData data)
    {
        // cpInfo joins the app id and the order id with a comma, e.g. '<app id>,A1'.
        string cpInfo = "YOUR_DOWNJOY_APP_ID" + "," + data.orderId;

        // currPrice is multiplied by 0.01 to give yuan, e.g. 600 becomes 6, and OpenDownJoyPay
        // passes it on as text via Money.ToString().
        Debug.LogError("currPrice : " + data.currPrice);
        Debug.LogError("BasicData.Name : " + data.BasicData.Name);
        Debug.LogError("cpid : " + cpInfo);
        // 注意 输入单位是人民币"元"
        OpenDownJoyPay(data.currPrice*0.01f, data.BasicData.Name, cpInfo);
    }

    /// <summary>
    /// 传递数据
    /// mguid :这个字段是只渠道商ID
    /// mRoleid：这个字段是角色ID
    /// mLV：这个字段是等级
    /// mRoleName：这个字段是游戏角色名称
    /// mServerName :这个字段是游戏服务器名称
    /// </summary>
    /// <param name="mguid"></param>
    /// <param name="roleid"></param>
    /// <param name="lv"></param>
    /// <param name="roleName"></param>
    /// <param name="serverid"></param>
    public static void SendGamePlayerInfo(string mguid, string roleid, string lv, string roleName, string serverid)
    {
        // Goes to the static SendGamePlayerInfo method of the UnityActivity class named by
        // JavaClass, unlike the other requests here, which use DlBillingAndroid.
        HelpUtil.AndroidNativeCallStatic(JavaClass, "SendGamePlayerInfo", mguid, roleid, lv, roleName, serverid);
    }

    //------------------------------------------------------------------
    // 以下接口为SDK转换以后的API
    //------------------------------------------------------------------
    public static void DoLogin()
    {
        // Clears the previous identity first, so a stale member id or token does not survive a
        // failed login.
        ResetLogin();

        DlBillingAndroid.Instance.Log("DlBillingAndroid.Instance.doLogin");
        // The three strings are the names of the callback methods below on this component.
        DlBillingAndroid.Instance.doLogin("OnLoginSuccess", "OnLoginFail", "OnLoginSystemFail");
    }

    public static void DoLogout()
    {
        ResetLogin();

        DlBillingAndroid.Instance.doLogout("OnLogoutSuccess", "OnLogoutFail", "OnLogoutSystemFail");
    }
 
    public static void OpenDownJoyPay(float Money, string ProductInfo, string CPInfo)
    {
        // Cleared before the dialog opens so the result of an earlier payment does not linger.
        PaySuccess = false;
        DlBillingAndroid.Instance.doPaymentDialogMin("OnPaySuccess", "OnPayFail", "OnPaySystemFail", Money.ToString(), ProductInfo, CPInfo);
    }

    private static void ResetLogin()
    {
        LoginSuccess = false;
        LoginMessage = string.Empty;
        MemberID = string.Empty;
        UserName = string.Empty;
        Nickname = string.Empty;
        Token = string.Empty;
    }

    //----------------------------------------------------------------------
    // 接收java端回调，必须是protected或者是public方法
    //----------------------------------------------------------------------
    void OnLoginSuccess(string arg)
    {
        LoginSuccess = true;
        LoginMessage = arg;
        Debug.Log("LoginSuccess");

        // msg将是"memberid|username|nickname|token"格式，需要解析并保存
        string[] tokens = arg.Split('|');
        // A message that does not split into exactly four parts counts as a failure, and
        // ThirdPartyPlatform is not told of the login.
        if (tokens.Length == 4)
        {
            MemberID = tokens[0];
            UserName = tokens[1];
            Nickname = tokens[2];
            Token = tokens[3];

            ThirdPartyPlatform.UserUniqId = MemberID;
            ThirdPartyPlatform.NickName = Nickname;
            ThirdPartyPlatform.SessionId = string.Empty;

            Debug.Log("MemberID : " + MemberID);
            Debug.Log("UserName : " + UserName);
            Debug.Log("Nickname : " + Nickname);

            ThirdPartyPlatform.OnLogin(true);
        }
        else
        {
            LoginSuccess = false;
            Debug.LogError("OnLoginSuccess parse login message error, msg = " + LoginMessage);
        }
    }

    void OnLoginFail(string arg)
    {
        LoginSuccess = false;
        LoginMessage = arg;
        Debug.Log("LoginFail, msg = " + arg);

		string[] tokens = arg.Split('|');
        // Code 100 in the first field turns off auto login, restarts Globals and clears the cached
        // and current identity; other codes only record the message.
        if (tokens.Length > 0 && tokens[0].Equals("100"))
        {
            GameDefines.Setting_IsAutoLogin = false;
            Singleton<Globals>.Instance.Restart();
            ThirdPartyPlatform.CacheUserUniqId = string.Empty;
            ThirdPartyPlatform.UserUniqId = string.Empty;
            ThirdPartyPlatform.SessionId = string.Empty;
            ThirdPartyPlatform.NickName = string.Empty;
        }
    }

    void OnLoginSystemFail(string arg)
    {
        LoginSuccess = false;
        LoginMessage = arg;
        Debug.Log("OnLoginSystemFail, msg = " + arg);
    }


    /// <summary>
    /// Logout callbacks only record status and message and leave ThirdPartyPlatform untouched.
    /// </summary>
    void OnLogoutSuccess(string arg)
    {
        Debug.Log("OnLogoutSuccess, msg = " + arg);
        LogoutSuccess = true;
        LogoutMessage = arg;
    }

    void OnLogoutFail(string arg)
    {
        Debug.Log("OnLogoutFail, msg = " + arg);
        LogoutSuccess = false;
        LogoutMessage = arg;
    }

    void OnLogoutSystemFail(string arg)
    {
        Debug.Log("OnLogoutSystemFail, msg = " + arg);
        LogoutSuccess = false;
        LogoutMessage = arg;
    }


    /// <summary>
    /// Payment callbacks likewise only set PaySuccess and PayMessage.
    /// </summary>
    void OnPaySuccess(string arg)
    {
        Debug.Log("OnPaySuccess, msg = " + arg);
        PaySuccess = true;
        PayMessage = arg;
    }

    void OnPayFail(string arg)
    {
        Debug.Log("OnPayFail, msg = " + arg);
        PaySuccess = false;
        PayMessage = arg;
    }

    void OnPaySystemFail(string arg)
    {
        Debug.Log("OnPaySystemFail, msg = " + arg);
        PaySuccess = false;
        PayMessage = arg;
    }
}
