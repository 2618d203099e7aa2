using UnityEngine;

/// <summary>
/// The China Mobile billing kit of the Android build, reached through the Unity activity. Its
/// results come back by UnitySendMessage to the object and method DoBilling names. Where there
/// is no Android runtime nothing is billed and music reads as not enabled.
/// </summary>
public class CmBillingAndroid
{
	private static readonly string UnityPlayerClass = "com.unity3d.player.UnityPlayer";

	private static CmBillingAndroid _instance;
	public static CmBillingAndroid Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CmBillingAndroid();
			}
			return _instance;
		}
	}

	private CmBillingAndroid()
	{
	}

	public void InitializeApp()
	{
		CallActivity("initializeApp");
	}

	public bool IsMusicEnabled()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerClass))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				return jo.Call<bool>("isMusicEnabled");
			}
		}
	}

	public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string callbackObject, string callbackMethod)
	{
		CallActivity("doBilling", useSms, isRepeated, billingIndex, cpParam, callbackObject, callbackMethod);
	}

	public void ExitWithUI()
	{
		CallActivity("exitGame");
	}

	private static void CallActivity(string method, params object[] args)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerClass))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call(method, args);
			}
		}
	}
}
