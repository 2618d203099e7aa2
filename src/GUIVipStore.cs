using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store: recharge goods (paid through the platform) and in-game goods (paid with ingots),
/// with the player's VIP level and recharge progress. The goods lists are static because the
/// replies fill them before the window exists; the orders paid through the platform are kept
/// as pending until the server reports their final state.
/// </summary>
public class GUIVipStore : GUIWindowForm
{
	private const string PENDING_ORDERS_KEY = "VipStorePendingOrderIds";

	public static bool OpenRecharge = false;
	public static bool OpenVIPCharge = false;
	public static int ShowItemLogicID = 0;
	/// The recharge goods being paid; its orderId is filled when the order reply comes back.
	public static CommodityData PayCommodityData = null;

	private static Dictionary<CommodityType, List<CommodityData>> _mCommodityDatas = new Dictionary<CommodityType, List<CommodityData>>();
	private static List<string> _mPendingOrderIds = null;

	public UIButton RechargeTabBtn;
	public UIButton GameItemTabBtn;
	public UIScrollList CommodityList;
	public UIListButton CommodityItemPreb;
	public SpriteText VipLevelText;
	public SpriteText RechargeValText;
	public UIProgressBar VipProgressBar;

	private bool _mShowRecharge = true;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = 10;

		RechargeTabBtn.SetValueChangedDelegate(OnClickRechargeTab);
		GameItemTabBtn.SetValueChangedDelegate(OnClickGameItemTab);
	}

	#region commodity data
	public static void ClearCommodityDatas(CommodityType type)
	{
		List<CommodityData> list;
		if (_mCommodityDatas.TryGetValue(type, out list))
		{
			list.Clear();
		}
	}

	/// Recharge goods are numbered (listID from 1) by their reply; in-game goods are not.
	public static void UpdateCommodityData(CommodityData data)
	{
		CommodityType type = data.listID > 0 ? CommodityType.Recharge : CommodityType.GameInner;
		List<CommodityData> list;
		if (!_mCommodityDatas.TryGetValue(type, out list))
		{
			list = new List<CommodityData>();
			_mCommodityDatas[type] = list;
		}

		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].ItemID == data.ItemID)
			{
				list[i] = data;
				return;
			}
		}
		list.Add(data);
	}

	private static List<CommodityData> GetCommodityDatas(params CommodityType[] types)
	{
		List<CommodityData> result = new List<CommodityData>();
		foreach (CommodityType type in types)
		{
			List<CommodityData> list;
			if (_mCommodityDatas.TryGetValue(type, out list))
			{
				result.AddRange(list);
			}
		}
		return result;
	}
	#endregion

	#region pending orders
	private static List<string> PendingOrderIds
	{
		get {
			if (null == _mPendingOrderIds)
			{
				_mPendingOrderIds = new List<string>();
				string saved = PlayerPrefs.GetString(PENDING_ORDERS_KEY);
				if (!string.IsNullOrEmpty(saved))
				{
					_mPendingOrderIds.AddRange(saved.Split(','));
				}
			}
			return _mPendingOrderIds;
		}
	}

	private static void SavePendingOrderIds()
	{
		if (PendingOrderIds.Count == 0)
		{
			PlayerPrefs.DeleteKey(PENDING_ORDERS_KEY);
		}
		else
		{
			PlayerPrefs.SetString(PENDING_ORDERS_KEY, string.Join(",", PendingOrderIds.ToArray()));
		}
	}

	public static void AddPendingOrderId(string orderId)
	{
		if (string.IsNullOrEmpty(orderId) || PendingOrderIds.Contains(orderId))
			return;
		PendingOrderIds.Add(orderId);
		SavePendingOrderIds();
	}

	public static void RemovePendingOrderId(string orderId)
	{
		if (PendingOrderIds.Remove(orderId))
		{
			SavePendingOrderIds();
		}
	}

	/// Asks the server for the state of every order still pending; the state replies remove the
	/// closed ones.
	public static void ConfirmPendingOrderIds()
	{
		foreach (string orderId in PendingOrderIds.ToArray())
		{
			NetSender.Instance.RequestSearchOrderState(orderId);
		}
	}
	#endregion

	public void UpdateData()
	{
		InitializeGUI();
		GUIRadarScan.Hide();

		if (OpenRecharge || OpenVIPCharge)
		{
			_mShowRecharge = true;
		}
		else if (ShowItemLogicID != 0)
		{
			_mShowRecharge = false;
		}
		OpenRecharge = false;
		OpenVIPCharge = false;

		UpdateRoleVipInfo();
		UpdateCommodityList();
	}

	public void UpdateRoleVipInfo()
	{
		PlayerVipData vipData = Singleton<Globals>.Instance.MGameDataManager.MActorData.VipData;
		VipLevelText.Text = vipData.Level.ToString();
		RechargeValText.Text = vipData.RechargeVal + "/" + vipData.NextLevelRechargeVal;
		VipProgressBar.Value = vipData.NextLevelRechargeVal > 0 ? Mathf.Clamp01((float)vipData.RechargeVal / vipData.NextLevelRechargeVal) : 1.0f;
	}

	private void UpdateCommodityList()
	{
		CommodityList.ClearList(true);
		List<CommodityData> datas = _mShowRecharge ? GetCommodityDatas(CommodityType.Recharge) : GetCommodityDatas(CommodityType.GameInner, CommodityType.GameVipInner);
		int showIndex = -1;
		for (int i = 0; i < datas.Count; i++)
		{
			CommodityData data = datas[i];
			UIListButton item = (UIListButton)Instantiate(CommodityItemPreb);
			item.Text = data.BasicData.Name + ": " + data.currPrice;
			item.Data = data;
			item.SetValueChangedDelegate(OnClickCommodity);
			CommodityList.AddItem(item.gameObject);
			if (!_mShowRecharge && data.ItemID == ShowItemLogicID)
			{
				showIndex = i;
			}
		}
		if (showIndex >= 0)
		{
			CommodityList.ScrollToItem(showIndex, 0.0f);
		}
		ShowItemLogicID = 0;
	}

	private void OnClickRechargeTab(IUIObject obj)
	{
		_mShowRecharge = true;
		UpdateCommodityList();
	}

	private void OnClickGameItemTab(IUIObject obj)
	{
		_mShowRecharge = false;
		UpdateCommodityList();
	}

	private void OnClickCommodity(IUIObject obj)
	{
		CommodityData data = obj.Data as CommodityData;
		if (null == data)
			return;

		if (_mShowRecharge)
		{
			// The order reply hands this commodity to the platform payment.
			PayCommodityData = data;
			NetSender.Instance.RequestPayAddOrder(data, int.Parse(GameDefines.GameChannel), string.Empty);
		}
		else
		{
			NetSender.Instance.RequestVipStoreBuyGameItem(data);
		}
	}
}
