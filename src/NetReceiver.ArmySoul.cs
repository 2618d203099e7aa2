/*
 * Handles server replies for oil buying, chat channels, system notices, the army-soul treasure
 * map, friends and factions, each method bound to an opcode and reply type by PacketHandler and
 * casting pak.m_object to that type. Most handlers check errorCode, copy reply fields into shared
 * state on Singleton<Globals> (the JunHun manager or the game data manager), then refresh an open
 * window or create one. Some send further requests through NetSender: an empty map reply asks for
 * a map to be opened, and map and dig replies ask for the system prompt list, whose handler fills
 * SysPromptInfos and refreshes the flash window. Windows fetched with GetGUIWindow may not be
 * open, so refreshes are skipped when they are null.
 */
using System;
using System.CodeDom;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using sg;

using Object = UnityEngine.Object;

/// <summary>
/// CLASS  NetReceiver
/// 处理client端网络通知的逻辑
/// ReceiveXXX为收自服务器的数据的处理
/// </summary>
public partial class NetReceiver : Singleton<NetReceiver>
{
	/***********************buy oil prompt***********************/
	[PacketHandler(PacketOpcode.BUY_OIL_PRICE, typeof(GS2C_Buy_Oil_How_Much_Res))]
	public void ReceiveBuyOilPrice(Packet pak)
	{
		GS2C_Buy_Oil_How_Much_Res res = (GS2C_Buy_Oil_How_Much_Res)pak.m_object;

		// Only a success reply shows the confirm dialog. Any other code is written to the log, so
		// the player sees nothing.
		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(
				(gui) =>
				{
					gui.SetTextAnchor(ETextAnchor.MiddleCenter);
					// The quoted ingot cost is the only dialog argument, boxed as an int for the
					// BUY_OIL_INGOT text.
					gui.SetDialogType(EDialogType.BUY_OIL_INGOT, new object[] { (int)res.costIngot });
				},
				EDialogStyle.DialogOkCancel,
				() =>
				{
					// On OK, the same costIngot the server quoted is sent back with the purchase
					// request. Cancel sends nothing.
					NetSender.Instance.RequestBuyOil((int)res.costIngot);
				});
		}
		else
		{
			Debug.Log("Error!!! ErrorCode = " + res.errorCode + " in NetReceiver::ReceivePlayerFeedback.");
		}
	}

	[PacketHandler(PacketOpcode.GS2C_NOTIFY_SEND_RES, typeof(GS2C_Notify_Send_Res))]
	public void ReceiveChatWorldNotify(Packet pak)
	{
		GS2C_Notify_Send_Res res = (GS2C_Notify_Send_Res)pak.m_object;
		GUIMainTank mMainTank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
		// ChatBuffered lives on the main tank window, so a message that arrives while that window
		// is not open is dropped rather than kept.
		if (mMainTank != null)
		{
			mMainTank.ChatBuffered(GUIChat.ChannelStyle.e_worldChannel, res.roleId, res.roleName, res.message, res.deviceModel);
		}
	}

	[PacketHandler(PacketOpcode.C2GS_CHAT_CAMP_REQ, typeof(GS2C_Chat_Camp_Res))]
	public void ReceiveChatCampNotify(Packet pak)
	{
		GS2C_Chat_Camp_Res res = (GS2C_Chat_Camp_Res)pak.m_object;
		GUIMainTank mMainTank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
		if (mMainTank != null)
		{
			mMainTank.ChatBuffered(GUIChat.ChannelStyle.e_campChanel, res.roleId, res.roleName, res.message, res.deviceModel);
		}
	}

	[PacketHandler(PacketOpcode.C2GS_CHAT_FACTION_REQ, typeof(GS2C_Chat_Faction_Res))]
	public void ReceiveChatArmyGroupNotify(Packet pak)
	{
		GS2C_Chat_Faction_Res res = (GS2C_Chat_Faction_Res)pak.m_object;
		GUIMainTank mMainTank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
		if (mMainTank != null)
		{	
			// This reply's role id is not passed on; 0 is given in its place.
			mMainTank.ChatBuffered(GUIChat.ChannelStyle.e_armygroupChanel, 0, res.roleName, res.message, res.deviceModel);
		}
	}

	[PacketHandler(PacketOpcode.GS2C_CHAT_CAMP_STATUS_RES, typeof(GS2C_Chat_Camp_Status_Res))]
	public void ReceiveChatArmyGroupStatus(Packet pak)
	{
	}

	[PacketHandler(PacketOpcode.C2GS_CHAT_FACTION_STATUS_RES, typeof(GS2C_Chat_Faction_Status_Res))]
	public void ReceiveChatCampStatus(Packet pak)
	{
	}
	[PacketHandler(PacketOpcode.C2GS_Friend_Chat_Req, typeof(GS2C_Friend_Chat_Res))]
	public void ReceiveFriendChatNotify(Packet pak)
	{
	}
	[PacketHandler(PacketOpcode.C2GS_NOTIFY_ADD_REQ, typeof(GS2C_Notify_Add_Res))]
	public void ReceiveChatAddNotify(Packet pak)
	{
	}

	[PacketHandler(PacketOpcode.GS2C_Notify_System_Send_Res, typeof(GS2C_Notify_System_Send_Res))]
	public void ReceiveSystemNotify(Packet pak)
	{
		GS2C_Notify_System_Send_Res res = (GS2C_Notify_System_Send_Res)pak.m_object;
		// A null or empty message is skipped. Otherwise GUIChat parses it before it is added to
		// the scrolling notice text.
		if (res.message != null && res.message.Length > 0)
		{
			SystemNotifyText.AddMessage(GUIChat.ParseSystemNotifyMessage(res.message));
		}
	}

	/*******about Junhunzhi********/
	[PacketHandler(PacketOpcode.CS2G_OPEN_TREASURE_MAP_REQ, typeof(GS2C_ArmySoul_Create_Map_Res))]
	public void ReceiveOpenTreasureMap(Packet pak)
	{
		GS2C_ArmySoul_Create_Map_Res res = (GS2C_ArmySoul_Create_Map_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// On success the map counters are reset for a fresh map before the list of findable
			// souls is rebuilt from res.souls.
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount = res.createNumber;
			// A new map restores the dig count to the stored free-dig count and zeroes the next
			// ingot cost until a later dig reply sets it.
			Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount = Singleton<Globals>.Instance.MJunHunManager.FreeDigCount;
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapBuyRemainCount = res.buyRemainderNumber;
			Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot = 0;
			// The map grids are rebuilt as unknown before the findable list is filled, so no old
			// dig results stay on screen.
			Singleton<Globals>.Instance.MJunHunManager.BuildUnkndownTreasureMapDatas();
			Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Clear();
			// The loop orders souls into three rising tiers, not a full sort. With rarities
			// 2,5,3,1 the result is 5,2,3,1. Both 2 and 5 reach the front tier, 3 starts the
			// second tier at index firstPos=2, and 1 starts the third at firstPos+secondPos=3.
			int maxLevel = 0;
			int secondLevel = 0;
			int thirdLevel = 0;
			int firstPos = 0;
			int secondPos = 0;
			// Findable souls are numbered from TREASURE_MAP_MAX_GRIDS upward, so their slot
			// indices never overlap the map grid indices below that value.
			int gridPos = JunHunManager.TREASURE_MAP_MAX_GRIDS;
			foreach (BI_ArmySoul_Mes current in res.souls)
			{
				ItemSlotData junhunData = new ItemSlotData();
				junhunData.UpdateFromServerData(gridPos++, current);

				// Because the test is >=, a soul equal to the current top level also goes to index
				// 0. Entries in the front tier therefore end up in reverse arrival order.
				if(junhunData.MItemData.BasicData.RarityLevel >= maxLevel)
				{
					maxLevel = junhunData.MItemData.BasicData.RarityLevel;
					Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(0, junhunData);
					++firstPos;
					continue;
				}

				// secondLevel is checked only after a soul fails the top test. Insert at firstPos
				// puts it just after every front-tier entry.
				if(junhunData.MItemData.BasicData.RarityLevel >= secondLevel)
				{
					secondLevel = junhunData.MItemData.BasicData.RarityLevel;
					Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(firstPos, junhunData);
					++secondPos;
					continue;
				}

				// Third-tier entries go after the first two tiers. Their count is not tracked, so
				// each new one lands before earlier third-tier entries.
				if(junhunData.MItemData.BasicData.RarityLevel >= thirdLevel)
				{
					thirdLevel = junhunData.MItemData.BasicData.RarityLevel;
					Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(firstPos + secondPos, junhunData);
					continue;
				}

				// A soul below all three running levels is appended in arrival order.
				Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Add(junhunData);
			}
			// The prompt request is made inside the creation callback. The window therefore exists
			// when the prompt reply looks it up to refresh.
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIJunHunFlash>(
				(gui) =>
				{
					gui.SetVisible(true);
					gui.UpdateData();
					NetSender.Instance.RequestJunHunGetSystemPrompt();
				});
		}
		else
		{
			// On failure the window still opens and shows whatever the manager already holds, but
			// no prompt request is sent.
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIJunHunFlash>(
				(gui) =>
				{
					gui.SetVisible(true);
					gui.UpdateData();
				});
		}
	}

	[PacketHandler(PacketOpcode.CS2G_JUNHUN_GET_OPERATE_DATA_REQ, typeof(GS2C_ArmySoul_Get_Map_Info_Res))]
	public void ReceiveJunHunGetOperateData(Packet pak)
	{
		GS2C_ArmySoul_Get_Map_Info_Res res = (GS2C_ArmySoul_Get_Map_Info_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// Every counter in the reply is copied into the manager before either branch, so both
			// branches see the same totals.
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount = res.createdNumber;
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapFreeCount = res.freeMapNumber;
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapBuyRemainCount = res.buyRemainderNumber;
			Singleton<Globals>.Instance.MJunHunManager.FreeDigCount = res.freeGrubNumber;
			Singleton<Globals>.Instance.MJunHunManager.GrubNumber = res.grubNumber;
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapPrice = res.consumeMoney;
			// Dig count is free digs minus digs already used, floored at zero. For example, 5 free
			// and 7 used gives -2, which is stored as 0.
			Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount = res.freeGrubNumber - res.grubNumber;
            if (Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount < 0)
            {
                Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount = 0;
            }
			Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot = res.nextBuyGrubConsumeIngot;
			Singleton<Globals>.Instance.MJunHunManager.AdvancedMapConsumeIngot = res.advancedMapConsumeIngot;
			int mapCreateCount = res.createdNumber;

			// No map on the server yet, so a new map is requested and no window is created here.
			if (res.mapSouls.Count == 0)
			{
				NetSender.Instance.RequestOpenTreasureMap();
			}
			else
			{
				// gridPos is not reset between the two loops. With 3 map souls they get 0,1,2, and
				// the first findable soul continues at 3.
				int gridPos = 0;
				Singleton<Globals>.Instance.MJunHunManager.CurrentTreasureMapItemDatas.Clear();
				foreach (var current in res.mapSouls)
				{    
					ItemSlotData treasureMapItemData = new ItemSlotData();
					treasureMapItemData.UpdateFromServerData(gridPos++, current);
					// Only map entries are tagged JUNHUN_TREASURE_MAP; findable souls keep
					// whatever slot type UpdateFromServerData gives them.
					treasureMapItemData.SlotType = ItemSlotType.JUNHUN_TREASURE_MAP;
					Singleton<Globals>.Instance.MJunHunManager.CurrentTreasureMapItemDatas.Add(treasureMapItemData);
				}
				int maxLevel = 0;
				int secondLevel = 0;
				int thirdLevel = 0;
				int firstPos = 0;
				int secondPos = 0;
				// Same three-tier ordering as in ReceiveOpenTreasureMap, rebuilt from an empty
				// list.
				Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Clear();
				foreach (var current in res.souls)
				{
					ItemSlotData junhunData = new ItemSlotData();
					junhunData.UpdateFromServerData(gridPos++, current);

					if(junhunData.MItemData.BasicData.RarityLevel >= maxLevel)
					{
						maxLevel = junhunData.MItemData.BasicData.RarityLevel;
						Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(0, junhunData);
						++firstPos;
						continue;
					}

					if(junhunData.MItemData.BasicData.RarityLevel >= secondLevel)
					{
						secondLevel = junhunData.MItemData.BasicData.RarityLevel;
						Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(firstPos, junhunData);
						++secondPos;
						continue;
					}

					if(junhunData.MItemData.BasicData.RarityLevel >= thirdLevel)
					{
						thirdLevel = junhunData.MItemData.BasicData.RarityLevel;
						Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(firstPos + secondPos, junhunData);
						continue;
					}

					Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Add(junhunData);
				}
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIJunHunFlash>(
					(gui) =>
					{
						gui.SetVisible(true);
						gui.UpdateData();
						NetSender.Instance.RequestJunHunGetSystemPrompt();
					});
			}
		}
	}

	[PacketHandler(PacketOpcode.CS2G_JUNHUN_GRUB_REQ, typeof(GS2C_ArmySoul_Grub_Res))]
	public void ReceiveJunHunGrub(Packet pak)
	{
		GS2C_ArmySoul_Grub_Res res = (GS2C_ArmySoul_Grub_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			bool isBuy = res.isBuy;
			int consumeIngot = res.consumeIngot;
			Singleton<Globals>.Instance.MJunHunManager.GrubNumber = res.grubNumber;
			// The server's remaining free count replaces the dig count directly rather than being
			// recomputed from the grub numbers.
			Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount = res.freeRemainderNumber;
			Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot = res.nextBuyGrubConsumeIngot;
			ItemSlotData grubBagItem = new ItemSlotData();
			// The reply's serialNumber is used as the slot index, so UpdateTreasureMapData can
			// place the dug soul on the grid it came from.
			grubBagItem.UpdateFromServerData(res.serialNumber, res.soul);
			Singleton<Globals>.Instance.MJunHunManager.UpdateTreasureMapData(grubBagItem);

			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHunFlash>();
			if (gui != null)
			{
				gui.UpdateData();
				// UpateItemEffect runs after UpdateData, so the effect plays on the refreshed
				// grid.
				gui.UpateItemEffect(grubBagItem);
			}

			// The prompt list is requested even when the flash window is closed; its handler then
			// only stores the list.
			NetSender.Instance.RequestJunHunGetSystemPrompt();

			// 自动打开界面
			if (GUITempPack.CheckTempPackToPopup())
			{
				var jhGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHun>();
				if(jhGui != null)
				{
					jhGui.Close();
				}

				if(gui != null)
				{
					gui.Close();
				}
			}
		}
	}

	[PacketHandler(PacketOpcode.CS2G_BUY_TREASURE_MAP_REQ, typeof(GS2C_ArmySoul_Buy_Map_Res))]
	public void ReceiveBuyTreasureMap(Packet pak)
	{
		GS2C_ArmySoul_Buy_Map_Res res = (GS2C_ArmySoul_Buy_Map_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// A map purchase changes only the remaining buy count and price. DefaultSetting then
			// resets the flash window's display.
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapBuyRemainCount = res.buyRemainderNumber;
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapPrice = res.consumeMoney;
			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHunFlash>();
			if (gui != null)
			{
				gui.DefaultSetting();
			}
		}
	}

	[PacketHandler(PacketOpcode.CS2G_JUNHUN_GET_SYSTEM_PROMPT_REQ, typeof(GS2C_ArmySoul_Get_Grub_Top_Res))]
	public void ReceiveJunHunGetSystemPrompt(Packet pak)
	{
		GS2C_ArmySoul_Get_Grub_Top_Res res = (GS2C_ArmySoul_Get_Grub_Top_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// The list is cleared and rebuilt, so it holds exactly the entries of the latest
			// reply, in reply order.
			Singleton<Globals>.Instance.MJunHunManager.SysPromptInfos.Clear();
			foreach (var current in res.groubTop)
			{
				Singleton<Globals>.Instance.MJunHunManager.SysPromptInfos.Add(new JunHunManager.SysPromptInfo(current.roleId, current.rarityLevel, current.roleName, current.soulName, current.grubTime));
			}
			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHunFlash>();
			if (gui != null)
			{
				gui.UpdateSystemPrompts();
			}
		}
	}

	[PacketHandler(PacketOpcode.CS2G_JUNHUN_SWALLOW_REQ, typeof(GS2C_ArmySoul_Swallow_Res))]
	public void ReceiveJunHunSwallow(Packet pak)
	{
		GS2C_ArmySoul_Swallow_Res res = (GS2C_ArmySoul_Swallow_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// A successful swallow writes no manager state here; it only refreshes the army-soul
			// window if it is open.
			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHun>();
			if (gui != null)
			{
				gui.UpdateData();
			}
		}
	}

    [PacketHandler(PacketOpcode.Pack_General_Change_ArmySoul_Req, typeof(Pack_General_Change_ArmySoul_Res))]
    public void ReceivePackGeneralChangeArmySoul(Packet pak)
    {
        Pack_General_Change_ArmySoul_Res res = (Pack_General_Change_ArmySoul_Res)pak.m_object;

        if (res.errorCode == ErrorCode.TIPS__SUCCESS)
        {
			// Changing a general's army soul likewise only refreshes the open army-soul window on
			// success.
			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHun>();
			if (gui != null)
			{
				gui.UpdateData();
			}
        }
    }

	[PacketHandler(PacketOpcode.CS2G_JUNHUN_ONEKEY_SWALLOW_REQ, typeof(GS2C_ArmySoul_Composite_Res))]
	public void ReceiveJunHunOneKeySwallow(Packet pak)
	{
		GS2C_ArmySoul_Composite_Res res = (GS2C_ArmySoul_Composite_Res)pak.m_object;
		
		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHun>();
			if (gui != null)
			{
				gui.UpdateData();
			}
		}
	}

    [PacketHandler(PacketOpcode.CS2G_JUNHUN_UNINSTALL_EQUIP_REQ, typeof(GS2C_ArmySoul_Batch_Grub_Res))]
	public void GS2C_ArmySoul_Batch_Grub_Res(Packet pak)
	{
		GS2C_ArmySoul_Batch_Grub_Res res = (GS2C_ArmySoul_Batch_Grub_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			int consumeIngot = res.consumeIngot;
			Singleton<Globals>.Instance.MJunHunManager.GrubNumber = res.grubNumber;
			Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount = res.freeRemainderNumber;
			Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot = res.nextBuyGrubConsumeIngot;
			// Each dig in the batch is applied in reply order, with its own serialNumber as the
			// slot index, the same way as a single dig.
			for (int i = 0; i < res.grubInfos.Count; i++)
			{
				Debug.Log("grubInfos[" + i + "].soul.soulId" + res.grubInfos[i].soul.soulId);
				GS2C_ArmySoul_Batch_Grub_Res.GrubInfo grub = res.grubInfos[i];
				ItemSlotData grubBagItem = new ItemSlotData();
				grubBagItem.UpdateFromServerData(grub.serialNumber, grub.soul);
				Singleton<Globals>.Instance.MJunHunManager.UpdateTreasureMapData(grubBagItem);
			}

			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHunFlash>();
			if (gui != null)
			{
				gui.UpdateData();
			}

			// As after a single dig, the prompt list is requested whether or not the flash window
			// is open.
			NetSender.Instance.RequestJunHunGetSystemPrompt();

			// 自动打开界面
			if (GUITempPack.CheckTempPackToPopup())
			{
				var jhGui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIJunHun>();
				if(jhGui != null)
				{
					jhGui.Close();
				}

				if(gui != null)
				{
					gui.Close();
				}
			}
		}
	}

	[PacketHandler(PacketOpcode.C2GS_ArmySoul_Create_Advanced_Map_Req, typeof(GS2C_ArmySoul_Create_Advanced_Map_Res))]
	public void GS2C_ArmySoul_Create_Advanced_Map_Res(Packet pak)
	{
		GS2C_ArmySoul_Create_Advanced_Map_Res res = (GS2C_ArmySoul_Create_Advanced_Map_Res)pak.m_object;
		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// An advanced map resets state the same way as a normal new map. Souls get the same
			// tiered ordering and slot numbers from TREASURE_MAP_MAX_GRIDS.
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapCreateCount = res.createNumber;
			Singleton<Globals>.Instance.MJunHunManager.CurrentDigCount = Singleton<Globals>.Instance.MJunHunManager.FreeDigCount;
			Singleton<Globals>.Instance.MJunHunManager.TreasureMapBuyRemainCount = res.buyRemainderNumber;
			Singleton<Globals>.Instance.MJunHunManager.NextConsumeIngot = 0;
			Singleton<Globals>.Instance.MJunHunManager.BuildUnkndownTreasureMapDatas();
			Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Clear();
			int maxLevel = 0;
			int secondLevel = 0;
			int thirdLevel = 0;
			int firstPos = 0;
			int secondPos = 0;
			int gridPos = JunHunManager.TREASURE_MAP_MAX_GRIDS;
			foreach (BI_ArmySoul_Mes current in res.souls)
			{
				ItemSlotData junhunData = new ItemSlotData();
				junhunData.UpdateFromServerData(gridPos++, current);

				if(junhunData.MItemData.BasicData.RarityLevel >= maxLevel)
				{
					maxLevel = junhunData.MItemData.BasicData.RarityLevel;
					Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(0, junhunData);
					++firstPos;
					continue;
				}

				if(junhunData.MItemData.BasicData.RarityLevel >= secondLevel)
				{
					secondLevel = junhunData.MItemData.BasicData.RarityLevel;
					Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(firstPos, junhunData);
					++secondPos;
					continue;
				}

				if(junhunData.MItemData.BasicData.RarityLevel >= thirdLevel)
				{
					thirdLevel = junhunData.MItemData.BasicData.RarityLevel;
					Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Insert(firstPos + secondPos, junhunData);
					continue;
				}

				Singleton<Globals>.Instance.MJunHunManager.CurrentCanbeFoundJunhunDatas.Add(junhunData);
			}
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIJunHunFlash>(
				(gui) =>
				{
					gui.SetVisible(true);
					gui.UpdateData();
					NetSender.Instance.RequestJunHunGetSystemPrompt();
				});
		}
		else
		{
			// On failure the window opens with existing data and no prompt request.
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIJunHunFlash>(
				(gui) =>
				{
					gui.SetVisible(true);
					gui.UpdateData();
				});
		}
	}

	[PacketHandler(PacketOpcode.C2GS_ArmySoul_Get_Batch_Grub_Info_Req, typeof(GS2C_ArmySoul_Get_Batch_Grub_Info_Res))]
	public void GS2C_ArmySoul_Get_Batch_Grub_Info_Res(Packet pak)
	{
		GS2C_ArmySoul_Get_Batch_Grub_Info_Res res = (GS2C_ArmySoul_Get_Batch_Grub_Info_Res)pak.m_object;
		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			Debug.Log("res.consumeIngot = " + res.consumeIngot);
			string textFormat = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23700037);
			// The batch cost is wrapped in colour tags and placed into the localized format text.
			string text = string.Format(textFormat, GUIFontColor.Color13H + res.consumeIngot + GUIFontColor.NewColorEnd);
			
			// Only a Yes sends the batch dig request. The batch reply is then handled by the
			// method above.
			GUIDialog.PopupYesNoDlg(text, EDialogType.JUNHUN_ONEKEYWA, () =>
			{
				NetSender.Instance.C2GS_ArmySoul_Batch_Grub_Req();
			});
		}
	}

	[PacketHandler(PacketOpcode.C2GS_Friend_List_Req, typeof(GS2C_Friend_List_Res))]
	public void ReceiveFriendList(Packet pak)
	{
		GS2C_Friend_List_Res res = (GS2C_Friend_List_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// The list is stored even when the friend window is closed, so it is current when the
			// window opens later.
			Singleton<Globals>.Instance.MGameDataManager.SetFriendDataList(res.friendRes);
			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIFriend>();
			if(gui != null)
			{
				gui.UpdateData(true);
			}
		}
	}

	[PacketHandler(PacketOpcode.C2GS_Add_Friend_Req, typeof(GS2C_Add_Friend_Res))]
	public void ReceiveAddFriendReq(Packet pak)
	{
		GS2C_Add_Friend_Res res = (GS2C_Add_Friend_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(23500017,3.0f);
			// The new friend is not added locally; the whole list is requested again instead.
			NetSender.Instance.RequestFriendList();
		}
	}

	[PacketHandler(PacketOpcode.C2GS_Delete_Friend_Req, typeof(GS2C_Delete_Friend_Res))]
	public void ReceiveDeleteFriendReq(Packet pak)
	{
		GS2C_Delete_Friend_Res res = (GS2C_Delete_Friend_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// CreateWindow is used here, so the friend window is opened if needed before the
			// deleted entry is removed from it.
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFriend>((gui) =>
			{
				gui.DeleteFriendItem(res.roleId);
			});

			List<Friend_Res> friendDataList = Singleton<Globals>.Instance.MGameDataManager.GetFriendDataList();
			// The break is required: removing from a List inside foreach would make the next step
			// of the loop throw. Only the first entry with that roleId is removed.
			foreach(Friend_Res friendData in friendDataList)
			{
				if(friendData.roleId == res.roleId)
				{
					friendDataList.Remove(friendData);
					break;
				}
			}

			Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(23500018,3.0f);
		}
	}

	[PacketHandler(PacketOpcode.C2GS_Nearby_Friend_List_Req, typeof(GS2C_Nearby_Friend_List_Res))]
	public void ReceiveNearbyPlayerReq(Packet pak)
	{
		GS2C_Nearby_Friend_List_Res res = (GS2C_Nearby_Friend_List_Res)pak.m_object;

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			// Nearby players are stored first. The window then refreshes in non-friend mode at the
			// reply's offset.
			Singleton<Globals>.Instance.MGameDataManager.SetNearbyPlayerDataList(res.friendRes);
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIFriend>((gui) =>
			{
				gui.UpdateData(false, res.offset);
			});
		}
	}

    /// <summary>
    /// 收到好友聊天推送消息1002
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandler(PacketOpcode.GS2C_Friend_Chat_Notify_Res, typeof(GS2C_Friend_Chat_Notify_Res))]
    public void ReceiveFriendChatNotifyRes(Packet pak)
    {
        GS2C_Friend_Chat_Notify_Res res = (GS2C_Friend_Chat_Notify_Res)pak.m_object;
		GUIMainTank mMainTank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
		if (mMainTank != null)
		{
			// Personal chat passes 0 as the role id and uses Admiral_Name as the sender name.
			mMainTank.ChatBuffered(GUIChat.ChannelStyle.e_personalChannel, 0, res.Admiral_Name,res.message,res.deviceModel);
		}
    }

	[PacketHandler(PacketOpcode.FACTION_MEMBER_INFO_REQ, typeof(Faction_Member_Info_Res))]
	public void ReceiveFactionMemberInfo(Packet pak)
	{
		Faction_Member_Info_Res res = (Faction_Member_Info_Res)pak.m_object;
		GUIMainTank tank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
		// A pending join flag on the main tank sends this reply to JoinSociatyRes instead,
		// whatever its errorCode. The flag is cleared so only one reply is diverted.
		if(tank != null && tank.isJoinSociaty)
		{
			tank.isJoinSociaty = false;
			tank.JoinSociatyRes(res);

			return;
		}

		if (res.errorCode == ErrorCode.TIPS__SUCCESS)
		{
			var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			// Group and member data are stored before any window work, so SetBaseData and
			// SetTitleData read the new values.
			Singleton<Globals>.Instance.MGameDataManager.SetGroupData(res.factionMember.faction);
			Singleton<Globals>.Instance.MGameDataManager.SetMemberData(res.factionMember);
			if(gui == null)
			{
				Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIArmyGroupInfo>((t_gui) =>
				{
					t_gui.SetBaseData();
					t_gui.SetTitleData();
				});
			}
			else
			{
				Singleton<Globals>.Instance.MGameDataManager.SetMemberData(res.factionMember);
				gui.SetBaseData();
				gui.SetTitleData();
			}

		}
		else
		{
			// Any error opens the faction list window instead of the member info window.
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIArmyGroup>((t_gui) =>
			{
			});
		}
	}

	[PacketHandler(PacketOpcode.FACTION_GET_ALL_FACTION_REQ, typeof(Faction_Get_All_Faction_Res))]
	public void ReceiveFactionGetAllFaction(Packet pak)
	{
		Faction_Get_All_Faction_Res res = (Faction_Get_All_Faction_Res)pak.m_object;
		// The list is stored even when the faction window is closed, and nothing else happens in
		// that case.
		Singleton<Globals>.Instance.MGameDataManager.SetGroupListData(res.faction);
		GUIArmyGroup gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>();
		if (gui == null)
		{
			return;
		}
		gui.SetFactionId(res.factionId);
		gui.UpdateData();
		gui._mIsRefreshNewItem = true;
		// The no-results dialog appears only when the list is empty and the window's _mIsClear
		// flag is set.
		if (res.faction.Count == 0 && gui._mIsClear)
		{
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(
				(dlg) =>
				{
					dlg.SetDialogType(EDialogType.SEARCH_NULL,new object[0]);
					dlg.SetTextAnchor(ETextAnchor.MiddleLeft);
				},
				EDialogStyle.DialogOk);
		}
		
	}

}
