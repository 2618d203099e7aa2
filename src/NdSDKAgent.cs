using UnityEngine;

/// <summary>
/// The 91 (Nd) SDK of the Android build: calls go out as static Java methods on JavaClass and
/// results come back through OnJava2Unity (';'-separated, event name first). Where there is no
/// Android runtime nothing answers, so no one is signed in and nothing is paid.
/// </summary>
public class NdSDKAgent : MonoBehaviour
{
	public static readonly string JavaClass = "com.projectx.game.tank_91.U3dNdSDK";

	public static void InitSDK()
	{
		Debug.Log("NdSDKAgent : InitSDK");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "InitSDK");
	}

	public static void Login()
	{
		Debug.Log("NdSDKAgent : Login");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Login");
	}

	public static void Logout()
	{
		Debug.Log("NdSDKAgent : Logout");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Logout");
	}

	/// <summary>
	/// The price goes in fen; the payment's result is confirmed by the game server.
	/// </summary>
	public static void PayForCommodity(CommodityData data)
	{
		Debug.Log("NdSDKAgent : PayForCommodity " + data.orderId);
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Pay", data.orderId, data.currPrice, data.BasicData.Name);
	}

	public static void SendGamePlayerInfo(string mguid, string roleid, string lv, string roleName, string serverid)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "SendGamePlayerInfo", mguid, roleid, lv, roleName, serverid);
	}

	private void OnJava2Unity(string msg)
	{
		Debug.Log("NdSDKAgent OnJava2Unity :" + msg);
		ThirdPartyPlatform.OnAgentMessage(msg);
	}
}
