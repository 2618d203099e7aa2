/*
 * Bridges the game to Duoku through the current Unity Android activity. Login, recharge and
 * SendGamePlayerInfo each fetch UnityPlayer.currentActivity and call a Java method on it
 * (duokuLogin, recharge, SendGamePlayerInfo). InitSDK reports success to ThirdPartyPlatform
 * without any native call. OnLogin takes the user id sent back from Java, stores it and reports
 * the login. PayForCommodity converts the price and hands the order to recharge, and
 * OnPayForCommodity splits a ':'-separated result into code, order id and description.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

public class DuokuAgent : MonoBehaviour
{
    private static DuokuAgent _instance = null;

    /// <summary>
    /// Searches the scene on first use and caches the result; it returns null while no such
    /// component exists, and a later call searches again.
    /// </summary>
    public static DuokuAgent Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(DuokuAgent)) as DuokuAgent;
            }
            return _instance;
        }
    }

    public void InitSDK()
    {
        OnInitSDK();
    }

    public void OnInitSDK()
    {
        ThirdPartyPlatform.OnInitSDK(true);
    }

    public void Login()
    {
        // The using blocks dispose the Java class and activity references after each call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {        
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
            {    
                jo.Call("duokuLogin");  
            }
        }
    }

    public void recharge(int amount, string itemName, string orderID)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {        
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
            {    
                jo.Call("recharge", amount, itemName, orderID);  
            }
        }
    }

    public void SendGamePlayerInfo(string mguid, string roleid, string lv, string roleName, string serverid)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {        
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) 
            {    
                jo.Call("SendGamePlayerInfo", mguid, roleid, lv, roleName, serverid);  
            }
        }
    }

    public void OnLogin(string userID)
    {
        Debug.Log("----u3d-------- " + userID);
        ThirdPartyPlatform.UserUniqId = userID;
        ThirdPartyPlatform.OnLogin(true);
    }

    public void PayForCommodity(CommodityData data)
    {
        string cpData = data.orderId; // cp 订单信息， 例如，cp 定义的数据格式（json 和字符 串），cp 在自己服务器需要解析该信息
        string productID = data.ItemID.ToString(); // 该产品在cp 内的唯一ID
        string productName = data.BasicData.Name; // 该产品名称
        string productDesc = data.BasicData.Description; // 该产品描述

        // Integer division gives whole units, e.g. currPrice 600 gives 6.
        int current_amount = data.currPrice / 100;

        recharge(current_amount, productName, cpData);
    }

    public void OnPayForCommodity(string result)
    {
        Debug.LogError("unity3d duoku pay commodity result : " + result);
        string[] values = result.Trim().Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
        int code = Convert.ToInt32(values[0]);
        string order_id = values[1];
        string description = values[2];
    }
}
