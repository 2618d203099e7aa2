using UnityEngine;

/// <summary>
/// The UC SDK of the Android build: calls go out as static Java methods on JavaClass and
/// results come back through OnJava2Unity (';'-separated, event name first). Where there is no
/// Android runtime nothing answers, so no one is signed in and nothing is paid.
/// </summary>
public class UCSDKAgent : MonoBehaviour
{
	private const string BAR_STATE_KEY = "UCFloatBarState";

	public static readonly string JavaClass = "com.projectx.game.tank.uc.UnityActivity";

	public static void InitSDK()
	{
		Debug.Log("UCSDKAgent : InitSDK");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "InitSDK");
	}

	public static void Login()
	{
		Debug.Log("UCSDKAgent : Login");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Login");
	}

	public static void Logout()
	{
		Debug.Log("UCSDKAgent : Logout");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Logout");
	}

	/// <summary>
	/// The price goes in fen; the payment's result is confirmed by the game server.
	/// </summary>
	public static void PayForCommodity(CommodityData data)
	{
		Debug.Log("UCSDKAgent : PayForCommodity " + data.orderId);
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Pay", data.orderId, data.currPrice, data.BasicData.Name);
	}

	public static void SendGamePlayerInfo(string mguid, string roleid, string lv, string roleName, string serverid)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "SendGamePlayerInfo", mguid, roleid, lv, roleName, serverid);
	}

	/// <summary>
	/// The UC build also reports the role with the server's display name.
	/// </summary>
	public static void SendUCData(string roleid, string lv, string roleName, string serverid, string serverName)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "SendUCData", roleid, lv, roleName, serverid, serverName);
	}

	public static void ShowFloatButton(bool show)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "ShowFloatButton", show);
	}

	/// <summary>
	/// The player's float bar choice ("true"/"false"), empty when never chosen.
	/// </summary>
	public static string ReadBarState()
	{
		return PlayerPrefs.GetString(BAR_STATE_KEY, string.Empty);
	}

	public static void SaveBarState(string state)
	{
		PlayerPrefs.SetString(BAR_STATE_KEY, state);
		PlayerPrefs.Save();
	}

	private void OnJava2Unity(string msg)
	{
		Debug.Log("UCSDKAgent OnJava2Unity :" + msg);
		ThirdPartyPlatform.OnAgentMessage(msg);
	}
}
