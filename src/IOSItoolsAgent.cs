/*
 * Hands this iOS channel's init and login callbacks to ThirdPartyPlatform as successes, serves a
 * lazily cached scene instance through Instance, and turns CommodityData into a colon-joined order
 * string.
 */
using UnityEngine;
using LSJ;

public class IOSItoolsAgent : IOSAgent
{
    static IOSItoolsAgent _instance;
    public static IOSItoolsAgent Instance
    {
        get
        {
            if (_instance == null)
            {
                // When nothing is found, the as cast yields null rather than throwing, so callers
                // of Instance have to allow for null.
                _instance = FindObjectOfType(typeof(IOSItoolsAgent)) as IOSItoolsAgent;
            }
            return _instance;
        }
    }

    public void InitSDK()
	{
		Debug.Log("unity3d InitSDK");
	}
	
	public void OnInitSDK(string param)
	{
        Debug.Log("itools OnInitSDK" + param);
		ThirdPartyPlatform.OnInitSDK(true);
	}
	
	public void Login()
    {
    }
	
	public void OnLogin(string param)
    {
        Debug.Log("----u3d-------- " + param);
        ThirdPartyPlatform.UserUniqId = param;
        ThirdPartyPlatform.OnLogin(true);
	}
	
	public void PayForCommodity(CommodityData data)
	{
        Debug.Log("PayForCommodity itools");
        string strOrderId = data.orderId;
        // currPrice 250 becomes 2 here, because integer division drops the remaining 50.
        int total_fee = data.currPrice / 100;
        string body = data.BasicData.Name;
        string playerId = string.Empty + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
        string attach = strOrderId + ":" + total_fee + ":" + body + ":" + playerId;
	}
	
	public void OnPayForCommodity(string result)
	{
        Debug.Log("OnPayForCommodity itools " + result);
        if (result == "true")
        {
        }
		else if (result == "false")
        {
        }
	}
	
	public void UserCenter(){
	}
	
	public void Logout(){
        // Passes false to Logout_impl, whereas IPaySDKAgent.OnLogout passes true.
        ThirdPartyPlatform.Logout_impl(false);
	}
}
