/*
 * Reports init and login success to ThirdPartyPlatform immediately, with no round trip, and sends
 * payments through U3DNGSteamSender.DoPay. The payment result comes back as JSON through
 * OnPayForCommodity. That method reads the state, the order number and the integer in extraInfo,
 * which DoPay was given as recvIgnotCnt. It then passes them to
 * NetSender.Instance.RequestPayConfirmOrder with status 2 on success or -1 otherwise.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 与sdk交互的代理类。主要调用sdk方法和接受sdk回调
/// </summary>
public class NGSteamSDKAgent : MonoBehaviour
{
    private const string JavaClassUnity2NdSDK = "com.projectx.game.tank_91.U3dNdSDK";

    public enum NdAccountState
    {
        NotLogin, GuestLogin, NormalLogin
    }
    public enum NdScreenOrientation
    {
        Protrait,
        Landscape,
    }


    private static readonly bool DebugMode = false;
    private static readonly int AppId = 0;
    private static readonly string AppKey = "YOUR_APP_KEY";//开发者平台创建应用后
    public static long CacheUserUniqId = -1;
    public static readonly float RmbYuan2NdBean = 1f;
    public static string GetAppChannelId()
    {
        return "ngsteam";
    }
    ///初始化SDK
    public static void InitSDK()
    {
        ThirdPartyPlatform.OnInitSDK(true);
    }
    public static void CloseSDK()
    {
    }
    /// <summary>
    /// 登陆
    /// </summary>
    public static void Login()
    {
        ThirdPartyPlatform.OnLogin(true);

    }
    ///支付
    public static void PayForCommodity(CommodityData data)
    {
        // CenterSDK的充值货币的单位官方定义的是元而不是角，而游戏里面配置表的价格都是角。所以要换算一下
        string orderID = data.orderId;

        string itemId = data.ItemID.ToString();
        string name = data.BasicData.Name;
        string description = data.BasicData.Description;
        float exchange = RmbYuan2NdBean;
        // The exchange rate is scaled by currency: yuan keeps the ratio, jiao multiplies it by 0.1
        // and fen by 0.01, and any other currency keeps the yuan ratio from the initializer.
        if (data.currency == CurrencyType.RmbYuan)
        {
            exchange = RmbYuan2NdBean;
        }
        else if (data.currency == CurrencyType.RmbJiao)
        {
            exchange = ((float)0.1) * RmbYuan2NdBean;
        }
        else if (data.currency == CurrencyType.RmbFen)
        {
            exchange = ((float)0.01) * RmbYuan2NdBean;
        }


        // With RmbJiao, currPrice 60 and a Count of 2, originalprice becomes 0.1 × 60 × 2 = 12.
        float originalprice = (float)(exchange * data.currPrice);
        float price = (float)(exchange * data.originalPrice);

        int NumberInAPacket = data.BasicData.Count;

        originalprice *= NumberInAPacket;
        price *= NumberInAPacket;
        // DoPay receives currPrice unconverted as an integer string, so 60 is sent as "60".
        int useprice = (int)(data.currPrice);
        Debug.Log("NGSteam Start Do Pay : " + name + " : " + orderID + " : " + useprice + " : " + data.recvIgnotCnt);
        U3DNGSteamSender.DoPay(name, orderID, useprice + "", data.recvIgnotCnt + "");
    }

    /// <summary>
    /// 支付回调
    /// </summary>
    /// <param name="result">Result.</param>
    public static void OnPayForCommodity(string result)
    {
        Debug.Log("NGSteam OnPayForCommodity : " + result);
        // The cast yields null for JSON that is not an object, and a missing state or orderNo key
        // throws KeyNotFoundException.
        var dict = LSJ.MiniJSON.Json.Deserialize(result) as Dictionary<string, object>;

        string state = (string)dict["state"];
        int ststuCode = -1;
        string orderNo = (string)dict["orderNo"];
        int playerID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
        int useprice = Convert.ToInt32(dict["extraInfo"]);
    

        // Any state other than exactly success is confirmed with status -1.
        if (state == "success")
        {
       
            ststuCode = 2;
       
        }
        else
        {
            ststuCode = -1;
       
        }

        NetSender.Instance.RequestPayConfirmOrder(orderNo, ststuCode, playerID, useprice);
    }
}
