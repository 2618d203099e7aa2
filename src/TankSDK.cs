/*
 * Bridges the game to an Android SDK by calling static methods on a Java class, and reads the
 * SDK's replies in OnJava2Unity as semicolon-separated messages. InitSDK starts the chain, an
 * "init_ok" reply triggers Login, and "login_ok" fills ThirdPartyPlatform's user fields before
 * reporting success. A static flag, shared across calls, holds the guest state.
 */
using UnityEngine;

public class TankSDK : MonoBehaviour {
	public static readonly string JavaClass = "com.projectx.game.tank_flandroid.UnityActivity";



	/// <summary>
	/// Set by guest_ok; Logout_ok clears it.
	/// </summary>
	private static bool isGuest;

	public static void InitSDK()
	{
		Debug.Log("TankSDK : InitSDK");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "InitSDK","fl");
	}


	public static void Login()
	{
		Debug.Log("TankSDK : Login");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Login");
	}

	public static void Logout()
	{
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Logout");
		Debug.Log("TankSDK : Logout");
	}

	public static bool IsGuestLogined()
	{
		Debug.Log("TankSDK : IsGuestLogined" + isGuest);
		return isGuest;
	}

	public static string GetUserUniqId()
	{
		Debug.Log("TankSDK : GetUserUniqId");
		return string.Empty;
	}

	public static void SendGamePlayerInfo(string mguid,string roleid,string lv,string roleName,string serverid){
		HelpUtil.AndroidNativeCallStatic (JavaClass, "SendGamePlayerInfo",mguid,roleid,lv,roleName,serverid);
	}
	
	public static string GetUserNickName()
	{
		Debug.Log("TankSDK : GetUserNickName");
		return string.Empty;
	}

	

	public static void CloseSDK()
	{
		Debug.Log("TankSDK : CloseSDK");
	}

	public static void PayForCommodity(CommodityData data)
	{
		string strBizId = data.orderId;
		string strItemId = data.ItemID.ToString();
        string strName = data.BasicData.Name;

        string strDesc = data.BasicData.Description;
        // The multiplier turns the price into fen: yuan ×100, jiao ×10, and fen or any other
        // currency ×1; for example, 2.5 yuan with a count of 3 gives 750.
        float amount = 1;
        if (data.currency == CurrencyType.RmbYuan)
        {
            amount = 100f;
        }
        else if (data.currency == CurrencyType.RmbJiao)
        {
            amount = 10f;
        }
        else if (data.currency == CurrencyType.RmbFen)
        {
            amount = 1f;
        }

        float currPrice = amount*data.currPrice * data.BasicData.Count;
        float originalPrice = amount*data.originalPrice * data.BasicData.Count;

        // Rounds up, so a fractional fen becomes one more whole unit: 12.3 is sent as 13.
        int currPriceInt = Mathf.CeilToInt(currPrice);

		Debug.Log ("TankSDK : PayForCommodity : " + currPriceInt + " : "+ strBizId + " : "+ strDesc + " : "+ strItemId+strName);
		// Pay is sent the integer amount, the order id, the description and an empty final
		// argument.
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Pay",currPriceInt,strBizId,strDesc,string.Empty);
	}


	/// <summary>
	/// Only the first field picks the branch, and unknown messages are ignored.
	/// </summary>
	private void OnJava2Unity(string msg)
	{
		Debug.Log ("TankSDK OnJava2Unity :" + msg);
		string[] param = msg.Split(';');
        if (param[0].Equals("init_ok"))
        {
			Login();
		}else if(param[0].Equals("guest_ok")){
			isGuest = true;
        }
        else if (param[0].Equals("upload_ok"))
        {
			Debug.LogError("----------upload_ok------------");
        }
        else if (param[0].Equals("login_ok"))
        {
			// A "login_ok" message must carry at least three fields, the id and then the nickname,
			// or the indexing throws.
			ThirdPartyPlatform.UserUniqId = param[1];
			ThirdPartyPlatform.SessionId = string.Empty;
			ThirdPartyPlatform.NickName = param[2];
			ThirdPartyPlatform.OnLogin(true,null);
		}else if(param[0].Equals("Logout_ok")){
			isGuest = false;
        }
        else if (param [0].Equals ("login_cancel")) {
			// A cancelled login restarts the game through Globals.
			Singleton<Globals>.Instance.Restart();
		}
	}
}
