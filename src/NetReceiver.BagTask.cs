/*
 * Turns server responses about generals, rank, formations, shop and bag items, the temporary bag
 * and tasks into client-side state and UI updates. Most handlers carry a PacketHandler attribute
 * with an opcode and the expected response type, cast pak.m_object to that type, and act on
 * success only when errorCode equals GS2CErrorCode.OK. Item responses share one path: build an
 * ItemSlotData, fill it from the server entry, then store it in ItemDataManager.Instance under its
 * own slot type. The general, formation and bag list handlers also ping an open GUILoading window,
 * and the task handlers rewrite MTaskManager's unfinished and finished lists in place. Other parts
 * of the game learn of changes through _mPublisher notifications and windows fetched from
 * MGUIManager.
 */
using UnityEngine;
using System.Collections.Generic;
using sg;
using System;

/// <summary>
/// 客户端接收网络发送过来的数据包并填充
/// </summary>
public partial class NetReceiver : Singleton<NetReceiver>
{
    /// <summary> 舰队数据列表 </summary>
    [PacketHandler(PacketOpcode.C2GS_GENERAL_INFO_REQ, typeof(General_Info_Res))]
    public void ReceiveGeneralInfoList(Packet pak)
    {
        // The as-cast gives null for any other object type, and the next line reads errorCode
        // directly, so this handler relies on m_object being a General_Info_Res.
        General_Info_Res response = pak.m_object as General_Info_Res;

        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            PlayerData fs = Globals.Instance.MGameDataManager.MActorData;
            // Clearing first makes the response replace the whole general list, so a general
            // missing from the response no longer exists on the client.
            fs.ClearGeneralDatas();

            foreach (var general in response.roleGeneral)
            {
                // Each server entry gets a fresh GeneralData, filled by UpdateFromServerData
                // before UpdateGeneralData stores it on the player.
                GeneralData generalData = new GeneralData();
                generalData.UpdateFromServerData(general);
                fs.UpdateGeneralData(generalData);
            }

            // The loading window is notified only when it is currently open; a later resend of
            // this list updates the data without touching it.
            GUILoading guiLoading = Globals.Instance.MGUIManager.GetGUIWindow<GUILoading>();
            if (null != guiLoading)
            {
                guiLoading.NotifyLoadingAdd();
            }
            // Must stay after the loop, because GetHighestLevelGeneral reads the list that was
            // just rebuilt.
            TalkingDataGA.UpdateLevel(Globals.Instance.MGameDataManager.MActorData.GetHighestLevelGeneral());
        }
    }

    /// <summary> 军衔等级 </summary>
    [PacketHandler(PacketOpcode.C2GS_RANK_INFO_REQ, typeof(GS2C_Rank_Info_Res))]
    public void ReceiveRankInfo(Packet pak)
    {
        GS2C_Rank_Info_Res packet = pak.m_object as GS2C_Rank_Info_Res;
        if (packet.errorCode == (Int32)GS2CErrorCode.OK)
        {
            // RankLevel is set before LoadRankData so the load sees the new level; the feat and
            // skill fields are assigned after it, so the server's values are what remain on
            // RankData.
            Globals.Instance.MGameDataManager.MActorData.RankData.RankLevel = packet.rank;
            Globals.Instance.MGameDataManager.MActorData.RankData.LoadRankData();
            Globals.Instance.MGameDataManager.MActorData.RankData.CurrentRankFeat = packet.currentFeat;
            Globals.Instance.MGameDataManager.MActorData.RankData.MaxRankFeat = packet.rankFeat;
            Globals.Instance.MGameDataManager.MActorData.RankData.RankSkillLogicID = packet.skillId;
            Globals.Instance.MGameDataManager.MActorData.RankData.HoldRankSkill_bak_1st = packet.skill_bak_1st;
            Globals.Instance.MGameDataManager.MActorData.RankData.HoldRankSkill_bak_2nd = packet.skill_bak_2nd;

            // The rank window is opened only after the rank data is filled, and InitInfo(false)
            // runs in the creation callback once the window exists.
            Globals.Instance.MGUIManager.CreateWindow<GUIRank>(delegate(GUIRank gui)
            {
                gui.InitInfo(false);
            });
        }
        else
        {
            // A failed rank response changes no data and opens no window; it is only logged.
            Debug.Log("Error!!! ErrorCode = " + packet.errorCode + " in NetReceiver::ReceiveRankInfo.");
        }
    }

    /// <summary> 通知改变军衔技能 </summary>
    [PacketHandler(PacketOpcode.C2GS_SKILL_CHANGE_INFO_REQ, typeof(GS2C_Skill_Change_Res))]
    public void ReceiveSkillChange(Packet pak)
    {
        GS2C_Skill_Change_Res packet = pak.m_object as GS2C_Skill_Change_Res;
        if (packet.errorCode == (Int32)GS2CErrorCode.OK)
        {
            // The change result reaches the UI only if the rank window is open; otherwise it is
            // dropped, and this handler stores nothing itself.
            GUIRank guiRank = Globals.Instance.MGUIManager.GetGUIWindow<GUIRank>();
            if(null != guiRank)
            {
                guiRank.ResponseChangeSkill(packet.changeResult);
            }
        }
    }

    #region Formation
    /// <summary> 舰队阵型列表 </summary>
    [PacketHandler(PacketOpcode.C2GS_FORMATION_GETROLEFORMATIONLIST_REQ, typeof(Formation_GetRoleFormationList_Res))]
    public void ReceiveFormationListData(Packet pak)
    {
        Formation_GetRoleFormationList_Res response = pak.m_object as Formation_GetRoleFormationList_Res;
        // The numbered logs 1 to 8 mark how far the handler got through its steps.
        Debug.Log("GS2C_FORMATION_GETROLEFORMATIONLIST_RES : " + 1);
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            Debug.Log("GS2C_FORMATION_GETROLEFORMATIONLIST_RES : " + 2);
            // The held formation list is cleared and then refilled entry by entry, so the response
            // fully replaces it.
            Globals.Instance.MGameDataManager.MActorData.MHoldFormationDataList.Clear();
            Debug.Log("GS2C_FORMATION_GETROLEFORMATIONLIST_RES : " + 3);

            foreach (var formation in response.roleFormationList)
            {
                Debug.Log("GS2C_FORMATION_GETROLEFORMATIONLIST_RES : " + 4);
                Globals.Instance.MGameDataManager.MActorData.UpdateFormationData(formation);
                Debug.Log("GS2C_FORMATION_GETROLEFORMATIONLIST_RES : " + 5);
            }
            Debug.Log("GS2C_FORMATION_GETROLEFORMATIONLIST_RES : " + 6);

            GUILoading guiLoading = Globals.Instance.MGUIManager.GetGUIWindow<GUILoading>();
            if (null != guiLoading)
            {
                Debug.Log("GS2C_FORMATION_GETROLEFORMATIONLIST_RES : " + 7);
                guiLoading.NotifyLoadingAdd();
            }
            Debug.Log("GS2C_FORMATION_GETROLEFORMATIONLIST_RES : " + 8);
        }
    }

    /// <summary> 更改阵型 </summary>
    [PacketHandler(PacketOpcode.C2GS_FORMATION_CHANGE_WARSHIP_REQ, typeof(Formation_ChangeWarship_Res))]
    public void ReceiveFormationChangeWarship(Packet pak)
    {
        Formation_ChangeWarship_Res response = pak.m_object as Formation_ChangeWarship_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            Globals.Instance.MGameDataManager.MActorData.UpdateFormationData(response.roleFormation);
            // On success the window gets -1 with true; on failure it gets the server error code
            // with false, and no formation data is changed.
            Globals.Instance.MGUIManager.GetGUIWindow<GUIFormation>().ResponseFormationShipChange(-1, true);
            
            // The publisher is told only after both the stored formation and the window are
            // updated.
            _mPublisher.NotifyFormationChange(response.errorCode);
        }
        else
        {
            Globals.Instance.MGUIManager.GetGUIWindow<GUIFormation>().ResponseFormationShipChange(response.errorCode, false);
        }
    }

    /// <summary> 应用阵型 </summary>
    [PacketHandler(PacketOpcode.C2GS_FORMATION_START_USING_REQ, typeof(Formation_StartUsing_Res))]
    public void ReceiveFormationStartUsing(Packet pak)
    {
        Formation_StartUsing_Res response = pak.m_object as Formation_StartUsing_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            // The server returns the formation that is now in use, and it is merged into the held
            // list before the window is told.
            Globals.Instance.MGameDataManager.MActorData.UpdateFormationData(response.roleFormation);
            Globals.Instance.MGUIManager.GetGUIWindow<GUIFormation>().ResponseFormationUsingOK(-1, true);

            _mPublisher.NotifyFormationApply(response.errorCode);
            // A centered tip, taken by its text id, is shown for the given duration after a
            // successful apply.
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(20800030, 3f);
        }
        else
        {
            Globals.Instance.MGUIManager.GetGUIWindow<GUIFormation>().ResponseFormationUsingOK(response.errorCode, false);
        }
    }

    /// <summary> 更新阵型 </summary>
    [PacketHandler(PacketOpcode.GS2C_FORMATION_UPDATE_RES, typeof(Send_Role_Formation))]
    public void ReceiveFormationUpdate(Packet pak)
    {
        // This push has no errorCode check and does not clear the list: each sent formation is
        // merged in, and formations not in the message stay as they were.
        Send_Role_Formation response = pak.m_object as Send_Role_Formation;

        foreach (var formation in response.roleFormationList)
        {
            Globals.Instance.MGameDataManager.MActorData.UpdateFormationData(formation);
        }
    }
    #endregion

    #region Item Store
    /// <summary> 商店与背包信息 </summary>
    [PacketHandler(PacketOpcode.C2GS_GET_SHOP_INFO, typeof(Item_Store_Get_All_Res))]
    public void ReceiveShopInfo(Packet pak)
    {
        Item_Store_Get_All_Res response = pak.m_object as Item_Store_Get_All_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            // Every returned pack is stored under the slot type the server gave it, and only then
            // is the shop window created and told to UpdateData.
            foreach (var m in response.itemPackList)
            {
                ItemSlotData pack = new ItemSlotData();
                pack.UpdateFromServerData(m);
                ItemDataManager.Instance.UpdateItemData(pack.SlotType, pack);
            }

            Globals.Instance.MGUIManager.CreateWindow<GUINewShop>(delegate(GUINewShop gui)
            {
                gui.UpdateData();
            });
        }
    }

    /// <summary> 背包信息 </summary>
    /// <remarks>应该在开始就请求, 目前用来判断游戏进程</remarks>
    [PacketHandler(PacketOpcode.C2GS_GET_BAG_INFO, typeof(Pack_Get_All_Pack_Res))]
    public void ReceivePackInfo(Packet pak)
    {
        // Same storing path as the shop response; here it counts as a step of the loading
        // sequence.
        Pack_Get_All_Pack_Res response = pak.m_object as Pack_Get_All_Pack_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            foreach (var n in response.itemPackList)
            {
                ItemSlotData pack = new ItemSlotData();
                pack.UpdateFromServerData(n);
                ItemDataManager.Instance.UpdateItemData(pack.SlotType, pack);
            }

            GUILoading guiLoading = Globals.Instance.MGUIManager.GetGUIWindow<GUILoading>();
            if (null != guiLoading)
            {
                guiLoading.NotifyLoadingAdd();
            }
        }
    }


    /// <summary> 购买物品信息 </summary>
    [PacketHandler(PacketOpcode.C2GS_BUY_ITEM, typeof(Item_Store_Buy_Item_Res))]
    public void ReceiveBuyItem(Packet pak)
    {
        // Hidden before the result is checked, so it closes whether or not the purchase succeeded.
        GUIRadarScan.Hide();

        Item_Store_Buy_Item_Res response = pak.m_object as Item_Store_Buy_Item_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            // The tip, sound and publisher notice sit inside this loop, so a purchase that returns
            // two slot entries shows the tip and plays the sound twice, and a response with no
            // entries shows nothing.
            foreach (var m in response.ItemPackList)
            {
                ItemSlotData pack = new ItemSlotData();
                pack.UpdateFromServerData(m);
                ItemDataManager.Instance.UpdateItemData(pack.SlotType, pack);

                string purchaseSuccessText = Globals.Instance.MDataTableManager.GetWordText(20900003);
                Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + purchaseSuccessText, 3f);
                Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Sell");
                _mPublisher.NotifyUpdatePackageItem(response.errorCode, null);
            }
        }
    }
    #endregion

    #region Item Pack
    /// <summary> 出售物品信息 </summary>
    [PacketHandler(PacketOpcode.C2GS_SELL_ITEM, typeof(Pack_Sell_Item_Res))]
    public void ReceiveSellItem(Packet pak)
    {
        // Hidden before the error check, so it closes on failure too.
        GUIRadarScan.Hide();

        Pack_Sell_Item_Res response = pak.m_object as Pack_Sell_Item_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            // A sale returns a single pack, the slot's state after selling, which is stored like
            // any other slot update.
            Item_Pack m = response.itemPack;

            ItemSlotData pack = new ItemSlotData();
            pack.UpdateFromServerData(m);
            ItemDataManager.Instance.UpdateItemData(pack.SlotType, pack);
            string recoverSuccessText = Globals.Instance.MDataTableManager.GetWordText(21000009);
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + recoverSuccessText, 3f);
            Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Sell");
            _mPublisher.NotifyUpdatePackageItem(response.errorCode, null);

            // The temporary bag window is refreshed only when the sold item came from the
            // temporary bag and that window is open.
            if (pack.SlotType == ItemSlotType.TEMP_BAG)
            {
                GUITempPack tempPack = Globals.Instance.MGUIManager.GetGUIWindow<GUITempPack>();
                if (tempPack != null)
                {
                    tempPack.UpdateItem();
                }
            }
        }
    }

    [PacketHandler(PacketOpcode.C2GS_USE_ITEM, typeof(Pack_Use_Item_Res))]
    public void ReceiveUseItem(Packet pak)
    {
        // On OK only the publisher is notified; on Invalid_Item a tip is shown only while the
        // new-card window is open; any other error changes nothing.
        Pack_Use_Item_Res response = pak.m_object as Pack_Use_Item_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            _mPublisher.NotifyUpdatePackageItem(response.errorCode, null);
        }
        else if (response.errorCode == (int)GS2CErrorCode.Invalid_Item)
        {
            GUINewCard gui = Globals.Instance.MGUIManager.GetGUIWindow<GUINewCard>();
            if (gui != null)
            {
                Globals.Instance.MGUIManager.ShowSimpleCenterTips((int)Constants.Tips.NewCardCurrentLeadMaxLevel, 3f);
            }
        }
        // Runs after both branches, so the scan display closes for every result.
        GUIRadarScan.Hide();
    }


    [PacketHandler(PacketOpcode.GENERAL_USE_PHARMACY_REQ, typeof(General_Use_Pharmacy_Res))]
    public void ReceiveDiamondUseItem(Packet pak)
    {
        // Success only notifies the publisher; no item data is stored by this handler.
        General_Use_Pharmacy_Res response = pak.m_object as General_Use_Pharmacy_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            _mPublisher.NotifyUpdatePackageItem(response.errorCode, null);
        }
        // Runs regardless of the error code.
        GUIRadarScan.Hide();
    }


    public void ReceiveSwapItem(Packet pak)
    {
    }


    public void ReceiveMergeItem(Packet pak)
    {
    }


    public void ReceiveDiscardItem(Packet pak)
    {
    }


    [PacketHandler(PacketOpcode.C2GS_CLEAN_UP_BAG_REQ, typeof(Pack_Arrange_Pack_Res))]
    public void ReceiveTrimBag(Packet pak)
    {
        // Each rearranged slot is stored under its slot type; this handler neither refreshes a
        // window nor notifies the publisher.
        Pack_Arrange_Pack_Res response = pak.m_object as Pack_Arrange_Pack_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            foreach (var m in response.itemPack)
            {
                ItemSlotData pack = new ItemSlotData();
                pack.UpdateFromServerData(m);
                ItemDataManager.Instance.UpdateItemData(pack.SlotType, pack);
            }
        }
    }
    #endregion

    /// <summary> 背包拓展信息 </summary>
    [PacketHandler(PacketOpcode.C2GS_EXTEND_BAG_GRID, typeof(Pack_Add_Pack_Res))]
    public void ReceiveExtendBagGrid(Packet pak)
    {
        Pack_Add_Pack_Res response = pak.m_object as Pack_Add_Pack_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            // Storing, clearing the selection in the open GUIJunHun window and notifying the
            // publisher all happen once per returned slot, while the tip and sound after the loop
            // play once per response.
            foreach (var m in response.itemPackList)
            {
                ItemSlotData pack = new ItemSlotData();
                pack.UpdateFromServerData(m);
                ItemDataManager.Instance.UpdateItemData(pack.SlotType, pack);

                GUIJunHun guiPack = Globals.Instance.MGUIManager.GetGUIWindow<GUIJunHun>();
                if (guiPack != null)
                {
                    guiPack.ClearSelectedState(true);
                }

                _mPublisher.NotifyOpenPackageSlot(response.errorCode, null);
            }

            string purchasedText = Globals.Instance.MDataTableManager.GetWordText(21000013);
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + purchasedText, 3f);
            Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Sell");
        }
    }

    #region Black Market
    public void ReceiveBlackMarketInfo(Packet pak)
    {
    }


    public void ReceiveBlackMarketFlushLeftTime(Packet pak)
    {
    }
    #endregion

    #region General
    [PacketHandler(PacketOpcode.C2GS_CHANGE_GENERAL_EQUIP_REQ, typeof(Pack_General_Change_Equipment_Res))]
    public void ReceiveChangeGeneralEquip(Packet pak)
    {
        Pack_General_Change_Equipment_Res response = pak.m_object as Pack_General_Change_Equipment_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            // The general is looked up by the list id from the response, and its equipment is
            // updated from the returned packs below.
            int generalid = response.generalListId;
            PlayerData fs = Globals.Instance.MGameDataManager.MActorData;

            GeneralData generalData = fs.GetGeneralData(generalid);

            // If the response holds several packs of one kind, only the last of that kind is
            // passed to the publisher; with none of a kind, null is passed.
            ItemSlotData unequipData = null;
            ItemSlotData equipGeneralData = null;
            foreach (var m in response.itemPackList)
            {
                ItemSlotData pack = new ItemSlotData();
                pack.UpdateFromServerData(m);

                // Packs reported as GENERAL_EQUIPMENT belong to the general and go to its
                // equipment data; every other pack goes back to ItemDataManager under its own slot
                // type.
                if (pack.SlotType == ItemSlotType.GENERAL_EQUIPMENT)
                {
                    equipGeneralData = pack;
                    generalData.UpdateEquipData(pack);
                }
                else
                {
                    unequipData = pack;
                    ItemDataManager.Instance.UpdateItemData(pack.SlotType, pack);
                }
            }

            _mPublisher.NotifyChangeEquipment(response.errorCode, unequipData, equipGeneralData);
        }
    }


    [PacketHandler(PacketOpcode.GENERAL_OPEN_EQUIPMENT_PACK_REQ, typeof(General_Open_Equipment_Pack_Res))]
    public void ReceiveGLOpenEquipSlot(Packet pak)
    {
        // Success only triggers the publisher notice; no slot data is stored here.
        General_Open_Equipment_Pack_Res response = pak.m_object as General_Open_Equipment_Pack_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            _mPublisher.NotifyOpenEquipSlot(response.errorCode, null);
        }
    }
    #endregion

    #region Temp Pack
    [PacketHandler(PacketOpcode.C2GS_PICK_ITEM_TEMP_BAG, typeof(Pack_From_Temp_To_Other_Res))]
    public void ReceivePickItemFromTempBag(Packet pak)
    {
        // Hidden before the error check, so it closes on failure as well.
        GUIRadarScan.Hide();

        Pack_From_Temp_To_Other_Res response = pak.m_object as Pack_From_Temp_To_Other_Res;
        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            foreach (var m in response.itemPackList)
            {
                ItemSlotData pack = new ItemSlotData();
                pack.UpdateFromServerData(m);

                // A pack reported under TEMP_BAG is removed from the temporary bag store rather
                // than updated; packs for any other slot type are stored normally.
                if (pack.SlotType == ItemSlotType.TEMP_BAG)
                {
                    ItemDataManager.Instance.RemoveItemData(ItemSlotType.TEMP_BAG, pack);
                }
                else
                {
                    ItemDataManager.Instance.UpdateItemData(pack.SlotType, pack);
                }
            }

            // The temporary bag window is refreshed once, after all packs are applied, and only if
            // it is open.
            GUITempPack tempPack = Globals.Instance.MGUIManager.GetGUIWindow<GUITempPack>();
            if (null != tempPack)
            {
                tempPack.UpdateItem();
            }
        }
    }
    #endregion

    #region Role Task
    [PacketHandler(PacketOpcode.GS2C_Task_PASS_COPY_RES, typeof(GS2C_Task_Pass_Copy_Res))]
    public void ReceiveTaskPassCopy(Packet pak)
    {
        GS2C_Task_Pass_Copy_Res response = pak.m_object as GS2C_Task_Pass_Copy_Res;

        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            TaskConfig configTask = Globals.Instance.MDataTableManager.GetConfig<TaskConfig>();
            Dictionary<int, TaskConfig.TaskObject> taskObjects;
            configTask.GeTaskObjectList(out taskObjects);

            // Every unfinished task whose Task_ID matches a reported id is marked passed; ids with
            // no match in the list are ignored.
            for (int i = 0; i < response.taskIds.Count; i++)
            {
                for (int j = 0; j < Globals.Instance.MTaskManager._mUnfinishList.Count; j++)
                {
                    if (response.taskIds[i] == Globals.Instance.MTaskManager._mUnfinishList[j].Task_ID)
                    {
                        Globals.Instance.MTaskManager._mUnfinishList[j].IsPass = true;
                    }
                }
            }
        }
    }

    [PacketHandler(PacketOpcode.GS2C_TASK_KILL_NPC_NUMBER_RES, typeof(GS2C_Task_Kill_NPC_Number_Res))]
    public void ReceiveTaskKillNPCNumber(Packet pak)
    {
        GS2C_Task_Kill_NPC_Number_Res response = pak.m_object as GS2C_Task_Kill_NPC_Number_Res;

        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            TaskConfig configTask = Globals.Instance.MDataTableManager.GetConfig<TaskConfig>();
            Dictionary<int, TaskConfig.TaskObject> taskObjects;
            configTask.GeTaskObjectList(out taskObjects);

            for (int i = 0; i < response.tasks.Count; i++)
            {
                for (int j = 0; j < Globals.Instance.MTaskManager._mUnfinishList.Count; j++)
                {
                    if (response.tasks[i].taskId == Globals.Instance.MTaskManager._mUnfinishList[j].Task_ID)
                    {
                        // KillCacheNum goes up by one per matching entry, while KilledPNCNum is
                        // overwritten with the server's total, so a report of 3 kills sets it to 3
                        // whatever it was before.
                        Globals.Instance.MTaskManager._mUnfinishList[j].KillCacheNum++;
                        Globals.Instance.MTaskManager._mUnfinishList[j].KilledPNCNum = response.tasks[i].killNPCNumber;
                        Globals.Instance.MTaskManager._mUnfinishList[j].TaskIsCompleted = response.tasks[i].taskIsCompleted;

                        // The state is moved to COMPLETE only when the server says the task is
                        // completed; this handler never moves it back.
                        if (Globals.Instance.MTaskManager._mUnfinishList[j].TaskIsCompleted)
                        {
                            Globals.Instance.MTaskManager._mUnfinishList[j].State = TALKSTATE.COMPLETE;
                        }
                    }
                }
            }

            // The tracking view is refreshed once, after all reported tasks are updated.
            Globals.Instance.MTaskManager.UpdateTaskTrackView();

            // The object casts make this a reference comparison; while the battle status is
            // current, the task track window is hidden after the refresh.
            if ((object)GameStatusManager.Instance.MCurrentGameStatus == (object)GameStatusManager.Instance.MBattleStatus)
            {
                GUITaskTrack kr = Globals.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
                if (kr != null)
                {
                    kr.SetVisible(false);
                }
            }
        }
    }

    [PacketHandler(PacketOpcode.C2GS_TASK_GETRUNNING_REQ, typeof(GS2C_Task_GetRunning_Res))]
    public void ReceiveTaskGetRunning(Packet pak)
    {
        GS2C_Task_GetRunning_Res response = pak.m_object as GS2C_Task_GetRunning_Res;

        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            TaskConfig configTask = Globals.Instance.MDataTableManager.GetConfig<TaskConfig>();
            Dictionary<int, TaskConfig.TaskObject> taskObjects;
            configTask.GeTaskObjectList(out taskObjects);
            // The unfinished list is cleared and rebuilt from the response, so tasks not sent by
            // the server are dropped.
            Globals.Instance.MTaskManager._mUnfinishList.Clear();

            for (int i = 0; i < response.tasks.Count; i++)
            {
                TaskData taskData = new TaskData();
                taskData.Task_ID = response.tasks[i].taskId;
                taskData.IsPass = response.tasks[i].isPass;
                taskData.IsArrival = response.tasks[i].isArrival;
                taskData.KilledPNCNum = response.tasks[i].killedNPCNum;
                taskData.State = TALKSTATE.MIDDLE;

                // Each task starts as MIDDLE and becomes COMPLETE if any rule matches: a kill
                // count that is nonzero and at least the configured Kill_NPC_Num (for example 5 of
                // 5), IsPass, or the JustTalk type. A zero kill count never completes a task by
                // this rule. The dictionary indexer throws if a task id is missing from
                // TaskConfig.
                if (response.tasks[i].killedNPCNum != 0 && response.tasks[i].killedNPCNum >= taskObjects[taskData.Task_ID].Kill_NPC_Num)
                {
                    taskData.State = TALKSTATE.COMPLETE;
                }

                if (taskData.IsPass)
                {
                    taskData.State = TALKSTATE.COMPLETE;
                }

                if (taskObjects[taskData.Task_ID].Task_Type == (int)TaskConfig.TaskTypeConfig.JustTalk)
                {
                    taskData.State = TALKSTATE.COMPLETE;
                }

                // Trunk tasks are inserted at the front, others appended, so trunk tasks A then B
                // end up ordered B, A ahead of all the others.
                if (taskObjects[taskData.Task_ID].Task_Category == (int)TaskConfig.TaskSayOutConfig.Trunk)
                {
                    Globals.Instance.MTaskManager._mUnfinishList.Insert(0, taskData);
                }
                else
                {
                    Globals.Instance.MTaskManager._mUnfinishList.Add(taskData);
                }

                // The teach manager is told about every running task, whatever its category.
                Globals.Instance.MTeachManager.NewTaskAcceptedEvent(response.tasks[i].taskId);
            }

            // The daily task list is requested in both branches, so the request chain continues
            // even when this response reports an error.
            NetSender.Instance.RequestTaskDailyGetList();
        }
        else
        {
            NetSender.Instance.RequestTaskDailyGetList();
        }
    }

    [PacketHandler(PacketOpcode.C2GS_TASK_GETCOMPLETED_REQ, typeof(GS2C_Task_GetCompleted_Res))]
    public void ReceiveTaskGetCompleted(Packet pak)
    {
        GS2C_Task_GetCompleted_Res response = pak.m_object as GS2C_Task_GetCompleted_Res;

        if (response.errorCode == (int)GS2CErrorCode.OK)
        {
            TaskConfig configTask = Globals.Instance.MDataTableManager.GetConfig<TaskConfig>();
            Dictionary<int, TaskConfig.TaskObject> taskObjects;
            configTask.GeTaskObjectList(out taskObjects);
            // Only Trunk tasks are kept in the finished list, but NewTaskFinishedEvent fires for
            // every completed id.
            Globals.Instance.MTaskManager._mFinishedList.Clear();

            for (int i = 0; i < response.taskIds.Count; i++)
            {
                TaskConfig.TaskObject taskObject = taskObjects[response.taskIds[i]];

                if (taskObject.Task_Category == (int)TaskConfig.TaskSayOutConfig.Trunk)
                {
                    Globals.Instance.MTaskManager._mFinishedList.Add(response.taskIds[i]);
                }

                Globals.Instance.MTeachManager.NewTaskFinishedEvent(response.taskIds[i]);

                // Both texts are looked up again on each pass of the loop and compared with the
                // fleet name below.
                string SumihwanAlias = Globals.Instance.MDataTableManager.GetWordText(30000002);
                string SmflShipAlias = Globals.Instance.MDataTableManager.GetWordText(30000003);

                // && binds tighter than ||, so this matches either the first task id with a fleet
                // name equal to the first text, or the second task id with one equal to the second
                // text; on a match the login window opens on fleet name input.
                if (response.taskIds[i] == 700000160 && Globals.Instance.MGameDataManager.MActorData.BasicData.FleetName == SumihwanAlias
                    || response.taskIds[i] == 700010160 && Globals.Instance.MGameDataManager.MActorData.BasicData.FleetName == SmflShipAlias)
                {
                    Globals.Instance.MGUIManager.CreateWindow<GUILogin>(delegate(GUILogin gui)
                    {
                        gui._uiType = GUILogin.EUIType.UIFleetName;
                        gui.GoToLoginType(GUILogin.LoginType.FleetNameInput);
                    });
                }
            }
        }
    }
    #endregion
}
