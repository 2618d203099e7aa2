/*
 * Bridges the game to an Android Java activity: static methods forward init, login, payment and
 * player-info calls through HelpUtil.AndroidNativeCallStatic, and OnJava2Unity takes
 * semicolon-separated replies. A static flag set by Logout changes what the next Login sends. An
 * "init_ok" reply calls Login, so initialisation leads straight into login.
 */
using UnityEngine;

public class SDK360 : MonoBehaviour
{
	public static readonly string JavaClass = "com.ixtaro.game.tank360.UnityActivity";
	private static bool isLogout = false;

	public static void InitSDK()
	{
		Debug.Log("TankSDK : InitSDK");
		HelpUtil.AndroidNativeCallStatic(SDK360.JavaClass, "InitSDK");
	}

	public static void Login()
	{
		Debug.Log("TankSDK : Login");

		// After Logout, the next Login sends the LOGOUT action once. The reset below makes later
		// calls send INIT again.
		if (isLogout)
		{
			HelpUtil.AndroidNativeCallStatic(SDK360.JavaClass, "DoOnClick", new object[]{(int)DoActionID.LOGOUT});
		}
		else
		{
			HelpUtil.AndroidNativeCallStatic(SDK360.JavaClass, "DoOnClick", new object[]{(int)DoActionID.INIT});
		}

		isLogout = false;
	}

	public static void Logout()
	{
		isLogout = true;
		Debug.Log("TankSDK : Logout");
	}

	public static void PayForCommodity(CommodityData data)
	{
		Debug.Log("-----Call Java Code pay-------");
		// Arguments are passed by position, all as strings, so their order must match the Java Pay
		// method's parameters.
		HelpUtil.AndroidNativeCallStatic(
			SDK360.JavaClass,
			"Pay",
			data.orderId,
			data.ItemID.ToString(),
			data.currPrice.ToString(),
			data.BasicData.Name,
			Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name,
			Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID.ToString(),
			"http://203.0.113.10/gamepay/notify360"
			);
	}

	public static void SendGamePlayerInfo(string mguid, string roleid, string lv, string roleName, string serverid)
	{
		HelpUtil.AndroidNativeCallStatic(
			SDK360.JavaClass,
			"SendGamePlayerInfo",
			mguid,
			roleid,
			lv,
			roleName,
			serverid
			);
	}

	private void OnJava2Unity(string msg)
	{
		Debug.Log("TankSDK OnJava2Unity :" + msg);

		// Only the first field picks the branch; for "login_ok", fields 1 and 2 carry the user id
		// and nickname.
		string[] vals = msg.Split(';');
		if (vals[0].Equals("init_ok"))
		{
			Login();
			return;
		}
		else if (vals[0].Equals("guest_ok"))
		{
		}
		else if (vals[0].Equals("upload_ok"))
		{
			Debug.LogError("----------upload_ok------------");
		}
		else if (vals[0].Equals("login_ok"))
		{
			ThirdPartyPlatform.UserUniqId = vals[1];
			ThirdPartyPlatform.NickName = vals[2];
			ThirdPartyPlatform.SessionId = string.Empty;
			ThirdPartyPlatform.OnLogin(true, null);
			// The menu is requested only after OnLogin has been told of the success.
			HelpUtil.AndroidNativeCallStatic(SDK360.JavaClass, "DoOnClick", new object[]{(int)DoActionID.SHOWMENU});
			return;
		}
		else if (vals[0].Equals("logout_ok"))
		{
			// Auto-login is turned off and every stored identity field is emptied.
			GameDefines.Setting_IsAutoLogin = false;
			TalkingDataGA.Logout();
			Singleton<Globals>.Instance.Restart();
			ThirdPartyPlatform.CacheUserUniqId = string.Empty;
			ThirdPartyPlatform.UserUniqId = string.Empty;
			ThirdPartyPlatform.SessionId = string.Empty;
			ThirdPartyPlatform.NickName = string.Empty;
		}
		else if (vals[0].Equals("quit_ok"))
		{
			Singleton<Globals>.Instance.QuitGame();
		}
		else if (vals[0].Equals("login_cancel"))
		{
			Singleton<Globals>.Instance.Restart();
		}
	}
}
