/*
 * Handles server replies for the sweep, equipment reinforce, gift package, activity gift and daily
 * task features. Each handler casts pak.m_object to the type named in its PacketHandlerAttribute
 * and checks errorCode against 10000. It then copies reply fields into shared managers reached
 * through Singleton<Globals>.Instance and refreshes any matching window that is open. Some
 * handlers start the next step of a flow: the login check can request the login package list,
 * whose loginDayList the receive-login-package handler later indexes by day. The daily task list
 * reply requests the running task. Several reward handlers notify _mRewardPublisher even when
 * errorCode is not 10000.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class NetReceiver : Singleton<NetReceiver>
{
	#region 扫荡
	/// <summary>
	/// 响应加速
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_RAID_ACCELERATE_REQ, typeof(sg.GS2C_Raid_Accelerate_Res))]
	public void ReceiveRaidAccelerate(Packet pak)
	{
		// The cast relies on the packet carrying the type registered in the attribute; any other
		// object type throws InvalidCastException here.
		sg.GS2C_Raid_Accelerate_Res res = (sg.GS2C_Raid_Accelerate_Res)pak.m_object;
		// Only an errorCode of 10000 updates sweep state; any other code skips to the else branch,
		// which ends the timer and changes no sweep data.
		if (res.errorCode == 10000)
		{
			// The scalar sweep fields are overwritten from the reply before the per-copy results
			// are rebuilt below.
			Singleton<Globals>.Instance.MCopySweepManager.AlreadyNumber = res.alreadyNumber;
			Singleton<Globals>.Instance.MCopySweepManager.BeginTime = res.beginTime;
			Singleton<Globals>.Instance.MCopySweepManager.CopyID = res.copyId;
			Singleton<Globals>.Instance.MCopySweepManager.TimeLeft = res.overageSecond;
			Singleton<Globals>.Instance.MCopySweepManager.IsSweepNormalFinish = res.isFinished;
			Singleton<Globals>.Instance.MCopySweepManager.ConsumeIngot = res.consumeIngot;
			// This is a reference to the manager's own dictionary, so every write below changes
			// the shared sweep data directly, keyed by copy index.
			SortedDictionary<int, CopySweepData.SingleCopyData> copySweepData = Singleton<Globals>.Instance.MCopySweepManager._copySweepData.DictSingleCopyData;
			// Each copyFalls entry becomes one SingleCopyData. Nothing is cleared first, so
			// indexes missing from this reply keep their earlier entries.
			foreach (var serverCopyData in res.copyFalls)
			{
				CopySweepData.SingleCopyData singleCopyData = new CopySweepData.SingleCopyData ();
				singleCopyData.isFinished = serverCopyData.isFinished;
				singleCopyData.copyIndex = serverCopyData.raidNO;

				// The copy-level BaseInfo carries contribution, money and technology; the
				// battle-level BaseInfo built below carries only basicExp.
				singleCopyData.CopyBaseInfo = new CopySweepData.BaseInfo();
				singleCopyData.CopyBaseInfo.basicContribution = serverCopyData.baseInfo.basicContribution;
				singleCopyData.CopyBaseInfo.basicMoney = serverCopyData.baseInfo.basicMoney;
				singleCopyData.CopyBaseInfo.teachnology = serverCopyData.baseInfo.technology;

				// Each npcFalls entry becomes one SingleBattleData keyed by npcNO inside this
				// copy's dictSingleBattleData.
				foreach (var serverBattleData in serverCopyData.npcFalls)
				{
					CopySweepData.SingleBattleData singleBattleData = new CopySweepData.SingleBattleData ();
					singleBattleData.battleIndex = serverBattleData.npcNO;
					singleBattleData.battleBaseInfo = new CopySweepData.BaseInfo();
					singleBattleData.battleBaseInfo.basicExp = serverBattleData.baseInfo.basicExp;

					foreach (var serverItem in serverBattleData.items)
					{
						CopySweepData.ItemInfo oneItem = new CopySweepData.ItemInfo();
						oneItem.amount = serverItem.amount;
						oneItem.itemId = serverItem.itemId;
						oneItem.packType = serverItem.packType;
						oneItem.serialNumber = serverItem.serialNumber;
						oneItem.isSale = serverItem.isSale;
						// Items not flagged isSale take their ItemData from ItemDataManager using
						// the slot type and serial number. Flagged items get a standalone ItemData
						// whose basic data is filled from config by itemId.
						if (!oneItem.isSale)
						{
							// packType is cast straight to ItemSlotType, and the returned object's
							// MItemData is read with no null check.
							oneItem.mItemData = ItemDataManager.Instance.GetItemData((ItemSlotType)oneItem.packType, 
							                                                         oneItem.serialNumber).MItemData;
						}
						else
						{
							oneItem.mItemData = new ItemData();
							oneItem.mItemData.BasicData = new ItemBasicData();
							oneItem.mItemData.BasicData.LogicID = oneItem.itemId;
							oneItem.mItemData.BasicData.FillDataFromConfig();
						}
						singleBattleData.listBattleItemInfo.Add(oneItem);
					}
					// The indexer assignment replaces a battle with the same npcNO instead of
					// throwing. Example: two entries with npcNO 2 leave only the second.
					singleCopyData.dictSingleBattleData[singleBattleData.battleIndex] = singleBattleData;
				}
				// The indexer assignment also lets a later reply replace the stored result for the
				// same raidNO.
				copySweepData[singleCopyData.copyIndex] = singleCopyData;
			}
			//主动发一次极为客户端预测
			Singleton<Globals>.Instance.MCopySweepManager.TimerEnd();
			// The sweep window is refreshed only when it is open.
			GUICopySweep sweepWin = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUICopySweep>();
			if (null != sweepWin)
			{
				// The window is told the accelerate request went through, after the manager data
				// above has been written.
				sweepWin.ResponseSweepSpeed(true);
			}
		}
		else
		{
			// The timer is ended on every errorCode, so the client stops its local countdown even
			// when the data is left unchanged.
			Singleton<Globals>.Instance.MCopySweepManager.TimerEnd();
		}
		
	}

	/// <summary>
	/// 是否正在扫荡
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_RAID_ISSHOW_REQ, typeof(sg.GS2C_Raid_IsShow_Res))]
	public void ReceiveRaidShow(Packet pak)
	{
		// Reports whether a sweep is running and, if so, for which copy.
		sg.GS2C_Raid_IsShow_Res res = (sg.GS2C_Raid_IsShow_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			Singleton<Globals>.Instance.MCopySweepManager.CopyID = res.copyId;
			Singleton<Globals>.Instance.MCopySweepManager.ShowSweepUI = res.isShow;
			// ShowSweepUI and IsSweeping both take isShow, so after this reply the two flags are
			// equal.
			Singleton<Globals>.Instance.MCopySweepManager.IsSweeping = res.isShow;
		}
	}
	#endregion

	#region 强化
	/// <summary>
	/// 请求SSP强化
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_EQUIPMENT_REINFORCE_REQ, typeof(sg.Equipment_Reinforce_Res))]
	public void ReceivEquipmentReinforce(Packet pak)
	{
		// Reinforce result: stores the cooldown data and passes the full reply to the reinforce
		// window.
		sg.Equipment_Reinforce_Res res = (sg.Equipment_Reinforce_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			// coolingEndTime and isBang are written before UpdateCDTime is called, so that call
			// sees this reply's values.
			Singleton<Globals>.Instance.MReinForceManager.coolingEndTime = res.coolingEndTime;
			Singleton<Globals>.Instance.MReinForceManager.isBang = res.isBang;
			Singleton<Globals>.Instance.MReinForceManager.UpdateCDTime();
			// GetGUIWindow is called twice. The reinforce window receives the raw reply only when
			// it is found.
			if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIReinforce>() != null)
			{
				Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIReinforce>().UpdateDataFromServer(res);
			}
		}
	}
	

	/// <summary>
	/// 抓包协议
	/// 获取强化CD时间（进游戏的时候还有装备强化界面刷新的时候调用）
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.EQUIPMENT_REINFORCE_CD_TIME, typeof(sg.Equipment_Get_Cooling_Res))]
	public void ReceivEquipmentReinforceCDTime(Packet pak)
	{
		// Same cooldown update as the reinforce reply, but no window is refreshed here.
		sg.Equipment_Get_Cooling_Res res = (sg.Equipment_Get_Cooling_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			Singleton<Globals>.Instance.MReinForceManager.coolingEndTime = res.coolingEndTime;
			Singleton<Globals>.Instance.MReinForceManager.isBang = res.isBang;
			Singleton<Globals>.Instance.MReinForceManager.UpdateCDTime();
		}
	}
	#endregion
	#region 礼包相关处理
	/// <summary>
	/// 礼包登录检查返回
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_PACKAGE_LOGIN_CHECK_REQ, typeof(sg.GS2C_Package_Login_Check_Res))]
	public void ReceivePackageLoginCheck(Packet pak)
	{
		// Rebuilds the new-player package state from the login check reply.
		sg.GS2C_Package_Login_Check_Res res = (sg.GS2C_Package_Login_Check_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			NewPalyerPakeageData newPlayerPackageData = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
			// A new DiamonReward replaces whatever diamonReward held before, so the diamond fields
			// come only from this reply.
			DiamonReward dd = new DiamonReward(string.Empty, string.Empty);
			newPlayerPackageData.diamonReward = dd;
			newPlayerPackageData.diamonReward.isCanReceive = res.ingotPackageIsRecive;
			newPlayerPackageData.diamonReward.canReceiveCount = res.ingotPackageReceiveNum;
			newPlayerPackageData.diamonReward.canReceiveRemainTime = res.ingotPackageRemainTime;
			// The Add is not guarded by any lookup, so each reply with the flag set appends one
			// more RankReward to canReceiveRewardPackages.
			if (res.rankPackageCanRecive)
			{
				newPlayerPackageData.canReceiveRewardPackages.Add(new RankReward(string.Empty, string.Empty));
			}
			
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageIsReceive = res.loginPackageIsRecive;
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageReceiveDay = res.loginPackageReciveDay;
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.rankPackageCanReceive = res.rankPackageCanRecive;
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.rankPackageIsReceive = res.rankPackageIsRecive;
			
			// loginPackageIsReceive was written just above, so this check uses the reply's value.
			// When it is false, the login package list is requested and handled by
			// ReceiveLoginPackageList.
			if (!Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageIsReceive)
			{
				NetSender.Instance.RequestLoginPackageList();
			}
		}
		// Both notifications run for every errorCode, diamond check first, so listeners also hear
		// about codes other than 10000.
		_mRewardPublisher.NotifyDiamonRewardCheck(res.errorCode);
		_mRewardPublisher.NotifyRewardCheck(res.errorCode);
	}



	/// <summary>
	/// 用户领取钻石礼包返回
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_RECEIVE_INGOT_PACKAGE_REQ, typeof(sg.GS2C_Receive_Ingot_Package_Res))]
	public void ReceiveIngotPackage(Packet pak)
	{
		// Reply to claiming the diamond package.
		sg.GS2C_Receive_Ingot_Package_Res res = (sg.GS2C_Receive_Ingot_Package_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			// Updates fields on the diamonReward object that ReceivePackageLoginCheck installs;
			// this handler creates none itself.
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.diamonReward.isCanReceive = res.ingotPackageIsRecieve;
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.diamonReward.canReceiveCount = res.ingotPackageNum;
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.diamonReward.canReceiveRemainTime = res.ingotPackageRemainTime;

			// The dialog is configured inside the creation callback, which casts the window with
			// as and sets the diamond reward type on an OK-style dialog.
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((guiWindow) =>
			                                                        {
				var guiDialog = guiWindow as GUIDialog;
				guiDialog.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				guiDialog.SetDialogType(EDialogType.DIAMOND_REWARD);
			}, EDialogStyle.DialogOk, null);
			Singleton<Globals>.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Sell");
			GUIActivity guiActivity = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
			if (guiActivity != null)
			{
				// The online-gift button is disabled only when the activity window is open.
				// DictBtn is indexed directly, so the zaixianlibao key must be present.
				guiActivity.DictBtn[GUIActivity.BtnType.zaixianlibao].btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
		// Sent for every errorCode, after the UI work for the 10000 case.
		_mRewardPublisher.NotifyDiamonRewardReceive(res.errorCode);
	}



	/// <summary>
	/// {请求列表状态}
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_LOGIN_PACKAGE_LIST_REQ, typeof(sg.GS2C_Login_Package_List_Res))]
	public void ReceiveLoginPackageList(Packet pak)
	{
		// Fills the login-day reward list that ReceiveReceiveLoginPackage later indexes by receive
		// day.
		sg.GS2C_Login_Package_List_Res res = (sg.GS2C_Login_Package_List_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageIsReceive = res.loginPackageIsReceive;
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageReceiveDay = res.loginPackageReceiveDay;
			// The list is cleared before refilling, so it holds exactly this reply's packageItems
			// in their order. Entry i serves day i + 1: day 3 reads index 2.
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList.Clear();
			for (int i = 0; i < res.packageItems.Count; i ++)
			{
				LoginDayData loginDay = new LoginDayData();
				loginDay.itemTypeId = res.packageItems[i].itemTypeId;
				loginDay.itemCount = res.packageItems[i].itemCount;
				Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList.Add(loginDay);
			}
			// GUIKudo is created only in the INITIAL or PORT game state. In any other state the
			// list is stored and no window opens.
			if (Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_INITIAL || 
			    Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT)
			{
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIKudo>((_gui) => {
					_gui.UpdateData();
				});
			}
		}
	}

	/// <summary>
	/// {请求领取}
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_RECEIVE_LOGIN_PACKAGE_REQ, typeof(sg.GS2C_Receive_Login_Package_Res))]
	public void ReceiveReceiveLoginPackage(Packet pak)
	{
		// Shows a tip for the login-day reward just claimed.
		sg.GS2C_Receive_Login_Package_Res res = (sg.GS2C_Receive_Login_Package_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			string str = string.Empty;
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageIsReceive = res.loginPackageIsReceive;
			Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginPackageReceiveDay = res.loginPackageReceiveDay;
			
			// The claimed day is 1-based and the list is 0-based. Example: loginPackageReceiveDay
			// 4 reads loginDayList[3]. loginDayList must already hold that many entries from
			// ReceiveLoginPackageList.
			if (Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList[res.loginPackageReceiveDay - 1].itemTypeId == 
			    10)
			{
				// itemTypeId picks the word text, and itemCount fills its format slot. The
				// PureGreen prefix colors the tip.
				str = GUIFontColor.PureGreen +
					string.Format(Singleton<Globals>.Instance.MDataTableManager
					              .GetWordText(22200020), 
					              Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList[res.loginPackageReceiveDay - 1].itemCount);
			}
			else if (Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList[res.loginPackageReceiveDay - 1].itemTypeId == 
			         13)
			{
				str = GUIFontColor.PureGreen +
					string.Format(Singleton<Globals>.Instance.MDataTableManager
					              .GetWordText(22200021), 
					              Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList[res.loginPackageReceiveDay - 1].itemCount);
			}
			else if (Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList[res.loginPackageReceiveDay - 1].itemTypeId == 
			         16)
			{
				str = GUIFontColor.PureGreen +
					string.Format(Singleton<Globals>.Instance.MDataTableManager
					              .GetWordText(22200026), 
					              Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.loginDayList[res.loginPackageReceiveDay - 1].itemCount);
			}
			// For type ids other than the three checked, str keeps its initial value, and the tip
			// call still runs with a 3-second duration.
			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(str, 3.0f);
		}
	}

	/* 请求军衔礼包*/
	[PacketHandlerAttribute(PacketOpcode.GS2C_RANK_PACKAGE_SEND_RES, typeof(sg.GS2C_Rank_Package_Send_Res))]
	public void ReceiveRankPackageSend(Packet pak)
	{
		// Pushed rank-package availability.
		sg.GS2C_Rank_Package_Send_Res res = (sg.GS2C_Rank_Package_Send_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			NewPalyerPakeageData newPlayerPackageData = Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData;
			// When the flag is set, one RankReward is appended with no duplicate check. When it is
			// clear, nothing is removed.
			if (res.rankPackageCanReceive)
			{
				newPlayerPackageData.canReceiveRewardPackages.Add(new RankReward(string.Empty, string.Empty));
			}
		}
		// Sent for every errorCode.
		_mRewardPublisher.NotifyRewardCheck(res.errorCode);
	}



	/// <summary>
	/// 用户领取 军衔礼包
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_RECEIVE_RANK_PACKAGE_REQ, typeof(sg.GS2C_Receive_Rank_Package_Res))]
	public void ReceiveReceiveRankPackage(Packet pak)
	{
		// Reply to claiming the rank package.
		sg.GS2C_Receive_Rank_Package_Res res = (sg.GS2C_Receive_Rank_Package_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			// The rank reward dialog uses the DialogOkGoto style, unlike the OK-only diamond
			// dialog.
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((guiWindow) =>
			                                                        {
				var guiDialog = guiWindow as GUIDialog;
				guiDialog.SetTextAnchor(ETextAnchor.MiddleCenter, false);
				guiDialog.SetDialogType(EDialogType.RANK_REWARD);
			}, EDialogStyle.DialogOkGoto, null);
			// Removes only the first RankReward in the list. The break right after Remove ends the
			// foreach before the enumerator advances over the changed list, which would otherwise
			// throw InvalidOperationException.
			foreach (var t in Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages)
			{
				if (t.GetType() == typeof(RankReward))
				{
					Singleton<Globals>.Instance.MGUIDataManager.mNewPalyerPakeageData.canReceiveRewardPackages.Remove(t);
					break;
				}
			}
			GUIActivity guiActivity = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
			if (guiActivity != null)
			{
				// Disables the junxianlibao button when the activity window is open; the key must
				// exist in DictBtn.
				guiActivity.DictBtn[GUIActivity.BtnType.junxianlibao].btn.SetControlState(UIButton.CONTROL_STATE.DISABLED);
			}
		}
		// Sent for every errorCode.
		_mRewardPublisher.NotifyRewardReceive(res.errorCode);
	}
	#endregion
	#region 新活动系统


	/// <summary>
	/// 当前等级或活动分享礼包是否有效 返回？
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.GIFT_IS_HAS_REQ, typeof(sg.Gift_Is_Has_Res))]
	public void ReceiveHasGift(Packet pak)
	{
		sg.Gift_Is_Has_Res res = (sg.Gift_Is_Has_Res)pak.m_object;
	    
	}


	/// <summary>
	/// 领取礼包回执
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.GIFT_RECEIVE_REQ, typeof(sg.Gift_Receive_Res))]
	public void ReceiveReceiveGift(Packet pak)
	{
		// Shows the server-supplied giftExplain text as a center tip.
		sg.Gift_Receive_Res res = (sg.Gift_Receive_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			// Gift IDs found in forShowLongTimeList show their tip for 5 seconds instead of 1. The
			// early return calls NotifyRewardReceive first for those gifts.
			for (int i = 0; i < GUIActivity.forShowLongTimeList.Count; i++)
			{
				if (res.giftId == GUIActivity.forShowLongTimeList[i])
				{
					Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(res.giftExplain, 5.0f);
					_mRewardPublisher.NotifyRewardReceive(res.errorCode);
					return;
				}
			}
			
			// Gifts not in forShowLongTimeList show their tip for 1 second.
			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(res.giftExplain, 1.0f);
		}
		// Also reached when errorCode is not 10000, so listeners are notified on every reply.
		_mRewardPublisher.NotifyRewardReceive(res.errorCode);
	}


	/// <summary>
	/// 用户领取到新活动礼包
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.GIFT_HAVE_NEW_RES, typeof(sg.Gift_Have_New_Res))]
	public void ReceiveNewGift(Packet pak)
	{
		sg.Gift_Have_New_Res res = (sg.Gift_Have_New_Res)pak.m_object;
	    
	}

	#endregion
	#region 日常任务系统
	/// <summary>
	/// 点击加速（领取奖励）返回
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_TASKDAILY_ACCELERATE_REQ, typeof(sg.GS2C_TaskDaily_Accelerate_Res))]
	public void ReceiveTaskDailyAccelerate(Packet pak)
	{
		// Applies the daily task rewards, drops the task from tracking and plays the reward
		// effect.
		sg.GS2C_TaskDaily_Accelerate_Res res = (sg.GS2C_TaskDaily_Accelerate_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			//经验奖励
			PlayerData playerData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
			// currSelectFormationID -1 means no formation is selected. In that case no general
			// gains experience.
			if (playerData.currSelectFormationID != -1)
			{
				// MHoldFormationDataList is indexed with the selected formation ID.
				GameData.FormationData formation = playerData.MHoldFormationDataList[playerData.currSelectFormationID];
				// Every general in the formation gets the full rewardExp; it is not split.
				// Example: three ships with generals and rewardExp 100 give each general +100.
				// Position -1 and general ID -1 are skipped.
				foreach (var pos in formation._dictFormationLocationShip.Values)
				{
					if (pos != -1)
					{
						WarshipData warshipData = playerData.GetWarshipData(pos);
						if (warshipData != null && warshipData.WarshipGeneralID != -1)
						{
							playerData.UpdateGeneralExp(warshipData.WarshipGeneralID, res.rewardExp);
						}
					}
				}
			}
			
			//获得当前正在执行的任务
			for (int i = 0; i < Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Count; i++)
			{
				// Entries whose Task_ID matches the reply are removed, and UpdateTaskTrackView
				// then redraws tracking from the changed list.
				if (Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i].Task_ID == res.taskId)
				{
					Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Remove(Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i]);
				}
			}
			Singleton<Globals>.Instance.MTaskManager.UpdateTaskTrackView();
			// Resets the daily state only when the finished task is the current daily one. The
			// values -1, 0 and NO are the idle state that ReceiveTaskDailyGetRandom later
			// overwrites.
			if (Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId == res.taskId)
			{
				Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId = -1;
				Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mRandomPercent = 0;
				Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyState = TaskDailyData.DAILYTASKSTATE.NO;
			}
			// The window is refreshed so it shows the reset daily state.
			GUITaskDaily _GUITaskDaily = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskDaily>();
			_GUITaskDaily.UpdateData();
			
			// The drop entries are built inside the delegate passed to PlayTaskEffect, so nothing
			// is queued until it invokes the delegate; res is captured by the closure.
			Singleton<Globals>.Instance.M3DItemManager.PlayTaskEffect (false,delegate() {
				// Each reward type with an amount above zero adds one text entry of label plus
				// amount. Zero or negative amounts add nothing. Example: rewardExp 50 and
				// rewardMoney 0 queue only the experience line.
				if (res.rewardExp > 0)
				{
					GUISingleDrop.DropItem oneItem = new GUISingleDrop.DropItem();
					oneItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
					oneItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.EXP) + res.rewardExp;
					GUISingleDrop.dropItemList.Add(oneItem);
				}
				
				if (res.rewardMoney > 0)
				{
					GUISingleDrop.DropItem oneItem = new GUISingleDrop.DropItem();
					oneItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
					oneItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.MONEY) + res.rewardMoney;
					GUISingleDrop.dropItemList.Add(oneItem);
				}
				
				if (res.rewardIngot > 0)
				{
					GUISingleDrop.DropItem oneItem = new GUISingleDrop.DropItem();
					oneItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
					oneItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.INGOT) + res.rewardIngot;
					GUISingleDrop.dropItemList.Add(oneItem);
				}

				if (res.rewardOil > 0)
				{
					GUISingleDrop.DropItem oneItem = new GUISingleDrop.DropItem();
					oneItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
					oneItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.OIL) + res.rewardOil;
					GUISingleDrop.dropItemList.Add(oneItem);
				}
			

				// GUISingleDrop is created after every entry has been added to the static
				// dropItemList.
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUISingleDrop>((_gui) => {
					_gui.UpdateData();
				});
			});
			
			// The ingot tip is shown right away, outside the effect callback, in addition to the
			// ingot drop entry.
			if (res.rewardIngot > 0)
			{
				string str = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(22100015),res.rewardIngot);
				Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen+str,3.0f);
			}
		}
	}
	/// <summary>
	/// 领取完奖励
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.GS2C_TASKDAILY_COMPLETE_RES, typeof(sg.GS2C_TaskDaily_Complete_Res))]
	public void ReceiveTaskDailyComplete(Packet pak)
	{
		// Runs the same reward, tracking and effect steps as ReceiveTaskDailyAccelerate for the
		// pushed completion packet.
		sg.GS2C_TaskDaily_Complete_Res res = (sg.GS2C_TaskDaily_Complete_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			//经验奖励
			PlayerData playerData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
			// Each general in the selected formation gets the full rewardExp, as in the accelerate
			// handler.
			if (playerData.currSelectFormationID != -1)
			{
				GameData.FormationData formation = playerData.MHoldFormationDataList[playerData.currSelectFormationID];
				foreach (var pos in formation._dictFormationLocationShip.Values)
				{
					if (pos != -1)
					{
						WarshipData warshipData = playerData.GetWarshipData(pos);
						if (warshipData != null && warshipData.WarshipGeneralID != -1)
						{
							playerData.UpdateGeneralExp(warshipData.WarshipGeneralID, res.rewardExp);
						}
					}
				}
			}
			
			
			// Removes the completed task's entries before the track view is refreshed.
			for (int i = 0; i < Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Count; i++)
			{
				if (Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i].Task_ID == res.taskId)
				{
					Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Remove(Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i]);
				}
			}
			Singleton<Globals>.Instance.MTaskManager.UpdateTaskTrackView();
			// Clears the current daily task only when it matches the completed one.
			if (Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId == res.taskId)
			{
				Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId = -1;
				Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mRandomPercent = 0;
				Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyState = TaskDailyData.DAILYTASKSTATE.NO;
			}
			GUITaskDaily _GUITaskDaily = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskDaily>();
			// This handler refreshes the daily window only when it is open.
			if (_GUITaskDaily != null)
			{
				_GUITaskDaily.UpdateData();
			}
			
			// Drop entries are queued only when PlayTaskEffect invokes the delegate, then shown in
			// GUISingleDrop.
			Singleton<Globals>.Instance.M3DItemManager.PlayTaskEffect (false,delegate() {
				if (res.rewardExp > 0)
				{
					GUISingleDrop.DropItem oneItem = new GUISingleDrop.DropItem();
					oneItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
					oneItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.EXP) + res.rewardExp;
					GUISingleDrop.dropItemList.Add(oneItem);
				}
				
				if (res.rewardMoney > 0)
				{
					GUISingleDrop.DropItem oneItem = new GUISingleDrop.DropItem();
					oneItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
					oneItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.MONEY) + res.rewardMoney;
					GUISingleDrop.dropItemList.Add(oneItem);
				}
				
				if (res.rewardIngot > 0)
				{
					GUISingleDrop.DropItem oneItem = new GUISingleDrop.DropItem();
					oneItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
					oneItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.INGOT) + res.rewardIngot;
					GUISingleDrop.dropItemList.Add(oneItem);
				}

				if (res.rewardOil > 0)
				{
					GUISingleDrop.DropItem oneItem = new GUISingleDrop.DropItem();
					oneItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
					oneItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.OIL) + res.rewardOil;
					GUISingleDrop.dropItemList.Add(oneItem);
				}
			

				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUISingleDrop>((_gui) => {
					_gui.UpdateData();
				});
			});
			
			// The ingot tip appears immediately, independent of the effect callback.
			if (res.rewardIngot > 0)
			{
				string str = string.Format(Singleton<Globals>.Instance.MDataTableManager.GetWordText(22100015),res.rewardIngot);
				Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen+str,3.0f);
			}
		}
	}

	/// <summary>
	///	领取日常任务信息
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_TASKDAILY_GETLIST_REQ, typeof(sg.GS2C_TaskDaily_GetList_Res))]
	public void ReceiveTaskDailyGetList(Packet pak)
	{
		// Loads per-task percentage data, then asks for the running daily task.
		sg.GS2C_TaskDaily_GetList_Res res = (sg.GS2C_TaskDaily_GetList_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			for (int i = 0; i < res.tasks.Count; i++)
			{
				// Each reply task becomes one FanData holding its beginPercent, percent and
				// taskId.
				TaskDailyData.FanData oneFanData = new TaskDailyData.FanData();
				oneFanData.beginPercent = res.tasks[i].beginPercent;
				oneFanData.percent = res.tasks[i].percent;
				oneFanData.taskid = res.tasks[i].taskId;
				
				
				// Dictionary.Add throws ArgumentException if taskId is already a key, so a task ID
				// can enter mPercentageDic only once across replies.
				Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mPercentageDic.Add(oneFanData.taskid,oneFanData);
			}
			
			// Sent only after the loop has stored every task, and only for errorCode 10000.
			NetSender.Instance.RequestTaskDailyGetRunning();
		}
	}

	/// <summary>
	/// 得到随机日常任务
	/// </summary>
	/// <param name="pak"></param>
	[PacketHandlerAttribute(PacketOpcode.C2GS_TASKDAILY_GETRANDOM_REQ, typeof(sg.GS2C_TaskDaily_GetRandom_Res))]
	public void ReceiveTaskDailyGetRandom(Packet pak)
	{
		// Stores the randomly drawn daily task and may add it to the unfinished task list.
		sg.GS2C_TaskDaily_GetRandom_Res res = (sg.GS2C_TaskDaily_GetRandom_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mIsReward = res.isReward;
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mRewardExp = res.rewardExp;
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mRewardMoney = res.rewardMoney;
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mRewardOil = res.rewardOil;
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mRewardIngot = res.rewardIngot;
			// Remaining attempts are the maximum minus the accepted count. Example: maxNumber 10
			// and acceptNumber 3 give mLeftTimes 7.
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mLeftTimes = res.maxNumber - res.acceptNumber;
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId = res.taskId;
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mRandomPercent = res.randomPercent;
			// The state becomes ACCEPTED, which the accelerate and complete handlers reset to NO.
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyState = TaskDailyData.DAILYTASKSTATE.ACCEPTED;
			Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCompletedNumber = res.completedNumber;
			
			GUITaskDaily _GUITaskDaily = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskDaily>();
			// The pointer starts only after every daily field above has been written.
			_GUITaskDaily.StartRotatePointer();
			
			// isLet stays true only if the task is not already in the unfinished list and the
			// reply's isReward is false.
			bool isLet = true;
			for (int i = 0; i < Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Count; i++)
			{
				if(Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i].Task_ID == res.taskId)
				{
					isLet = false;
					break;
				}
			}
			if(res.isReward)
			{
				isLet = false;
			}
			if(isLet)
			{
				// The config is loaded only when the task will be added. It is used to look up
				// each unfinished task's category.
				TaskConfig taskConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<TaskConfig>();
				Dictionary<int,TaskConfig.TaskObject> _taskObject;
				taskConfig.GeTaskObjectList(out _taskObject);

				bool isHava = false;
				for (int i = 0; i < Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Count; i++)
				{
					TaskData unfinishedTask = Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i];
					// The indexer throws KeyNotFoundException if an unfinished task's ID is
					// missing from the config dictionary.
					if(_taskObject[unfinishedTask.Task_ID].Task_Category == 1)
					{
						isHava = true;
						break;
					}
				}
				TaskData oneTaskData = new TaskData();
				oneTaskData.Task_ID = res.taskId;
				oneTaskData.IsTaskDaily = true;
				// If any unfinished task has Task_Category 1, the daily task goes to index 1;
				// otherwise it is appended. Example: [A, B] with A in category 1 becomes [A,
				// daily, B]. isHava implies at least one entry, so index 1 is in range.
				if(isHava)
				{
					Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Insert(1,oneTaskData);
				}
				else
				{
					Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Add(oneTaskData);
				}
 
				// The tracking window is refreshed only when open and only when a task was added.
				GUITaskTrack _GUITaskTrack = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
				if (_GUITaskTrack != null)
				{
					_GUITaskTrack.UpdateData();
				}
			}

		}
	}
	#endregion
}
