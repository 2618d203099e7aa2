using UnityEngine;

/// <summary>
/// The Downjoy (Dangle) SDK of the Android build, reached through its Unity activity. Results
/// come back by UnitySendMessage to the object given to InitDownjoy and the method names passed
/// in each call. Where there is no Android runtime no one is signed in and nothing is paid.
/// </summary>
public class DlBillingAndroid
{
	public static readonly string JavaClass = "com.projectx.game.tank.dl.UnityActivity";

	/// <summary>
	/// Where the Downjoy icon starts: the middle of the left edge.
	/// </summary>
	public const int LOCATION_LEFT_CENTER_VERTICAL = 4;

	private static DlBillingAndroid _instance;
	public static DlBillingAndroid Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DlBillingAndroid();
			}
			return _instance;
		}
	}

	private DlBillingAndroid()
	{
	}

	public void InitDownjoy(string callbackObject, string merchantId, string appId, string serverSeqNum, string appKey)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "initDownjoy", callbackObject, merchantId, appId, serverSeqNum, appKey);
	}

	public void showDownjoyIconAfterLoginedForU3d(bool show)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "showDownjoyIconAfterLoginedForU3d", show);
	}

	public void setInitLocationForU3d(int location)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "setInitLocationForU3d", location);
	}

	public void doLogin(string successMethod, string failMethod, string systemFailMethod)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "doLogin", successMethod, failMethod, systemFailMethod);
	}

	public void doLogout(string successMethod, string failMethod, string systemFailMethod)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "doLogout", successMethod, failMethod, systemFailMethod);
	}

	public void doPaymentDialogMin(string successMethod, string failMethod, string systemFailMethod, string money, string productName, string cpInfo)
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "doPaymentDialogMin", successMethod, failMethod, systemFailMethod, money, productName, cpInfo);
	}

	public void Log(string message)
	{
		Debug.Log("DlBillingAndroid : " + message);
	}
}
