/*
 * Starts SDK actions on Android by calling a method of the same name on the current Unity activity
 * with a single JSON string argument. Every request carries receiverObj and receiverMethod, whose
 * method values match the method names in U3DNGSteamReceiver. DoPay adds name, orderNo, price and
 * extraInfo to these routing keys. NGSteamSDKAgent.PayForCommodity fills price with the integer
 * currPrice and extraInfo with recvIgnotCnt.
 */
using System.Collections.Generic;
using UnityEngine;

public class U3DNGSteamSender
{
    public static readonly string receiverObj = "U3dNGSteamCallbackObj";

    /// <summary>
    /// 调起登录功能
    /// </summary>
    public static void Login()
    {

        Dictionary<string, object> data = new Dictionary<string, object>();
        data["receiverObj"] = receiverObj;
        data["receiverMethod"] = "OnLogin";
        string param = LSJ.MiniJSON.Json.Serialize(data).ToString();
        // The first argument doubles as the Java method name, so this calls the activity's Login.
        U3DCallAndroid("Login", param);
    }

    /// <summary>
    /// 调起游客登录功能
    /// </summary>
    public static void GuestLogin()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["receiverObj"] = receiverObj;
        data["receiverMethod"] = "OnGuestLogin";
        string param = LSJ.MiniJSON.Json.Serialize(data).ToString();
        U3DCallAndroid("GuestLogin", param);
    }

    /// <summary>
    /// 调起绑定游客功能
    /// </summary>
    public static void BindGuest()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["receiverObj"] = receiverObj;
        data["receiverMethod"] = "OnBindGuest";
        string param = LSJ.MiniJSON.Json.Serialize(data).ToString();
        U3DCallAndroid("BindGuest", param);
    }

    public static void BindPhone()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["receiverObj"] = receiverObj;
        data["receiverMethod"] = "OnBindPhone";
        string param = LSJ.MiniJSON.Json.Serialize(data).ToString();
        U3DCallAndroid("BindPhone", param);
    }
    /// <summary>
    /// 调起注销功能
    /// </summary>
    public static void Logout()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["receiverObj"] = receiverObj;
        data["receiverMethod"] = "OnLogout";
        string param = LSJ.MiniJSON.Json.Serialize(data).ToString();
        U3DCallAndroid("Logout", param);
    }

    public static void DoPay(string itemName, string orderNO, string price, string extraInfo)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["name"] = itemName;
        data["orderNo"] = orderNO;
        // Price and extraInfo travel as strings, since the caller converts its numbers to text
        // before calling DoPay.
        data["price"] = price;
        data["extraInfo"] = extraInfo;
        data["receiverObj"] = receiverObj;
        data["receiverMethod"] = "OnPay";
        string param = LSJ.MiniJSON.Json.Serialize(data).ToString();
        U3DCallAndroid("DoPay", param);
    }

    /// <summary>
    /// 调用java处理程序
    /// </summary>
    /// <param name="method"></param>
    /// <param name="param"></param>
    public static void U3DCallAndroid(string method, string param)
    {
        // Each call looks up UnityPlayer.currentActivity afresh, and the using blocks dispose both
        // Java references once the call returns.
        using (AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joCurrentActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // The activity must expose a public method with exactly this name that takes one
                // String, such as DoPay, or the JNI call fails.
                joCurrentActivity.Call(method, param);
            }
        }
       
    }
}
