using UnityEngine;

/// <summary>
/// The facade over the channel's platform SDK, chosen by GameDefines.OutputVerDefs: it starts the
/// SDK, signs in, signs out and pays through the channel's agent, and keeps the identity the
/// agent reports. A build without a platform SDK (WIFIOnly and the other channels without an
/// agent) signs in with the game's own device account at the login server, has no platform
/// identity and cannot pay through a platform.
/// </summary>
public static class ThirdPartyPlatform
{
	/// <summary>
	/// The platform user id the SDK reported at sign-in (empty when no one is signed in).
	/// </summary>
	public static string UserUniqId = string.Empty;
	public static string SessionId = string.Empty;
	public static string NickName = string.Empty;

	/// <summary>
	/// The user id of the last successful sign-in, kept until a logout clears it.
	/// </summary>
	public static string CacheUserUniqId = string.Empty;

	private static bool _mIsInitialized = false;

	/// <summary>
	/// True when this build signs in and pays through a platform SDK.
	/// </summary>
	public static bool HasPlatformSDK()
	{
		switch (GameDefines.OutputVerDefs)
		{
			case OutputVersionDefs.FLAndroid:
			case OutputVersionDefs.Nd91Android:
			case OutputVersionDefs.UCAndroid:
			case OutputVersionDefs.UCiPhone:
			case OutputVersionDefs.MiAndroid:
			case OutputVersionDefs.WDJAndroid:
			case OutputVersionDefs.AZAndroid:
			case OutputVersionDefs.DLAndroid:
			case OutputVersionDefs.Android360:
			case OutputVersionDefs.AndroidLenovo:
			case OutputVersionDefs.AndroidMmog:
			case OutputVersionDefs.Duoku:
			case OutputVersionDefs.NGSteam:
			case OutputVersionDefs.IPAYiPhone:
			case OutputVersionDefs.Nd91iPhone:
			case OutputVersionDefs.PPiPhone:
			case OutputVersionDefs.KYIOS:
			case OutputVersionDefs.TBTIOS:
			case OutputVersionDefs.HaimaIOS:
			case OutputVersionDefs.AisiIOS:
			case OutputVersionDefs.ItoolsIOS:
			case OutputVersionDefs.FLIOS:
				return true;
			case OutputVersionDefs.ChinaMobile:
				return GameDefines.Setting_IsUseSDK;
			default:
				return false;
		}
	}

	/// <summary>
	/// Starts the channel's SDK; its agent reports back through OnInitSDK (or signs in at once).
	/// Without a platform SDK there is nothing to start and sign-in follows straight away.
	/// </summary>
	public static void InitSDK()
	{
		Debug.Log("ThirdPartyPlatform : InitSDK " + GameDefines.OutputVerDefs);
		if (!HasPlatformSDK())
		{
			OnInitSDK(true);
			return;
		}

		switch (GameDefines.OutputVerDefs)
		{
			case OutputVersionDefs.FLAndroid: TankSDK.InitSDK(); break;
			case OutputVersionDefs.Nd91Android: NdSDKAgent.InitSDK(); break;
			case OutputVersionDefs.UCAndroid:
			case OutputVersionDefs.UCiPhone: UCSDKAgent.InitSDK(); break;
			case OutputVersionDefs.MiAndroid: XiaomiSDKAgent.InitSDK(); break;
			case OutputVersionDefs.WDJAndroid: WDJSDK.InitSDK(); break;
			case OutputVersionDefs.AZAndroid: AZSDK.InitSDK(); break;
			case OutputVersionDefs.DLAndroid: DownJoyPlugin.InitSDK(); break;
			case OutputVersionDefs.Android360: SDK360.InitSDK(); break;
			case OutputVersionDefs.AndroidLenovo: LenovoSDK.InitSDK(); break;
			case OutputVersionDefs.AndroidMmog: MmogSDK.InitSDK(); break;
			case OutputVersionDefs.ChinaMobile: ChinaMobileSDKAgent.InitSDK(); break;
			case OutputVersionDefs.NGSteam: NGSteamSDKAgent.InitSDK(); break;
			case OutputVersionDefs.IPAYiPhone: IPaySDKAgent.InitSDK(); break;
			case OutputVersionDefs.Duoku: if (DuokuAgent.Instance != null) DuokuAgent.Instance.InitSDK(); break;
			case OutputVersionDefs.Nd91iPhone: if (IOS91Agent.Instance != null) IOS91Agent.Instance.InitSDK(); break;
			case OutputVersionDefs.PPiPhone: if (IOSPPAgent.Instance != null) IOSPPAgent.Instance.InitSDK(); break;
			case OutputVersionDefs.KYIOS: if (IOSKYAgent.Instance != null) IOSKYAgent.Instance.InitSDK(); break;
			case OutputVersionDefs.TBTIOS: if (IOSTBTAgent.Instance != null) IOSTBTAgent.Instance.InitSDK(); break;
			case OutputVersionDefs.HaimaIOS: if (IOSHaimaAgent.Instance != null) IOSHaimaAgent.Instance.InitSDK(); break;
			case OutputVersionDefs.AisiIOS: if (IOSAisiAgent.Instance != null) IOSAisiAgent.Instance.InitSDK(); break;
			case OutputVersionDefs.ItoolsIOS: if (IOSItoolsAgent.Instance != null) IOSItoolsAgent.Instance.InitSDK(); break;
			case OutputVersionDefs.FLIOS: if (IOSFLAgent.Instance != null) IOSFLAgent.Instance.InitSDK(); break;
		}
	}

	/// <summary>
	/// The SDK has started (or failed to); once it has, sign-in begins.
	/// </summary>
	public static void OnInitSDK(bool success)
	{
		Debug.Log("ThirdPartyPlatform : OnInitSDK " + success);
		_mIsInitialized = success;
		if (success)
		{
			Login(false);
		}
		else
		{
			Debug.LogError("ThirdPartyPlatform : the platform SDK did not start");
		}
	}

	/// <summary>
	/// Signs in through the channel's SDK, whose agent reports the user through OnLogin. Without a
	/// platform SDK the game's own account signs in at the login server. relogin asks the SDK for
	/// its sign-in again after the game came back to it.
	/// </summary>
	public static void Login(bool relogin)
	{
		Debug.Log("ThirdPartyPlatform : Login " + relogin);
		if (!HasPlatformSDK())
		{
			ConnectLoginServer();
			return;
		}
		if (!_mIsInitialized)
		{
			Debug.LogWarning("ThirdPartyPlatform : Login before the SDK has started");
			return;
		}

		switch (GameDefines.OutputVerDefs)
		{
			case OutputVersionDefs.FLAndroid: TankSDK.Login(); break;
			case OutputVersionDefs.Nd91Android: NdSDKAgent.Login(); break;
			case OutputVersionDefs.UCAndroid:
			case OutputVersionDefs.UCiPhone: UCSDKAgent.Login(); break;
			case OutputVersionDefs.MiAndroid: XiaomiSDKAgent.Login(); break;
			case OutputVersionDefs.WDJAndroid: if (relogin) WDJSDK.ReLogin(); else WDJSDK.Login(); break;
			case OutputVersionDefs.AZAndroid: AZSDK.Login(); break;
			case OutputVersionDefs.DLAndroid: DownJoyPlugin.Login(); break;
			case OutputVersionDefs.Android360: SDK360.Login(); break;
			case OutputVersionDefs.AndroidLenovo: LenovoSDK.Login(); break;
			case OutputVersionDefs.AndroidMmog: MmogSDK.Login(); break;
			case OutputVersionDefs.ChinaMobile: ChinaMobileSDKAgent.Login(); break;
			case OutputVersionDefs.NGSteam: NGSteamSDKAgent.Login(); break;
			case OutputVersionDefs.IPAYiPhone: IPaySDKAgent.Login(); break;
			case OutputVersionDefs.Duoku: if (DuokuAgent.Instance != null) DuokuAgent.Instance.Login(); break;
			case OutputVersionDefs.Nd91iPhone: if (IOS91Agent.Instance != null) IOS91Agent.Instance.Login(); break;
			case OutputVersionDefs.PPiPhone: if (IOSPPAgent.Instance != null) IOSPPAgent.Instance.Login(); break;
			case OutputVersionDefs.KYIOS: if (IOSKYAgent.Instance != null) IOSKYAgent.Instance.Login(); break;
			case OutputVersionDefs.TBTIOS: if (IOSTBTAgent.Instance != null) IOSTBTAgent.Instance.Login(); break;
			case OutputVersionDefs.HaimaIOS: if (IOSHaimaAgent.Instance != null) IOSHaimaAgent.Instance.Login(); break;
			case OutputVersionDefs.AisiIOS: if (IOSAisiAgent.Instance != null) IOSAisiAgent.Instance.Login(); break;
			case OutputVersionDefs.ItoolsIOS: if (IOSItoolsAgent.Instance != null) IOSItoolsAgent.Instance.Login(); break;
			case OutputVersionDefs.FLIOS: if (IOSFLAgent.Instance != null) IOSFLAgent.Instance.Login(); break;
		}
	}

	/// <summary>
	/// An answer of the Nd, UC and Xiaomi agents' Java side: ';'-separated, event name first
	/// ("login_ok;user;nick[;session]").
	/// </summary>
	public static void OnAgentMessage(string msg)
	{
		string[] args = msg.Split(';');
		if (args[0].Equals("init_ok"))
		{
			OnInitSDK(true);
		}
		else if (args[0].Equals("init_fail"))
		{
			OnInitSDK(false);
		}
		else if (args[0].Equals("login_ok") && args.Length > 2)
		{
			UserUniqId = args[1];
			NickName = args[2];
			SessionId = args.Length > 3 ? args[3] : string.Empty;
			OnLogin(true);
		}
		else if (args[0].Equals("login_fail"))
		{
			OnLogin(false);
		}
		else if (args[0].Equals("logout_ok"))
		{
			Logout_impl(true);
		}
	}

	public static void OnLogin(bool success)
	{
		OnLogin(success, null);
	}

	/// <summary>
	/// The SDK's sign-in result. On success the platform user becomes the login account and the
	/// game goes on to the login server.
	/// </summary>
	public static void OnLogin(bool success, string message)
	{
		Debug.Log("ThirdPartyPlatform : OnLogin " + success + " " + UserUniqId + (message == null ? string.Empty : " " + message));
		if (!success)
		{
			return;
		}

		if (!string.IsNullOrEmpty(UserUniqId))
		{
			CacheUserUniqId = UserUniqId;
			GameDefines.Setting_LoginName = UserUniqId;
		}
		ConnectLoginServer();
	}

	/// <summary>
	/// Connects to the login server (GameDefines' address) and checks the channel and version;
	/// its answer goes on with the login challenge.
	/// </summary>
	private static void ConnectLoginServer()
	{
		LSNetManager ls = Singleton<Globals>.Instance.MLSNetManager;
		if (ls == null)
		{
			Debug.LogError("ThirdPartyPlatform : no login server manager");
			return;
		}
		if (ls.Connected)
		{
			ls.RequestCheckChannelAndVersion(GameDefines.GameChannel, GameDefines.GameVersion);
			return;
		}
		ls.BeginConnect(GameDefines.LoginServerHost, GameDefines.LoginServerPort, delegate(NetManager.ConnectionState state)
		{
			if (state == NetManager.ConnectionState.Connected)
			{
				ls.RequestCheckChannelAndVersion(GameDefines.GameChannel, GameDefines.GameVersion);
			}
			else
			{
				Debug.LogError("ThirdPartyPlatform : login server not reached (" + state + ")");
			}
		});
	}

	public static bool IsGuestLogined()
	{
		switch (GameDefines.OutputVerDefs)
		{
			case OutputVersionDefs.FLAndroid: return TankSDK.IsGuestLogined();
			case OutputVersionDefs.WDJAndroid: return WDJSDK.IsGuestLogined();
			default: return false;
		}
	}

	/// <summary>
	/// Signs out through the channel's SDK and clears the identity; with restart the game starts
	/// anew at its login.
	/// </summary>
	public static void Logout(bool restart)
	{
		Debug.Log("ThirdPartyPlatform : Logout " + restart);
		switch (GameDefines.OutputVerDefs)
		{
			// These SDKs answer with logout_ok, whose handler clears the identity and restarts.
			case OutputVersionDefs.WDJAndroid: WDJSDK.Logout(); return;
			case OutputVersionDefs.AZAndroid: AZSDK.Logout(); return;
			case OutputVersionDefs.AndroidLenovo: LenovoSDK.Logout(); return;
			case OutputVersionDefs.AndroidMmog: MmogSDK.Logout(); return;

			case OutputVersionDefs.FLAndroid: TankSDK.Logout(); break;
			case OutputVersionDefs.Nd91Android: NdSDKAgent.Logout(); break;
			case OutputVersionDefs.UCAndroid:
			case OutputVersionDefs.UCiPhone: UCSDKAgent.Logout(); break;
			case OutputVersionDefs.MiAndroid: XiaomiSDKAgent.Logout(); break;
			case OutputVersionDefs.DLAndroid: DownJoyPlugin.Logout(); break;
			case OutputVersionDefs.Android360: SDK360.Logout(); break;
			case OutputVersionDefs.IPAYiPhone: IPaySDKAgent.Logout(); break;
			case OutputVersionDefs.Nd91iPhone: if (IOS91Agent.Instance != null) IOS91Agent.Instance.Logout(); break;
			case OutputVersionDefs.PPiPhone: if (IOSPPAgent.Instance != null) IOSPPAgent.Instance.Logout(); break;
			case OutputVersionDefs.KYIOS: if (IOSKYAgent.Instance != null) IOSKYAgent.Instance.Logout(); break;
			case OutputVersionDefs.TBTIOS: if (IOSTBTAgent.Instance != null) IOSTBTAgent.Instance.Logout(); break;
			case OutputVersionDefs.HaimaIOS: if (IOSHaimaAgent.Instance != null) IOSHaimaAgent.Instance.Logout(); break;
			case OutputVersionDefs.AisiIOS: if (IOSAisiAgent.Instance != null) IOSAisiAgent.Instance.Logout(); break;
			case OutputVersionDefs.ItoolsIOS: if (IOSItoolsAgent.Instance != null) IOSItoolsAgent.Instance.Logout(); break;
			case OutputVersionDefs.FLIOS: if (IOSFLAgent.Instance != null) IOSFLAgent.Instance.Logout(); break;
		}
		Logout_impl(restart);
	}

	/// <summary>
	/// The sign-out itself: auto-login off, the analytics session ended, the identity cleared;
	/// with restart the game starts anew.
	/// </summary>
	public static void Logout_impl(bool restart)
	{
		Debug.Log("ThirdPartyPlatform : Logout_impl " + restart);
		GameDefines.Setting_IsAutoLogin = false;
		TalkingDataGA.Logout();

		CacheUserUniqId = string.Empty;
		UserUniqId = string.Empty;
		SessionId = string.Empty;
		NickName = string.Empty;

		if (restart)
		{
			Singleton<Globals>.Instance.Restart();
		}
	}

	/// <summary>
	/// Asks the SDK to register an account. Without a platform SDK there is no platform account.
	/// </summary>
	public static void Register()
	{
		if (!HasPlatformSDK())
		{
			Debug.LogWarning("ThirdPartyPlatform : Register, no platform SDK in this build");
			return;
		}
		Login(false);
	}

	/// <summary>
	/// Turns a guest sign-in into a platform account through the SDK.
	/// </summary>
	public static void Guest2Official()
	{
		switch (GameDefines.OutputVerDefs)
		{
			case OutputVersionDefs.FLAndroid: HelpUtil.AndroidNativeCallStatic(TankSDK.JavaClass, "Guest2Official"); break;
			case OutputVersionDefs.Nd91Android: HelpUtil.AndroidNativeCallStatic(NdSDKAgent.JavaClass, "Guest2Official"); break;
			default:
				// Without a platform SDK the game's own account window binds the guest account.
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIAccountMgr>(delegate(GUIAccountMgr gui) { gui.UpdateGUI(); });
				break;
		}
	}

	/// <summary>
	/// Opens the platform's own community/user centre.
	/// </summary>
	public static void EnterGameCenter()
	{
		switch (GameDefines.OutputVerDefs)
		{
			case OutputVersionDefs.Nd91Android: HelpUtil.AndroidNativeCallStatic(NdSDKAgent.JavaClass, "EnterPlatform"); break;
			case OutputVersionDefs.Nd91iPhone: if (IOS91Agent.Instance != null) IOS91Agent.Instance.UserCenter(); break;
			case OutputVersionDefs.PPiPhone: if (IOSPPAgent.Instance != null) IOSPPAgent.Instance.UserCenter(); break;
			case OutputVersionDefs.KYIOS: if (IOSKYAgent.Instance != null) IOSKYAgent.Instance.UserCenter(); break;
			case OutputVersionDefs.TBTIOS: if (IOSTBTAgent.Instance != null) IOSTBTAgent.Instance.UserCenter(); break;
			case OutputVersionDefs.HaimaIOS: if (IOSHaimaAgent.Instance != null) IOSHaimaAgent.Instance.PPCenter(); break;
			case OutputVersionDefs.AisiIOS: if (IOSAisiAgent.Instance != null) IOSAisiAgent.Instance.UserCenter(); break;
			case OutputVersionDefs.ItoolsIOS: if (IOSItoolsAgent.Instance != null) IOSItoolsAgent.Instance.UserCenter(); break;
			default: Debug.LogWarning("ThirdPartyPlatform : EnterGameCenter, no platform centre in this build"); break;
		}
	}

	/// <summary>
	/// Opens the platform's record of the player's payments.
	/// </summary>
	public static void EnterTradeRecord()
	{
		switch (GameDefines.OutputVerDefs)
		{
			case OutputVersionDefs.Nd91Android: HelpUtil.AndroidNativeCallStatic(NdSDKAgent.JavaClass, "EnterTradeRecord"); break;
			default: Debug.LogWarning("ThirdPartyPlatform : EnterTradeRecord, no platform payments in this build"); break;
		}
	}

	/// <summary>
	/// Pays for the ordered commodity through the channel's SDK; the game server confirms the
	/// order when the platform reports the payment. Without a platform SDK nothing is paid and the
	/// order stays pending.
	/// </summary>
	public static void PayForCommodity(CommodityData data)
	{
		Debug.Log("ThirdPartyPlatform : PayForCommodity " + data.orderId + " good " + data.ItemID + " price " + data.currPrice);
		if (!HasPlatformSDK())
		{
			Debug.LogWarning("ThirdPartyPlatform : no platform SDK in this build, order " + data.orderId + " is not paid");
			return;
		}

		switch (GameDefines.OutputVerDefs)
		{
			case OutputVersionDefs.FLAndroid: TankSDK.PayForCommodity(data); break;
			case OutputVersionDefs.Nd91Android: NdSDKAgent.PayForCommodity(data); break;
			case OutputVersionDefs.UCAndroid:
			case OutputVersionDefs.UCiPhone: UCSDKAgent.PayForCommodity(data); break;
			case OutputVersionDefs.MiAndroid: XiaomiSDKAgent.PayForCommodity(data); break;
			case OutputVersionDefs.WDJAndroid: WDJSDK.PayForCommodity(data); break;
			case OutputVersionDefs.AZAndroid: AZSDK.PayForCommodity(data); break;
			case OutputVersionDefs.DLAndroid: DownJoyPlugin.Pay(data); break;
			case OutputVersionDefs.Android360: SDK360.PayForCommodity(data); break;
			case OutputVersionDefs.AndroidLenovo: LenovoSDK.PayForCommodity(data); break;
			case OutputVersionDefs.AndroidMmog: MmogSDK.PayForCommodity(data); break;
			case OutputVersionDefs.ChinaMobile: ChinaMobileSDKAgent.PayForCommodity(data); break;
			case OutputVersionDefs.NGSteam: NGSteamSDKAgent.PayForCommodity(data); break;
			case OutputVersionDefs.IPAYiPhone: IPaySDKAgent.PayForCommodity(data); break;
			case OutputVersionDefs.Duoku: if (DuokuAgent.Instance != null) DuokuAgent.Instance.PayForCommodity(data); break;
			case OutputVersionDefs.Nd91iPhone: if (IOS91Agent.Instance != null) IOS91Agent.Instance.PayForCommodity(data); break;
			case OutputVersionDefs.PPiPhone: if (IOSPPAgent.Instance != null) IOSPPAgent.Instance.PayForCommodity(data); break;
			case OutputVersionDefs.KYIOS: if (IOSKYAgent.Instance != null) IOSKYAgent.Instance.PayForCommodity(data); break;
			case OutputVersionDefs.TBTIOS: if (IOSTBTAgent.Instance != null) IOSTBTAgent.Instance.PayForCommodity(data); break;
			case OutputVersionDefs.HaimaIOS: if (IOSHaimaAgent.Instance != null) IOSHaimaAgent.Instance.PayForCommodity(data); break;
			case OutputVersionDefs.AisiIOS: if (IOSAisiAgent.Instance != null) IOSAisiAgent.Instance.PayForCommodity(data); break;
			case OutputVersionDefs.ItoolsIOS: if (IOSItoolsAgent.Instance != null) IOSItoolsAgent.Instance.PayForCommodity(data); break;
			case OutputVersionDefs.FLIOS: if (IOSFLAgent.Instance != null) IOSFLAgent.Instance.PayForCommodity(data); break;
		}
	}
}
