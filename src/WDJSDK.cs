/*
 * Bridges the game to an Android platform SDK: static methods call static methods of JavaClass
 * through HelpUtil.AndroidNativeCallStatic, and OnJava2Unity receives semicolon-separated replies
 * from the Java side. Login, Logout, ReLogin and PayForCommodity all go through the one
 * doSomeThing entry, told apart by a WDJMethod code followed by a price, an order id and a name.
 * Replies drive the flow: init_ok triggers Login, login_ok fills ThirdPartyPlatform and reports
 * success, and logout_ok restarts the game and clears the stored identity. isGuest is static state
 * set by guest_ok and cleared by logout_ok.
 */
using UnityEngine;
using System;

public class WDJSDK : MonoBehaviour
{
    public static readonly string JavaClass = "com.projectx.game.tank.wdj.UnityActivity";
    private static bool isGuest = false;

    // Call From Unity
    public static void InitSDK()
    {
        Debug.Log("TankSDK : InitSDK");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "init"
            , "YOUR_APP_ID", "YOUR_APP_KEY");
    }

    public static void Login()
    {
        Debug.Log("TankSDK : Login");
        // Calls without a purchase still pass a 0.01 price and an empty order id and name, so
        // every doSomeThing call has the same argument shape.
        HelpUtil.AndroidNativeCallStatic(JavaClass, "doSomeThing"
            , (int)WDJMethod.login, 0.01f, string.Empty, string.Empty);
    }

    public static void Logout()
    {
        Debug.Log("TankSDK : Logout");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "doSomeThing"
            , (int)WDJMethod.logout, 0.01f, string.Empty, string.Empty);
    }

    public static void ReLogin()
    {
        Debug.Log("TankSDK : ReLogin");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "doSomeThing"
            , (int)WDJMethod.relogin, 0.01f, string.Empty, string.Empty);
    }

    public static void PayForCommodity(CommodityData data)
    {
        Debug.Log("TankSDK : Logout");
        
        // Converts currPrice to yuan: a price of 250 in RmbFen becomes 250 * 0.01 = 2.5, while an
        // unlisted currency keeps factor 1.
        float ex =   1;
        if (data.currency == CurrencyType.RmbYuan)
            ex= 1;
        else if (data.currency == CurrencyType.RmbJiao)
            ex = 0.1f;
        else if (data.currency == CurrencyType.RmbFen)
            ex = 0.01f;

        float price =  data.currPrice * ex;
        string orderId = data.orderId;

        HelpUtil.AndroidNativeCallStatic(JavaClass, "doSomeThing"
            , (int)WDJMethod.pay, price, orderId, data.BasicData.Name);
    }

    public static bool IsGuestLogined()
    {
        Debug.Log("TankSDK : IsGuestLogined" + isGuest);
        return isGuest;
    }

    public static string GetUserUniqId()
    {
        Debug.Log("TankSDK : GetUserUniqId");
        // Returns empty here; the user id received on login_ok is stored in
        // ThirdPartyPlatform.UserUniqId instead.
        return string.Empty;
    }
    public static void SendGamePlayerInfo(string mguid,string roleid,string lv,string roleName,string serverid){
        
        HelpUtil.AndroidNativeCallStatic(JavaClass, "SendGamePlayerInfo",mguid,roleid,lv,roleName,serverid);
        
    }
    public static String GetUserNickName()
    {
        Debug.Log("TankSDK : GetUserNickName");
        return string.Empty;
    }

    public static void CloseSDK()
    {
        Debug.Log("TankSDK : CloseSDK");
        
    }

    // Call From Java
    void OnJava2Unity(string msg)
    {
        Debug.Log("TankSDK OnJava2Unity :" + msg);
        // The first field names the event; only login_ok reads further fields, at indexes 1 and 2,
        // as user id and nickname.
        string[] sections = msg.Split(';');

        if (sections[0].Equals("init_ok"))
        {
            WDJSDK.Login();
        }
        else if (sections[0].Equals("guest_ok"))
        {
            // Only this branch sets isGuest, and logout_ok resets it.
            isGuest = true;
        }
        else if (sections[0].Equals("upload_ok"))
        {
            Debug.LogError("----------upload_ok------------");
        }
        else if (sections[0].Equals("login_ok"))
        {
            ThirdPartyPlatform.UserUniqId = sections[1];
            ThirdPartyPlatform.NickName = sections[2];
            ThirdPartyPlatform.SessionId = string.Empty;

            ThirdPartyPlatform.OnLogin(true, null);
        }
        else if (sections[0].Equals("logout_ok"))
        {
            // Auto-login is switched off before the restart and before the identity fields below
            // are cleared.
            GameDefines.Setting_IsAutoLogin = false;
			
			TalkingDataGA.Logout();
			
			Globals.Instance.Restart();

			ThirdPartyPlatform.CacheUserUniqId = string.Empty;
            ThirdPartyPlatform.UserUniqId = string.Empty;
            ThirdPartyPlatform.SessionId = string.Empty;
            ThirdPartyPlatform.NickName = string.Empty;
            isGuest = false;
        }
        else if (sections[0].Equals("relogin_ok"))
        {
        }
        else if (sections[0].Equals("login_cancel"))
        {
            Globals.Instance.Restart();
        }
    }
}
