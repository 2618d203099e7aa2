/*
 * Receives JSON callbacks by method name for login, guest login, guest binding, phone binding,
 * logout and payment. OnPay passes its text to NGSteamSDKAgent.OnPayForCommodity, and the others
 * log the text and parse it into a dictionary. The method names match the receiverMethod values
 * that U3DNGSteamSender puts in each request, so renaming one side requires renaming the other.
 */
using System.Collections.Generic;
using LSJ;
using UnityEngine;

// 该类用来接受Java 回调

public class U3DNGSteamReceiver : MonoBehaviour
{

    public void OnLogin(string data)
    {
        Debug.Log(data);
        var dict = LSJ.MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
    }
    /// <summary>
    /// 执行游客登录回调
    /// </summary>
    /// <param name="data"></param>
    public void OnGuestLogin(string data)
    {
        Debug.Log(data);
        var dict = LSJ.MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
    }
    /// <summary>
    /// 绑定游客到账号
    /// </summary>
    /// <param name="data"></param>
    public void OnBindGuest(string data)
    {
        Debug.Log(data);
        var dict = LSJ.MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
    }

    public void OnBindPhone(string data)
    {
        Debug.Log(data);
        var dict = LSJ.MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
    }

    public void OnLogout(string data)
    {
        Debug.Log(data);
        var dict = LSJ.MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
    }

    public void OnPay(string data)
    {
        // The payment JSON is passed on unparsed; NGSteamSDKAgent.OnPayForCommodity does the
        // parsing.
        NGSteamSDKAgent.OnPayForCommodity(data);
    
    }
}
