/*
 * Bridges the game to an Android Java activity for init, login, logout, player-info upload and
 * payment. Each of these calls goes through HelpUtil.AndroidNativeCallStatic on the class named by
 * JavaClass. Replies come back as one string to OnJava2Unity, whose first ';'-separated field
 * picks the action. init_ok calls Login, and login_ok stores the user id and nickname in
 * ThirdPartyPlatform and reports the login. logout_ok turns off auto login, restarts Globals and
 * clears the stored identity. InitSDK starts the whole chain, since login only begins on the
 * init_ok reply.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class AZSDK : MonoBehaviour
{
	/// <summary>
	/// 初始化SDK
	/// </summary>	
    public static readonly string JavaClass = "com.projectx.game.tank.anzhi.MainActivity";
    /// <summary>
    /// Sends the app key and secret to the Java InitSDK method; login is not started here but on
    /// the init_ok reply handled in OnJava2Unity.
    /// </summary>
    public static void InitSDK()
    {
        Debug.Log("TankSDK : InitSDK");
		string appKey = "YOUR_ANZHI_APP_KEY";
		string appSecret = "YOUR_ANZHI_APP_SECRET";
        HelpUtil.AndroidNativeCallStatic(JavaClass, "InitSDK", appKey, appSecret);
    }

    /// <summary>
	/// 登录
    /// </summary>
    public static void Login()
    {
        Debug.Log("TankSDK : Login");
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Login");
    }

    /// <summary>
    ///  客户端程序登出时，游戏客户端必须调用此方法。
    /// </summary>
    public static void Logout()
    {
        Debug.Log("TankSDK : Logout");
		HelpUtil.AndroidNativeCallStatic (JavaClass, "Logout");
    }

    /// <summary>
    /// 传递数据
    /// mguid :这个字段是只渠道商ID
    /// mRoleid：这个字段是角色ID
    /// mLV：这个字段是等级
    /// mRoleName：这个字段是游戏角色名称
    /// mServerName :这个字段是游戏服务器名称
    /// </summary>
    /// <param name="mguid"></param>
    /// <param name="roleid"></param>
    /// <param name="lv"></param>
    /// <param name="roleName"></param>
    /// <param name="serverid"></param>
    public static void SendGamePlayerInfo(string mguid, string roleid, string lv, string roleName, string serverid)
    {
		HelpUtil.AndroidNativeCallStatic(JavaClass, "SendGamePlayerInfo", mguid, roleid, lv, roleName, serverid);
    }

    /// <summary>
    /// 支付
    /// </summary>
	public static void PayForCommodity(CommodityData data)
    {
       Debug.Log("TankSDK : PayForCommodity");

        // Converts the price to yuan, e.g. currPrice 600 in RmbFen gives 600 * 0.01 = 6; a
        // currency matching none of the branches keeps scale 1, the same as RmbYuan.
        float moneyScale = 1f; // 安智时以元为单位
        if (data.currency == CurrencyType.RmbYuan)
        {
            moneyScale = 1.0f;
        }
        else if (data.currency == CurrencyType.RmbJiao)
        {
            moneyScale = 0.1f;
        }
        else if (data.currency == CurrencyType.RmbFen)
        {
            moneyScale = 0.01f;
        }
        int payType = 0; // 0：话费购买

        //安智SDK中根据money来判断是否需要计费，如果money<=0则弹出登录界面
        //游戏中发起的计费请求支付金额必须大于0
        float payMoney = data.currPrice * moneyScale;

        string payDesc = data.BasicData.Name;
		string trade_no = data.orderId;
        
		HelpUtil.AndroidNativeCallStatic(JavaClass, "Pay", payType, payMoney, payDesc, trade_no);
    }

    void OnJava2Unity(string msg)
    {
        Debug.Log("TankSDK OnJava2Unity :" + msg);
        // Only the first field is compared; login_ok also reads fields 1 and 2 as user id and
        // nickname.
        string[] arr = msg.Split(';');
		if (arr[0].Equals("init_ok"))
		{
			//初始化成功
			Login();
		}
		else if (arr[0].Equals("guest_ok"))
		{
			//游客登陆成功
		}
		else if (arr[0].Equals("upload_ok"))
		{
			//用户信息上传成功
			Debug.LogError("----------upload_ok------------");
		}
		else if (arr[0].Equals("login_ok"))
		{
			//登陆成功,不用判断成功还是失败 成功失败内部已经处理了
			ThirdPartyPlatform.UserUniqId = arr[1];
			ThirdPartyPlatform.NickName = arr[2];
			ThirdPartyPlatform.SessionId = string.Empty;
			ThirdPartyPlatform.OnLogin(true);
		}
		else if (arr[0].Equals("logout_ok"))
		{
			//退出登陆
			GameDefines.Setting_IsAutoLogin = false;
			TalkingDataGA.Logout();
			Singleton<Globals>.Instance.Restart();
			ThirdPartyPlatform.CacheUserUniqId = string.Empty;
			ThirdPartyPlatform.UserUniqId = string.Empty;
			ThirdPartyPlatform.SessionId = string.Empty;
			ThirdPartyPlatform.NickName = string.Empty;			
		}
		else if (arr[0].Equals("relogin_ok"))
		{
			//自动重登录成功
		}
		else if(arr[0].Equals("login_cancel"))
		{
			//登陆取消
			Singleton<Globals>.Instance.Restart();
			
		}
    }
}
