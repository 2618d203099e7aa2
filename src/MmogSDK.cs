/*
 * Bridges an Android channel SDK: static methods invoke named methods on a Java class, and
 * OnJava2Unity parses semicolon-separated replies by their first field. An init_ok reply
 * immediately triggers Login, and login_ok stores the id from the second field and reports login.
 * logout_ok disables auto-login, restarts the game and clears the cached and current ids, session
 * and nickname, while login_cancel only restarts.
 */
using System;
using UnityEngine;

public class MmogSDK : MonoBehaviour
{
    public static readonly string JavaClass = "com.projectx.game.tank.mmog.MainActivity";
    private void OnJava2Unity(string msg)
    {
        Debug.Log("TankSDK OnJava2Unity :" + msg);
        var args = msg.Split(';');
        if (args[0].Equals("init_ok"))
        {
            // Login is chained here, so it starts as soon as init succeeds, with no separate call.
            Login();
        }
        else if (args[0].Equals("login_ok"))
        {
            // A login_ok reply without a second field throws on args[1].
            ThirdPartyPlatform.UserUniqId = args[1];
            ThirdPartyPlatform.NickName = string.Empty;
            ThirdPartyPlatform.SessionId = string.Empty;
            
            ThirdPartyPlatform.OnLogin(true);
        }
        else if (args[0].Equals("logout_ok"))
        {
            GameDefines.Setting_IsAutoLogin = false;
            TalkingDataGA.Logout();
            Singleton<Globals>.Instance.Restart();

            ThirdPartyPlatform.CacheUserUniqId = String.Empty;
            ThirdPartyPlatform.UserUniqId = string.Empty;
            ThirdPartyPlatform.SessionId = string.Empty;
            ThirdPartyPlatform.NickName = string.Empty;
                    
        }
        else if (args[0].Equals("relogin_ok"))
        {

        }
        else if (args[0].Equals("login_cancel"))
        {
            Singleton<Globals>.Instance.Restart();
        }
    }


    public static void InitSDK()
    {
        Debug.Log("TankSDK : InitSDK");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "InitSDK");

    }
    public static void Login()
    {
        Debug.Log("TankSDK : Login");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "Login");
    }
    public static void Logout()
    {
        Debug.Log("TankSDK : Logout");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "Logout");
    }
    public static void SendGamePlayerInfo(string mguid, string roleid, string lv, string roleName, string serverid)
    {
        HelpUtil.AndroidNativeCallStatic(JavaClass, "SendGamePlayerInfo", mguid, roleid, lv, roleName, serverid);
    }
    public static void PayForCommodity(CommodityData data)
    {
        Debug.Log("TankSDK : PayForCommodity");
        // The Java side receives currPrice times 100, so 12 becomes 1200, along with the order id
        // and the item name.
        int payAmount = data.currPrice * 100;

        HelpUtil.AndroidNativeCallStatic(
            JavaClass,
            "Pay", data.orderId, payAmount, data.BasicData.Name);
    }
}
