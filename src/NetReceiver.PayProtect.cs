/*
 * Handles server packets for payments, items, the player role, docks, convoy escort,
 * treasure-island draws, mail, codes, activities and exploration, as methods of the partial
 * NetReceiver. Each handler carries a PacketHandlerAttribute that pairs an opcode with a message
 * type, and it casts pak.m_object to that type. Most handlers act only when errorCode is 10000.
 * Results go out two ways: cached game data such as ItemDataManager and MActorData is updated in
 * place, and GUI windows are either opened through MGUIManager.CreateWindow with a callback that
 * fills them, or fetched with GetGUIWindow and touched only if already open. Some handlers send
 * follow-up requests through NetSender, and the item handlers fill the static
 * GUISingleDrop.dropItemList, which the drop window reads in UpdateData.
 */
using sg;
using UnityEngine;

public partial class NetReceiver : Singleton<NetReceiver>
{
	/// <summary>
	/// Handles an order-status reply. With errorCode 10000, the order id is logged and payStatus
	/// picks the path: -1 and 2 both close the order, 2 also gives success feedback, and any other
	/// value, e.g. 0 or 1, leaves the order pending with nothing beyond the log.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PAY_GET_STATUS_REQ, typeof(sg.GS2C_Pay_Get_Status_Res))]
	public void ReceiveSearchOrderState(Packet pak)
	{
		sg.GS2C_Pay_Get_Status_Res gS2C_Pay_Get_Status_Res = (sg.GS2C_Pay_Get_Status_Res)pak.m_object;
		if (gS2C_Pay_Get_Status_Res.errorCode == 10000)
		{
			Debug.Log(new object[]
			{
				"[GUIVipStore]: ReceiveSearchOrderState orderId " + gS2C_Pay_Get_Status_Res.orderId
			});
			// Closing means the id leaves GUIVipStore's pending list and the publisher is told.
			// The code passed on is always 10000 here, because this block sits inside that check.
			if (gS2C_Pay_Get_Status_Res.payStatus == -1 || gS2C_Pay_Get_Status_Res.payStatus == 2)
			{
				GUIVipStore.RemovePendingOrderId(gS2C_Pay_Get_Status_Res.orderId);
				this._mPublisher.NotifyBuyCommodity(gS2C_Pay_Get_Status_Res.errorCode);
			}
			// This runs after the removal above, so by the time the gift request goes out the
			// order is no longer pending. The tip is word text 20900003 in pure green for 3
			// seconds, followed by the sell sound.
			if (gS2C_Pay_Get_Status_Res.payStatus == 2)
			{
				NetSender.Instance.RequestHasGift(null);
				string wordText = Globals.Instance.MDataTableManager.GetWordText(20900003, new string[0]);
				Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + wordText, 3f);
				Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Sell");
			}
		}
	}

	/// <summary>
	/// Same flow as ReceiveSearchOrderState for the Gfan status reply: the same payStatus cases,
	/// pending removal, publisher notice, gift request, tip and sound.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PAY_GET_GFAN_STATUS_REQ, typeof(sg.GS2C_Pay_Get_Gfan_Status_Res))]
	public void ReceiveGfanSearchOrderState(Packet pak)
	{
		sg.GS2C_Pay_Get_Gfan_Status_Res gS2C_Pay_Get_Gfan_Status_Res = (sg.GS2C_Pay_Get_Gfan_Status_Res)pak.m_object;
		if (gS2C_Pay_Get_Gfan_Status_Res.errorCode == 10000)
		{
			Debug.Log(new object[]
			{
				"[GUIVipStore]: ReceiveGfanSearchOrderState orderId " + gS2C_Pay_Get_Gfan_Status_Res.orderId
			});
			if (gS2C_Pay_Get_Gfan_Status_Res.payStatus == -1 || gS2C_Pay_Get_Gfan_Status_Res.payStatus == 2)
			{
				GUIVipStore.RemovePendingOrderId(gS2C_Pay_Get_Gfan_Status_Res.orderId);
				this._mPublisher.NotifyBuyCommodity(gS2C_Pay_Get_Gfan_Status_Res.errorCode);
			}
			if (gS2C_Pay_Get_Gfan_Status_Res.payStatus == 2)
			{
				NetSender.Instance.RequestHasGift(null);
				string wordText = Globals.Instance.MDataTableManager.GetWordText(20900003, new string[0]);
				Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + wordText, 3f);
				Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Sell");
			}
		}
	}

	/// <summary>
	/// Same flow again for the server-pushed status notify, so a pushed status of 2 closes the
	/// pending order just as a polled one does.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PAY_ND_SEND_STATUS_RES, typeof(sg.GS2C_Pay_Send_Status_Notify_Res))]
	public void ReceivePaySendStatusNotify(Packet pak)
	{
		sg.GS2C_Pay_Send_Status_Notify_Res gS2C_Pay_Send_Status_Notify_Res = (sg.GS2C_Pay_Send_Status_Notify_Res)pak.m_object;
		if (gS2C_Pay_Send_Status_Notify_Res.errorCode == 10000)
		{
			Debug.Log(new object[]
			{
				"[GUIVipStore]: ReceivePaySendStatusNotify orderId " + gS2C_Pay_Send_Status_Notify_Res.orderId
			});
			if (gS2C_Pay_Send_Status_Notify_Res.payStatus == -1 || gS2C_Pay_Send_Status_Notify_Res.payStatus == 2)
			{
				GUIVipStore.RemovePendingOrderId(gS2C_Pay_Send_Status_Notify_Res.orderId);
				this._mPublisher.NotifyBuyCommodity(gS2C_Pay_Send_Status_Notify_Res.errorCode);
			}
			if (gS2C_Pay_Send_Status_Notify_Res.payStatus == 2)
			{
				NetSender.Instance.RequestHasGift(null);
				string wordText = Globals.Instance.MDataTableManager.GetWordText(20900003, new string[0]);
				Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + wordText, 3f);
				Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Sell");
			}
		}
	}

	public void ReceivePayNotifyState(Packet pak)
	{
		sg.GS2C_Pay_Notify_Status_Res gS2C_Pay_Notify_Status_Res = (sg.GS2C_Pay_Notify_Status_Res)pak.m_object;
	}

	/// <summary>
	/// Applies every item pack to the item cache, then gives feedback chosen by reasonCode. The
	/// radar scan view is hidden first, before any pack is handled.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.G2CS_SEND_ITEM_PACK, typeof(sg.Send_Item_Pack))]
	public void ReceiveSendItemPack(Packet pak)
	{
		GUIRadarScan.Hide();
		sg.Send_Item_Pack send_Item_Pack = (sg.Send_Item_Pack)pak.m_object;
		foreach (Item_Pack current in send_Item_Pack.itemPackList)
		{
			// A new ItemSlotData is built for each pack and stored under its own slot type. This
			// happens before the checks below, so they read the updated MItemData.
			ItemSlotData itemSlotData = new ItemSlotData();
			itemSlotData.UpdateFromServerData(current);
			ItemDataManager.Instance.UpdateItemData(itemSlotData.SlotType, itemSlotData);
			// For reasonCode 4873, each expendable or ship-equip item opens its own yes dialog
			// showing its colored name. Items with null MItemData are skipped. For example, three
			// such items open three dialogs.
			if (send_Item_Pack.reasonCode == 4873 && itemSlotData.MItemData != null && (itemSlotData.MItemData.BasicData.MajorType == ItemMajorType.EXPENDABLE || itemSlotData.MItemData.BasicData.MajorType == ItemMajorType.SHIP_EQUIP))
			{
				string message = PackageUnit.GetItemDataNameColor(itemSlotData.MItemData) + itemSlotData.MItemData.BasicData.Name;
				GUIDialog.PopupYesDlg(message, null);
			}
			// For 4870, only packs of type 12 or 13 that have a playerItem add an icon, each with
			// count 1. For 5640, below, any pack with a playerItem adds one.
			if (send_Item_Pack.reasonCode == 4870)
			{
				if (current.packType == 13 || current.packType == 12)
				{
					if (current.playerItem != null)
					{
						GUISingleDrop.DropItem item = new GUISingleDrop.DropItem
						{
							type = GUISingleDrop.ItemType.ITEM_ICON,
							obj = current.playerItem.playerItemBase.itemId,
							num = 1
						};
						GUISingleDrop.dropItemList.Add(item);
					}
				}
			}
			if (send_Item_Pack.reasonCode == 5640 && current.playerItem != null)
			{
				GUISingleDrop.DropItem item2 = new GUISingleDrop.DropItem
				{
					type = GUISingleDrop.ItemType.ITEM_ICON,
					obj = current.playerItem.playerItemBase.itemId,
					num = 1
				};
				GUISingleDrop.dropItemList.Add(item2);
			}
		}
		// The drop window opens once, after the loop and only for 4870 or 5640, so it shows every
		// icon queued in this packet. If no pack qualified, it still opens with whatever the
		// shared list holds.
		if (send_Item_Pack.reasonCode == 4870 || send_Item_Pack.reasonCode == 5640)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUISingleDrop>(delegate(GUISingleDrop gui)
			{
				gui.UpdateData();
			});
		}
		Debug.Log(new object[]
		{
			"[NetReceiver]: ReceiveSendItemPack and the reasonCode is " + send_Item_Pack.reasonCode
		});
	}

	/// <summary>
	/// The role is applied only when its roleId matches the local actor's PlayerID, so role data
	/// for another id changes nothing. The reason code is logged either way.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.G2CS_SEND_PLAYER_ROLE, typeof(sg.Send_Player_Role))]
	public void ReceiveSendPlayerRole(Packet pak)
	{
		sg.Send_Player_Role send_Player_Role = (sg.Send_Player_Role)pak.m_object;
		PlayerData mActorData = Globals.Instance.MGameDataManager.MActorData;
		if (mActorData.PlayerID == send_Player_Role.playerRole.roleId)
		{
			mActorData.UpdateFromServerData(send_Player_Role.playerRole);
		}
		Debug.Log(new object[]
		{
			"[NetReceiver]: ReceiveSendPlayerRole and the reasonCode is " + send_Player_Role.reasonCode
		});
	}

	/// <summary>
	/// Merges each general into the actor data. An existing GeneralData with the same generalListId
	/// is filled in place; otherwise a new one is created, filled from the server data, and then
	/// handed to UpdateGeneralData.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.G2CS_SEND_ROLE_GENERAL, typeof(sg.Send_Role_General))]
	public void ReceiveSendRoleGeneral(Packet pak)
	{
		sg.Send_Role_General send_Role_General = (sg.Send_Role_General)pak.m_object;
		PlayerData mActorData = Globals.Instance.MGameDataManager.MActorData;
		foreach (sg.Role_General current in send_Role_General.roleGeneralList)
		{
			GeneralData generalData = mActorData.GetGeneralData(current.generalListId);
			if (generalData == null)
			{
				generalData = new GeneralData();
			}
			generalData.UpdateFromServerData(current);
			mActorData.UpdateGeneralData(generalData);
		}
		Debug.Log(new object[]
		{
			"[NetReceiver]: ReceiveSendRoleGeneral and the reasonCode is " + send_Role_General.reasonCode
		});
	}

	/// <summary>
	/// Merges warships into the actor data the same way as generals, keyed by roleWarShipId. With
	/// reasonCode 4873 it also steps the teaching flow and updates the new-card view.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.G2CS_SEND_ROLE_WARSHIP, typeof(sg.Send_Role_Warship))]
	public void ReceiveSendRoleShip(Packet pak)
	{
		sg.Send_Role_Warship send_Role_Warship = (sg.Send_Role_Warship)pak.m_object;
		if (send_Role_Warship.reasonCode == 4873)
		{
			// AAAA is called only when teach step "x20" lies strictly between 0 and 100; step 5
			// calls it, while 0 or 100 do not. This check runs once per packet, before the ship
			// loop.
			if (Globals.Instance.MTeachManager.NewGetTeachStep("x20") > 0 && Globals.Instance.MTeachManager.NewGetTeachStep("x20") < 100)
			{
				Globals.Instance.MTeachManager.AAAA();
			}
		}
		PlayerData mActorData = Globals.Instance.MGameDataManager.MActorData;
		foreach (sg.Role_WarShip current in send_Role_Warship.roleWarShipList)
		{
			WarshipData warshipData = mActorData.GetWarshipData(current.roleWarShipId);
			if (warshipData == null)
			{
				warshipData = new WarshipData();
			}
			warshipData.UpdateFromServerData(current);
			mActorData.UpdateWarshipData(warshipData);
			// For each ship under 4873, the label is word text 21600079, then the display color,
			// name, and type name with the roman level char in parentheses. The label and model go
			// to GUINewCard only if that window and its 3D view exist. With several ships, the
			// last one written stays shown.
			if (send_Role_Warship.reasonCode == 4873)
			{
				string wordText = Globals.Instance.MDataTableManager.GetWordText(21600079, new string[0]);
				string text = wordText + warshipData.GetDisplayColor() + warshipData.BasicData.Name + " (" + warshipData.BasicData.TypeName + " " + warshipData.BasicData.WarshipLevelRomeChar + ")";
				GUINewCard gUINewCard = Globals.Instance.MGUIManager.GetGUIWindow<GUINewCard>();
				// The null check on mShow3DTank uses Unity's overloaded comparison, so a destroyed
				// component also counts as null.
				if (gUINewCard != null && null != gUINewCard.mShow3DTank)
				{
					gUINewCard.mShow3DTank.SetLable(text);
					gUINewCard.mShow3DTank.Set3DTank(warshipData.BasicData.ModelName);
				}
			}
		}
		Debug.Log(new object[]
		{
			"[NetReceiver]: ReceiveSendRoleShip and the reasonCode is " + send_Role_Warship.reasonCode
		});
	}

	/// <summary>
	/// Opens or reuses GUIShipProduce and passes it the whole response through the captured res.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Ship_Blueprint_Engineer_Draw_Req, typeof(sg.Ship_Blueprint_Engineer_Draw_Res))]
	public void ReceiveShipBlueprintEngineerDraw(Packet pak)
	{
		sg.Ship_Blueprint_Engineer_Draw_Res res = (sg.Ship_Blueprint_Engineer_Draw_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIShipProduce>(delegate(GUIShipProduce gui)
			{
				gui.UpadateEngineerData(res);
			});
		}
	}

	/// <summary>
	/// The cooldown reply triggers only UpdateData; none of its fields are read here.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Ship_Blueprint_Engineer_Get_Cd_Time_Req, typeof(sg.Ship_Blueprint_Engineer_Get_Cd_Time_Res))]
	public void ReceiveShipBlueprintEngineerGetCdTime(Packet pak)
	{
		sg.Ship_Blueprint_Engineer_Get_Cd_Time_Res ship_Blueprint_Engineer_Get_Cd_Time_Res = (sg.Ship_Blueprint_Engineer_Get_Cd_Time_Res)pak.m_object;
		if (ship_Blueprint_Engineer_Get_Cd_Time_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIShipProduce>(delegate(GUIShipProduce gui)
			{
				gui.UpdateData();
			});
		}
	}

	/// <summary>
	/// With errorCode 10000, the dock view shows warship index 0. If the dock window is open, pkCD
	/// is cast to int and passed to it as the cooldown.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Player_Dock_Req, typeof(sg.Player_Dock_Res))]
	public void ReceivePlayerDockRes(Packet pak)
	{
		sg.Player_Dock_Res player_Dock_Res = (sg.Player_Dock_Res)pak.m_object;
		if (player_Dock_Res.errorCode == 10000)
		{
			Singleton<GameStatusManager>.Instance.MPlayerDockStatus.ShowPlayerWarship(0);
			GUIPlayerDock gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIPlayerDock>();
			if (gUIWindow != null)
			{
				gUIWindow.UpDateCdTime((int)player_Dock_Res.pkCD);
			}
		}
	}

	/// <summary>
	/// The chest refresh runs only while the game state is GAME_STATE_PLAYER_DOCK, so a reply that
	/// arrives after leaving the dock does nothing.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Player_Dock_Chest_Num_Req, typeof(sg.Player_Dock_Chest_Num_Res))]
	public void ReceivePlayerDockChestInfo(Packet pak)
	{
		sg.Player_Dock_Chest_Num_Res player_Dock_Chest_Num_Res = (sg.Player_Dock_Chest_Num_Res)pak.m_object;
		if (player_Dock_Chest_Num_Res.errorCode == 10000 && Singleton<GameStatusManager>.Instance.GetStatus() == GameState.GAME_STATE_PLAYER_DOCK)
		{
			Singleton<GameStatusManager>.Instance.MPlayerDockStatus.RefreshChest();
		}
	}

	/// <summary>
	/// A claimed chest is surfaced through the temp pack popup check; this response's own fields
	/// are not read.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Player_Dock_Chest_Get_Req, typeof(sg.Player_Dock_Chest_Get_Res))]
	public void ReceivePlayerDockChestGetRes(Packet pak)
	{
		sg.Player_Dock_Chest_Get_Res player_Dock_Chest_Get_Res = (sg.Player_Dock_Chest_Get_Res)pak.m_object;
		if (player_Dock_Chest_Get_Res.errorCode == 10000)
		{
			GUITempPack.CheckTempPackToPopup();
		}
	}

	/// <summary>
	/// Opens GUIPlayerShort with no callback, so nothing from the response is passed to it.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Player_Short_Info_Req, typeof(sg.Player_Short_Info_Res))]
	public void ReceivePlayerShortInfo(Packet pak)
	{
		sg.Player_Short_Info_Res player_Short_Info_Res = (sg.Player_Short_Info_Res)pak.m_object;
		if (player_Short_Info_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIPlayerShort>(null);
		}
	}

	/// <summary>
	/// The bulletin window opens only when the list has at least one bulletin. An empty list with
	/// code 10000 shows nothing.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_BulletinBoard_Get_List_Req, typeof(sg.GS2C_BulletinBoard_Get_List_Res))]
	public void ReceiveSystemBulletin(Packet pak)
	{
		sg.GS2C_BulletinBoard_Get_List_Res res = (sg.GS2C_BulletinBoard_Get_List_Res)pak.m_object;
		if (res.errorCode == 10000 && res.bulletins.Count > 0)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUISystemBb>(delegate(GUISystemBb bb)
			{
				bb.ShowBoardInfo(res);
			});
		}
	}

	/// <summary>
	/// The convoy handlers from here on open or reuse GUIConvoy and call its method of the same
	/// name. None of them passes the response object to the window.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Protect_List_Req, typeof(sg.Protect_List_Res))]
	public void Protect_List_Res(Packet pak)
	{
		sg.Protect_List_Res protect_List_Res = (sg.Protect_List_Res)pak.m_object;
		if (protect_List_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIConvoy>(delegate(GUIConvoy gui)
			{
				gui.Protect_List_Res();
			});
		}
	}

	[PacketHandlerAttribute(PacketOpcode.Protect_Promote_Req, typeof(sg.Protect_Promote_Res))]
	public void Protect_Promote_Res(Packet pak)
	{
		sg.Protect_Promote_Res res = (sg.Protect_Promote_Res)pak.m_object;
		Globals.Instance.MGUIManager.CreateWindow<GUIConvoy>(delegate(GUIConvoy gui)
		{
			gui.Protect_Promote_Res();
		});
	}

	[PacketHandlerAttribute(PacketOpcode.Protect_Report_Req, typeof(sg.Protect_Report_Res))]
	public void Protect_Report_Res(Packet pak)
	{
		sg.Protect_Report_Res protect_Report_Res = (sg.Protect_Report_Res)pak.m_object;
		if (protect_Report_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIConvoy>(delegate(GUIConvoy gui)
			{
				gui.Protect_Report_Res();
			});
		}
	}

	[PacketHandlerAttribute(PacketOpcode.Protect_Start_Req, typeof(sg.Protect_Start_Res))]
	public void Protect_Start_Res(Packet pak)
	{
		sg.Protect_Start_Res protect_Start_Res = (sg.Protect_Start_Res)pak.m_object;
		if (protect_Start_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIConvoy>(delegate(GUIConvoy gui)
			{
				gui.Protect_Start_Res();
			});
		}
	}

	[PacketHandlerAttribute(PacketOpcode.Protect_End_Req, typeof(sg.Protect_End_Res))]
	public void Protect_End_Res(Packet pak)
	{
		sg.Protect_End_Res protect_End_Res = (sg.Protect_End_Res)pak.m_object;
		if (protect_End_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIConvoy>(delegate(GUIConvoy gui)
			{
				gui.Protect_End_Res();
			});
		}
	}

	[PacketHandlerAttribute(PacketOpcode.Protect_OwnStatus_Req, typeof(sg.Protect_OwnStatus_Res))]
	public void Protect_OwnStatus_Res(Packet pak)
	{
		sg.Protect_OwnStatus_Res protect_OwnStatus_Res = (sg.Protect_OwnStatus_Res)pak.m_object;
		if (protect_OwnStatus_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIConvoy>(delegate(GUIConvoy gui)
			{
				gui.Protect_OwnStatus_Res();
			});
		}
	}

	[PacketHandlerAttribute(PacketOpcode.Protect_Rob_Req, typeof(sg.Protect_Rob_Res))]
	public void Protect_Rob_Res(Packet pak)
	{
		sg.Protect_Rob_Res protect_Rob_Res = (sg.Protect_Rob_Res)pak.m_object;
	}

	/// <summary>
	/// With errorCode 10000, the activity window is closed if open, and then own-status is
	/// requested. That reply, through Protect_OwnStatus_Res above, opens GUIConvoy.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Protect_Reward_Req, typeof(sg.Protect_Reward_Res))]
	public void Protect_Reward_Res(Packet pak)
	{
		sg.Protect_Reward_Res protect_Reward_Res = (sg.Protect_Reward_Res)pak.m_object;
		if (protect_Reward_Res.errorCode == 10000)
		{
			GUIActivity gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
			if (gUIWindow != null)
			{
				gUIWindow.Close();
			}
			NetSender.Instance.Protect_OwnStatus_Req();
		}
	}

	/// <summary>
	/// Unlike the convoy handlers above, this one and Protect_Check_Res only update GUIConvoy when
	/// it is already open; they never create it.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Protect_Promote_Money_Req, typeof(sg.Protect_Promote_Money_Res))]
	public void Protect_Promote_Money_Res(Packet pak)
	{
		sg.Protect_Promote_Money_Res protect_Promote_Money_Res = (sg.Protect_Promote_Money_Res)pak.m_object;
		if (protect_Promote_Money_Res.errorCode == 10000)
		{
			GUIConvoy gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIConvoy>();
			if (gUIWindow != null)
			{
				gUIWindow.Protect_Promote_Money_Res();
			}
		}
	}

	[PacketHandlerAttribute(PacketOpcode.Protect_Check_Req, typeof(sg.Protect_Check_Res))]
	public void Protect_Check_Res(Packet pak)
	{
		sg.Protect_Check_Res protect_Check_Res = (sg.Protect_Check_Res)pak.m_object;
		if (protect_Check_Res.errorCode == 10000)
		{
			GUIConvoy gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIConvoy>();
			if (gUIWindow != null)
			{
				gUIWindow.Protect_Check_Res();
			}
		}
	}

	/// <summary>
	/// Opens the treasure-island window. Inside its callback the activity window is closed first,
	/// then CreateUI builds the panel.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_TreasureIsland_Initial_Req, typeof(sg.GS2C_TreasureIsland_Initial_Res))]
	public void GS2C_TreasureIsland_Initial_Res(Packet pak)
	{
		sg.GS2C_TreasureIsland_Initial_Res gS2C_TreasureIsland_Initial_Res = (sg.GS2C_TreasureIsland_Initial_Res)pak.m_object;
		if (gS2C_TreasureIsland_Initial_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIJinYin>(delegate(GUIJinYin gui)
			{
				GUIActivity gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
				if (gUIWindow != null)
				{
					gUIWindow.Close();
				}
				gui.CreateUI();
			});
		}
	}

	/// <summary>
	/// With code 10000, the result is shown only if GUIJinYin is still open; the bool test on the
	/// window fails when it is gone.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_TreasureIsland_Lottery_Req, typeof(sg.GS2C_TreasureIsland_Lottery_Res))]
	public void GS2C_TreasureIsland_Lottery_Res(Packet pak)
	{
		sg.GS2C_TreasureIsland_Lottery_Res gS2C_TreasureIsland_Lottery_Res = (sg.GS2C_TreasureIsland_Lottery_Res)pak.m_object;
		if (gS2C_TreasureIsland_Lottery_Res.errorCode == 10000)
		{
			GUIJinYin gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIJinYin>();
			if (gUIWindow)
			{
				gUIWindow.CreateResult();
			}
		}
		else
		{
			// A refused draw brings no result, so the panel's draw is released.
			GUIJinYin gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIJinYin>();
			if (gUIWindow)
			{
				gUIWindow.CancelDraw();
			}
		}
	}

	/// <summary>
	/// Adds one icon per showItemInfo entry with that entry's own itemNum, then always opens the
	/// drop window, even for an empty list. For example, entries with counts 3 and 1 add two icons
	/// showing 3 and 1.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Send_Show_Item_Info, typeof(sg.Send_Show_Item_Info))]
	public void Send_Show_Item_Info(Packet pak)
	{
		sg.Send_Show_Item_Info send_Show_Item_Info = (sg.Send_Show_Item_Info)pak.m_object;
		for (int i = 0; i < send_Show_Item_Info.showItemInfo.Count; i++)
		{
			GUISingleDrop.DropItem item = new GUISingleDrop.DropItem
			{
				type = GUISingleDrop.ItemType.ITEM_ICON,
				obj = send_Show_Item_Info.showItemInfo[i].itemId,
				num = send_Show_Item_Info.showItemInfo[i].itemNum
			};
			GUISingleDrop.dropItemList.Add(item);
		}
		Globals.Instance.MGUIManager.CreateWindow<GUISingleDrop>(delegate(GUISingleDrop gui)
		{
			gui.UpdateData();
		});
	}

	/// <summary>
	/// errorCode is not checked here. The drink button is disabled when giveBeerAvailable is 0 and
	/// enabled for any other value, e.g. 1 or 2.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.DRINK_BEER_INITIAL_REQ, typeof(sg.GS2C_DrinkBeer_Initial_Res))]
	public void DRINK_BEER_INITIAL_RES(Packet pak)
	{
		sg.GS2C_DrinkBeer_Initial_Res res = (sg.GS2C_DrinkBeer_Initial_Res)pak.m_object;
		Globals.Instance.MGUIManager.CreateWindow<GUIBeer>(delegate(GUIBeer gui)
		{
			if (res.giveBeerAvailable == 0)
			{
				gui.SetDrinkBtnEnable(false);
			}
			else
			{
				gui.SetDrinkBtnEnable(true);
			}
		});
	}

	/// <summary>
	/// Every drink reply disables the button, whatever the response holds.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.DRINK_BEER_REQ, typeof(sg.GS2C_DrinkBeer_Res))]
	public void DRINK_BEER_RES(Packet pak)
	{
		sg.GS2C_DrinkBeer_Res gS2C_DrinkBeer_Res = (sg.GS2C_DrinkBeer_Res)pak.m_object;
		Globals.Instance.MGUIManager.CreateWindow<GUIBeer>(delegate(GUIBeer gui)
		{
			gui.SetDrinkBtnEnable(false);
		});
	}

	[PacketHandlerAttribute(PacketOpcode.PAY_COMFIRM_ORDER_REQ, typeof(sg.Pay_Comfirm_Order_Res))]
	public void PayConfirmOrder(Packet pak)
	{
		sg.Pay_Comfirm_Order_Res pay_Comfirm_Order_Res = (sg.Pay_Comfirm_Order_Res)pak.m_object;
	}

	/// <summary>
	/// With code 10000, playerID is stored as text in chinaMobileDeviceID and logged, and then the
	/// login challenge starts with the saved login name and password. Code 10030 shows one fixed
	/// tip, and every other code shows another, each for 2 seconds, with no retry.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.REGISTER_REQ, typeof(sg.LS2C_Account_Register_Res))]
	public void ChinaMobileRegisterRes(Packet pak)
	{
		sg.LS2C_Account_Register_Res lS2C_Account_Register_Res = (sg.LS2C_Account_Register_Res)pak.m_object;
		if (lS2C_Account_Register_Res.errorCode == 10000)
		{
			// Appending string.Empty turns the id into a string.
			GameDefines.chinaMobileDeviceID = lS2C_Account_Register_Res.playerID + string.Empty;
			Debug.Log(new object[]
			{
				lS2C_Account_Register_Res.playerID
			});
			Globals.Instance.MLSNetManager.RequestLoginChallenge(GameDefines.Setting_LoginName, GameDefines.Setting_LoginPass);
		}
		else if (lS2C_Account_Register_Res.errorCode == 10030)
		{
			Globals.Instance.MGUIManager.ShowSimpleCenterTips("用户名已存在", 2f);
		}
		else
		{
			Globals.Instance.MGUIManager.ShowSimpleCenterTips("注册出错", 2f);
		}
	}

	/// <summary>
	/// Same success path as registration. Any other code, 10030 included, shows one fixed 2-second
	/// tip.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.LOGIN_REQ, typeof(sg.LS2C_Account_Login_Res))]
	public void ChinaMobileLoginRes(Packet pak)
	{
		sg.LS2C_Account_Login_Res lS2C_Account_Login_Res = (sg.LS2C_Account_Login_Res)pak.m_object;
		if (lS2C_Account_Login_Res.errorCode == 10000)
		{
			GameDefines.chinaMobileDeviceID = lS2C_Account_Login_Res.playerID + string.Empty;
			Globals.Instance.MLSNetManager.RequestLoginChallenge(GameDefines.Setting_LoginName, GameDefines.Setting_LoginPass);
		}
		else
		{
			Globals.Instance.MGUIManager.ShowSimpleCenterTips("用户名或密码错误", 2f);
		}
	}

	[PacketHandlerAttribute(PacketOpcode.EQUIPMENT_BATCH_REINFORCE_INFO_REQ, typeof(sg.Equipment_Batch_Reinforce_Info_Res))]
	public void ReceiveBatchReinforceInfo(Packet pak)
	{
		sg.Equipment_Batch_Reinforce_Info_Res equipment_Batch_Reinforce_Info_Res = (sg.Equipment_Batch_Reinforce_Info_Res)pak.m_object;
	}

	[PacketHandlerAttribute(PacketOpcode.EQUIPMENT_BATCH_REINFORCE_REQ, typeof(sg.Equipment_Batch_Reinforce_Res))]
	public void ReceiveBatchReinforce(Packet pak)
	{
		sg.Equipment_Batch_Reinforce_Res equipment_Batch_Reinforce_Res = (sg.Equipment_Batch_Reinforce_Res)pak.m_object;
	}

	/// <summary>
	/// Logs the mail count and passes the whole list response to GUIMail, opening the window if
	/// needed.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.MAIL_GET_LIST_REQ, typeof(sg.GS2C_Mail_Get_List_Res))]
	public void GS2C_Mail_Get_List_Res(Packet pak)
	{
		sg.GS2C_Mail_Get_List_Res res = (sg.GS2C_Mail_Get_List_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			Debug.Log(new object[]
			{
				"res.mails.Count : " + res.mails.Count
			});
			Globals.Instance.MGUIManager.CreateWindow<GUIMail>(delegate(GUIMail gui)
			{
				gui.UpdateData(res);
			});
		}
	}

	/// <summary>
	/// The mail body is shown only in an already open GUIMail, which then asks for the list again.
	/// That reply returns through GS2C_Mail_Get_List_Res to refresh the window. If GUIMail is
	/// closed, no list request is sent.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.MAIL_GET_CONTENT_REQ, typeof(sg.GS2C_Mail_Get_Content_Res))]
	public void GS2C_Mail_Get_Content_Res(Packet pak)
	{
		sg.GS2C_Mail_Get_Content_Res gS2C_Mail_Get_Content_Res = (sg.GS2C_Mail_Get_Content_Res)pak.m_object;
		if (gS2C_Mail_Get_Content_Res.errorCode == 10000)
		{
			Debug.Log(new object[]
			{
				"GS2C_Mail_Get_Content_Res mailId : " + gS2C_Mail_Get_Content_Res.mailId
			});
			GUIMail gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIMail>();
			if (gUIWindow != null)
			{
				gUIWindow.ShowMailContent(gS2C_Mail_Get_Content_Res);
				NetSender.Instance.C2GS_Mail_Get_List_Req();
			}
		}
	}

	/// <summary>
	/// After a gift is claimed, the mail list is requested again so the window can refresh, and a
	/// fixed green tip shows for 4 seconds.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.MAIL_RECEIVE_GIFT_REQ, typeof(sg.GS2C_Mail_Receive_Gift_Res))]
	public void GS2C_Mail_Receive_Gift_Res(Packet pak)
	{
		sg.GS2C_Mail_Receive_Gift_Res gS2C_Mail_Receive_Gift_Res = (sg.GS2C_Mail_Receive_Gift_Res)pak.m_object;
		if (gS2C_Mail_Receive_Gift_Res.errorCode == 10000)
		{
			Debug.Log(new object[]
			{
				"GS2C_Mail_Receive_Gift_Res mailId : "
			});
			NetSender.Instance.C2GS_Mail_Get_List_Req();
			string text = "领取成功，请去背包查收。";
			Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + text, 4f);
		}
	}

	/// <summary>
	/// With code 10000, a fixed green tip shows for 4 seconds and the code-entry view is hidden.
	/// With any other code, the view stays and nothing is shown.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_Code_Exchange, typeof(sg.GS2C_Code_Exchange_Res))]
	public void GS2C_Code_Exchange_Res(Packet pak)
	{
		sg.GS2C_Code_Exchange_Res gS2C_Code_Exchange_Res = (sg.GS2C_Code_Exchange_Res)pak.m_object;
		if (gS2C_Code_Exchange_Res.errorCode == 10000)
		{
			string text = "兑换成功，请去邮件查收。";
			Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + text, 4f);
			DuiHuanMa.Hide();
		}
	}

	[PacketHandlerAttribute(PacketOpcode.ACTIVITY_GET_CONTENT_RES, typeof(sg.GS2C_Activity_Get_Content_Res))]
	public void GS2C_Activity_Get_Content_Res(Packet pak)
	{
		sg.GS2C_Activity_Get_Content_Res gS2C_Activity_Get_Content_Res = (sg.GS2C_Activity_Get_Content_Res)pak.m_object;
	}

	[PacketHandlerAttribute(PacketOpcode.ACTIVITY_GET_LIST_RES, typeof(sg.GS2C_Activity_Get_List_Res))]
	public void GS2C_Activity_Get_List_Res(Packet pak)
	{
		sg.GS2C_Activity_Get_List_Res gS2C_Activity_Get_List_Res = (sg.GS2C_Activity_Get_List_Res)pak.m_object;
	}

	/// <summary>
	/// Shows a fixed 3-second tip; no activity data is stored.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.ACTIVITY_NOTIFY_REVEIVE_RES, typeof(sg.GS2C_Activity_Notify_Receive_Res))]
	public void GS2C_Activity_Notify_Receive_Res(Packet pak)
	{
		sg.GS2C_Activity_Notify_Receive_Res gS2C_Activity_Notify_Receive_Res = (sg.GS2C_Activity_Notify_Receive_Res)pak.m_object;
		if (gS2C_Activity_Notify_Receive_Res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.ShowSimpleCenterTips("您的运营活动礼包已达成,请去主界面精彩活动界面领取", 3f);
		}
	}

	[PacketHandlerAttribute(PacketOpcode.ACTIVITY_REVEIVE_RES, typeof(sg.GS2C_Activity_Receive_Res))]
	public void GS2C_Activity_Receive_Res(Packet pak)
	{
		sg.GS2C_Activity_Receive_Res gS2C_Activity_Receive_Res = (sg.GS2C_Activity_Receive_Res)pak.m_object;
	}

	/// <summary>
	/// With code 10000, the current and farthest explore ids and the refresh count are set on
	/// GUIExploration before UpdateFirstData runs on the drop data. The activity window is then
	/// closed inside the same callback.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.Explore_Start_Req, typeof(sg.Explore_Start_Res))]
	public void Explore_Start_Res(Packet pak)
	{
		sg.Explore_Start_Res res = (sg.Explore_Start_Res)pak.m_object;
		if (res.errorCode == 10000)
		{
			Globals.Instance.MGUIManager.CreateWindow<GUIExploration>(delegate(GUIExploration gui)
			{
				gui.currExplorationID = res.currentExploreId;
				gui.farestExplorationID = res.farthestExploreId;
				gui.refreshCount = res.refreshCount;
				gui.UpdateFirstData(res.exploreFall);
				GUIActivity gUIWindow = Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
				if (gUIWindow != null)
				{
					gUIWindow.Close();
				}
			});
		}
	}
}
