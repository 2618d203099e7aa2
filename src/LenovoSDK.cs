/*
 * Drives an Android channel SDK through static calls to a Java class and reacts to its replies in
 * OnJava2Unity. Replies are semicolon-separated, and the first field names the event. init_ok
 * chains straight into Login, and login_ok stores the id and reports login. logout_ok disables
 * auto-login, restarts the game and clears the cached and current ids, session and nickname;
 * login_cancel only restarts, and quit_game opens a quit dialog. Payment sends the item id, a
 * price scaled by 100, the order id and a notify address to the Java side.
 */
using System;
using UnityEngine;

public class LenovoSDK : MonoBehaviour
{
    public static readonly string JavaClass = "com.projectx.game.tank.lenovo.UnityActivity";
    /// <summary>
    /// A reply needs at least the tag field, and login_ok also needs a second field, otherwise
    /// args[1] throws IndexOutOfRangeException.
    /// </summary>
    private void OnJava2Unity(string msg)
    {
        Debug.Log("TankSDK OnJava2Unity :" + msg);
        var args = msg.Split(';');
        if (args[0].Equals("init_ok"))
        {
            Login();
        }
        else if (args[0].Equals("login_ok"))
        {
            ThirdPartyPlatform.UserUniqId = args[1];
            // Only the id comes from the reply; the nickname and session are reset to empty.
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
        else if (args[0].Equals("quit_game"))
        {
            // The dialog is built only when the GUI manager exists; the log line below runs either
            // way.
            if (Singleton<Globals>.Instance.MGUIManager)
            {
                var quitDialogMessage = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23200001);
                Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(
                     (GUIDialog gui) =>
                     {
                         gui.SetTextAnchor(ETextAnchor.MiddleCenter);
                         gui.SetDialogType(EDialogType.QUIT_GAME, quitDialogMessage);
                     }, EDialogStyle.DialogOkCancel);
            }
            Debug.Log("Lenovo --------------> guit game--->called");
        }
    }

    public static void InitSDK()
    {
        Debug.Log("TankSDK : lenovo in unity  InitSDK");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "InitSDK");

    }
    public static void Login()
    {
        Debug.Log("TankSDK : lenovo in unity Login");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "Login");
    }
    public static void Logout()
    {
        Debug.Log("TankSDK : lenovo in unity Logout");
        HelpUtil.AndroidNativeCallStatic(JavaClass, "Logout");
    }
    public static void SendGamePlayerInfo(string mguid, string roleid, string lv, string roleName, string serverid)
    {
        HelpUtil.AndroidNativeCallStatic(JavaClass, "SendGamePlayerInfo", mguid, roleid, lv, roleName, serverid);
    }
    public static void PayForCommodity(CommodityData data)
    {
        Debug.Log("TankSDK :lenovo in unity  PayForCommodity");
        int isDzVip = 0;
        // The price is scaled by 100 for the Java side, so currPrice 6 is sent as 600.
        int payAmount = data.currPrice * 100;
        string itemName =data.BasicData.Name;
        string orderId = data.orderId;//参考OrderManager中的命名，用于保证订阅的唯一性
        string noticeURL = "http://203.0.113.10/gamepay/notifylenovo" ;//用于发通知的URL
        int itemId = (int)data.ItemID;
        HelpUtil.AndroidNativeCallStatic(
            JavaClass,
            "Pay",itemId,payAmount, data.orderId,noticeURL);
    }
}
