/*
 * Connects the game to the China Mobile billing plugin. InitSDK initialises it, sets sound and
 * music volume to zero when the plugin reports music disabled, then reports success to
 * ThirdPartyPlatform. Login reports success at once without calling the plugin. PayForCommodity
 * builds a three-digit billing code from the item's listID and starts billing with the player id
 * and order id. It names U3dChinaMobileCallbackObj and OnPayForCommodity as the receiver of the
 * reply. OnPayForCommodity reads the field after the leading one and shows a red tooltip for codes
 * 1, 2 and 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChinaMobileSDKAgent : MonoBehaviour
{
    /// <summary>
    /// Factor from yuan to the billing unit used by PayForCommodity; at 1 the scaled prices stay in
    /// yuan.
    /// </summary>
    public static readonly float RmbYuan2NdBean = 1f;
    public static void InitSDK()
    {
        CmBillingAndroid.Instance.InitializeApp();
        Debug.Log("---------------------------------------------------ChinaMobile:InitSDK");

        if (!CmBillingAndroid.Instance.IsMusicEnabled())
        {
            Debug.LogError("----------------------------------------------------sound close");
            // 关闭背景音乐
            GameDefines.Setting_SoundVol = 0;
            GameDefines.Setting_MusicVol = 0;
        }

        ThirdPartyPlatform.OnInitSDK(true);
    }

    public static void PayForCommodity(CommodityData data)
    {
        string cpData = data.orderId; // cp 订单信息， 例如，cp 定义的数据格式（json 和字符 串），cp 在自己服务器需要解析该信息
        string productID = data.ItemID.ToString(); // 该产品在cp 内的唯一ID
        string productName = data.BasicData.Name; // 该产品名称
        string productDesc = data.BasicData.Description; // 该产品描述

        // 价格转换
        float moneyScale = RmbYuan2NdBean;
        if (data.currency == CurrencyType.RmbYuan)
        {
            moneyScale = RmbYuan2NdBean;
        }
        else if (data.currency == CurrencyType.RmbJiao)
        {
            moneyScale = 0.1f * RmbYuan2NdBean;
        }
        else if (data.currency == CurrencyType.RmbFen)
        {
            moneyScale = 0.01f * RmbYuan2NdBean;
        }
        float fPrice = moneyScale * data.currPrice;
        float fOriginalPrice = moneyScale * data.originalPrice;

        int count = data.BasicData.Count;
        fPrice *= count;
        fOriginalPrice *= count;

        string codeIndex = Virtual2ChinaMobileBillingIndex(data); // 计费编码
        
        Debug.Log("chinamobile pay : " + codeIndex +" : " + cpData);
        int userid = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID; 
		// cpData is prefixed with the player id and a colon, e.g. player 42 with order A1 gives
		// '42:A1'.
		CmBillingAndroid.Instance.DoBilling(true, true, codeIndex, userid + ":" + cpData, "U3dChinaMobileCallbackObj", "OnPayForCommodity");
    }

    public void OnPayForCommodity(string result)
    {
        Debug.LogError("chinaMobile pay commodity result : " + result);
        // 	string FailureCause | SUCCESS | ERROR | FAILURE | CANCEL
        string[] temps = result.Split('|');
        // Drops the first field and trims the rest, e.g. 'x | 1 | y' gives contents ['1', 'y'], so
        // contents[0] is the result code.
        string[] contents = new string[temps.Length -1];
        for (int i = 1; i < temps.Length; i++)
        {
            contents[i - 1] = temps[i].Trim();
        }

        string content = contents[0];

        string tips = string.Empty;
        switch (content)
        {
            case "1":
                tips = "充值成功";
                break;
            case "2":
                tips = "充值失败";
                break;
            case "3":
                tips = "充值取消";
                break;
        }

        // A code other than 1, 2 or 3 leaves tips empty and no window is opened.
        if (tips != string.Empty)
        {
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIToolTips>((gui) =>
            {
                gui.IsAutoHide = true;
                gui.Duration = 2f;

                string msg = tips;

                gui.ShowTips(typeof(SimpleTipsContent), Vector3.zero, Vector2.zero, GUIFontColor.PureRed + msg);
            });
        }
    }

    #region ChinaMobile API

    /// <summary>
    /// ChinaMobile登录 在plat_cm工程中会自动登录 所以这里直接回调登录成功
    /// </summary>
    public static void Login()
    {
        ThirdPartyPlatform.OnLogin(true);
    }

    #endregion ChinaMobile API

    private static string Virtual2ChinaMobileBillingIndex(CommodityData data)
    {
        const string ndBillingIndexDefIndex = "001";

        string result = ndBillingIndexDefIndex;
        int itemID = data.listID;

        // Pads listID to three digits: 7 gives '007', 42 gives '042', and 123 stays '123'.
        if (itemID < 10)
        {
            result = "00" + itemID;
        }
        else if (itemID < 100)
        {
            result = "0" + itemID;
        }
        else
        {
            result = string.Empty + itemID;
        }

        return result;
    }

    private static Dictionary<string, int> ndBillingIndexMapper;
}
