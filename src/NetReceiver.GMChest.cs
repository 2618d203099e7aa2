/*
 * Handles server responses for daily tasks, copy treasure chests, general training, beginner
 * tutorial progress, ship healing, GM commands, feedback and oil purchase, as methods of the
 * NetReceiver singleton. PacketHandlerAttribute ties each handler to an opcode and a response
 * type. Most handlers cast pak.m_object to that type and act only when errorCode equals 10000, the
 * value treated as success throughout. Results go into shared state reached through
 * Globals.Instance, such as the task manager, actor data and teach manager, and are shown through
 * GUI windows that MGUIManager fetches or creates. Reward handlers append entries to the static
 * GUISingleDrop.dropItemList and then create the GUISingleDrop window, whose UpdateData call reads
 * that list.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Collections.Generic;
using sg;
using ProtoBuf;
using ProtoBuf.Meta;
using MyMode = ProtoBuf.Meta.RuntimeTypeModel;

/// <summary>
///  所有net消息的接收
/// </summary>
public partial class NetReceiver : Singleton<NetReceiver> {

	/// <summary>
	/// Syncs the running daily task from the server into mTaskDailyData and, if the task is not yet
	/// tracked, adds it to the unfinished list so the task-track view shows it.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_TASKDAILY_GETRUNNING_REQ, typeof(GS2C_TaskDaily_GetRunning_Res))]
	public void ReceiveTaskDailyGetRunning(Packet pak)
	{
		// The cast relies on the attribute's response type matching the packet, so pak.m_object
		// must already be deserialized as GS2C_TaskDaily_GetRunning_Res.
		GS2C_TaskDaily_GetRunning_Res res = (GS2C_TaskDaily_GetRunning_Res)pak.m_object;
		// The remaining-times count is refreshed on both branches. Only the success branch touches
		// the task id, percent, state and the tracking list.
		if(res.errorCode == 10000)
		{
			//getdata
			Globals.Instance.MTaskManager.mTaskDailyData.mLeftTimes = (res.maxNumber- res.acceptNumber);
			// Example: maxNumber 5 and acceptNumber 2 leave mLeftTimes at 3.
			Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId = res.taskId;
			// The stored percent is the midpoint of the range that starts at beginPercent and
			// spans percent. For example, beginPercent 20 and percent 30 give 20 + 15 = 35.
			Globals.Instance.MTaskManager.mTaskDailyData.mRandomPercent = res.beginPercent + res.percent/2;
			// Only the NO state is promoted to ACCEPTED, so a task the client already marked
			// CANCOMPLETE keeps that state when this response is re-sent.
			if(Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyState == TaskDailyData.DAILYTASKSTATE.NO)
			{
				Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyState = TaskDailyData.DAILYTASKSTATE.ACCEPTED;
			}
			Globals.Instance.MTaskManager.mTaskDailyData.mCompletedNumber = res.completedNumber;
			//show
            bool isnew = true;
            // Linear scan by Task_ID so the same daily task is not inserted twice when this
            // response arrives more than once.
            for (int i = 0; i < Globals.Instance.MTaskManager._mUnfinishList.Count; ++i)
            {
                if (Globals.Instance.MTaskManager._mUnfinishList[i].Task_ID == res.taskId)
                {
                    isnew = false;
                    break;
                }
            }
            if (isnew)
            {
                // The config table is looked up only when an insert is needed. It is used to read
                // each tracked task's category.
                TaskConfig taskdb = Globals.Instance.MDataTableManager.GetConfig<TaskConfig>();
                Dictionary<int, TaskConfig.TaskObject> taskconfig = null;
                taskdb.GeTaskObjectList(out taskconfig);
                bool hasMainTask = false;
                for (int i = 0; i < Globals.Instance.MTaskManager._mUnfinishList.Count; ++i)
                {
                    TaskData unfinishedTask = Globals.Instance.MTaskManager._mUnfinishList[i];
                    // Indexing the dictionary requires every unfinished task id to exist in the
                    // task config. A missing id throws KeyNotFoundException.
                    if (taskconfig[unfinishedTask.Task_ID].Task_Category == (int)TaskManager.TaskType.TYPE_MAIN)
                    {
                        hasMainTask = true;
                        break;
                    }
                }

                // The new entry carries only the id and the IsTaskDaily flag. Other TaskData
                // fields keep their defaults.
                TaskData task = new TaskData();
                task.Task_ID = res.taskId;
                task.IsTaskDaily = true;
                if (hasMainTask)
                {
                    // When any main-category task is tracked, the daily task goes to index 1, the
                    // second slot. The list cannot be empty here because hasMainTask was set from
                    // one of its entries. Without a main task, the daily task is appended at the
                    // end.
                    Globals.Instance.MTaskManager._mUnfinishList.Insert(1, task);
                }
                else
                {
                    Globals.Instance.MTaskManager._mUnfinishList.Add(task);
                }
                // Redraws the tracker after the list changes so the new daily task appears.
                Globals.Instance.MTaskManager.UpdateTaskTrackView();
            }            
		}
        else
        {
			// On failure the left-times count still follows the server's numbers, using the same
			// maxNumber - acceptNumber rule.
			Globals.Instance.MTaskManager.mTaskDailyData.mLeftTimes = (res.maxNumber - res.acceptNumber);
        }
	}

	/// <summary>
	/// Handles quitting a daily task: resets the current daily data if the quit task is the current
	/// one, refreshes the daily task window and drops the task from the tracker.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_TASKDAILY_QUIT_REQ, typeof(GS2C_TaskDaily_Quit_Res))]
	public void ReceiveTaskDailyQuit(Packet pak)
	{
		GS2C_TaskDaily_Quit_Res res = (GS2C_TaskDaily_Quit_Res)pak.m_object;
		if(res.errorCode == 10000)
		{
			// The reset is guarded by an id match, so quitting a different task id leaves the
			// current daily data intact.
			if(Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId == res.taskId)
			{
				// Sets -1 as the "no current daily task", with a zero percent and state NO, which
				// lets the next GetRunning response promote it to ACCEPTED again.
				Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId = -1;
				Globals.Instance.MTaskManager.mTaskDailyData.mRandomPercent = 0;
                Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyState = TaskDailyData.DAILYTASKSTATE.NO;
			}
			// The GUITaskDaily window is fetched and used directly, so this path expects that
			// window to exist when a quit succeeds.
			GUITaskDaily taskdailygui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskDaily>();
			taskdailygui.UpdateData();
            // Removes entries whose Task_ID matches the quit task. Removal shifts later entries
            // down while i keeps advancing.
            for (int i = 0; i < Globals.Instance.MTaskManager._mUnfinishList.Count; ++i)
            {
                if (Globals.Instance.MTaskManager._mUnfinishList[i].Task_ID == res.taskId)
                {
                    Globals.Instance.MTaskManager._mUnfinishList.Remove(Globals.Instance.MTaskManager._mUnfinishList[i]);
                }
            }
            Globals.Instance.MTaskManager.UpdateTaskTrackView();
		}
	}

	/// <summary>
	/// Marks the current daily task as ready to complete. No id check is made, so it applies to
	/// whatever task mTaskDailyData currently holds.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.GS2C_TASKDAILY_CANCOMPLETE_RES, typeof(GS2C_TaskDaily_CanComplete_Res))]
	public void ReceiveTaskDailyCanComplete(Packet pak)
	{
		GS2C_TaskDaily_CanComplete_Res res = (GS2C_TaskDaily_CanComplete_Res)pak.m_object;
		if(res.errorCode == 10000)
		{
			Globals.Instance.MTaskManager.mTaskDailyData.mCurDailyState = TaskDailyData.DAILYTASKSTATE.CANCOMPLETE;
		}
	}

	/// <summary>
	/// On success this handler receives the flush response and changes no state.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_TaskDaily_Flush_CanComplete_Req, typeof(GS2C_TaskDaily_Flush_CanComplete_Res))]
	public void ReceiveTaskDailyFlushCanComplete(Packet pak)
	{
		GS2C_TaskDaily_Flush_CanComplete_Res res = (GS2C_TaskDaily_Flush_CanComplete_Res)pak.m_object;
		if(res.errorCode == 10000)
		{
		}
	}
	
	/// <summary>
	/// Turns a random copy treasure chest result into drop-list entries, applies ship life changes,
	/// then opens the drop window and announces a warship update.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_RANDOM_COPY_CHEST_RES, typeof(GS2C_Random_Copy_Chest_Res))]
	public void ReceiveRandomCopyChest(Packet pak)
	{
		GS2C_Random_Copy_Chest_Res res = (GS2C_Random_Copy_Chest_Res)pak.m_object;
		if(res.errorCode == 10000)
		{
            // Fetched once for the ship-life cases below. The other cases do not read it.
            PlayerData actorData = Globals.Instance.MGameDataManager.MActorData;
            switch (res.fallGroupTreasureType)
            {
                // An empty chest still produces one text entry, so the drop window has something
                // to show.
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.NOTHING:
                    GUISingleDrop.DropItem itemNone = new GUISingleDrop.DropItem();
                    itemNone.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    itemNone.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.NOTHING);
                    GUISingleDrop.dropItemList.Add(itemNone);
                    break;
                // Each positive resource becomes one text entry of localized name plus amount, in
                // the order exp, money, ingot, feat, oil, technology, contribution. For example,
                // exp 100 with every other amount at 0 yields a single exp line ending in "100".
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.RESOURCE:
                    if(res.exp > 0)
                    {
                        GUISingleDrop.DropItem itemExp = new GUISingleDrop.DropItem();
                        itemExp.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        itemExp.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.EXP) + res.exp.ToString();
                        GUISingleDrop.dropItemList.Add(itemExp);
                    }
                    if(res.money > 0)
                    {
                        GUISingleDrop.DropItem itemMoney = new GUISingleDrop.DropItem();
                        itemMoney.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        itemMoney.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.MONEY) + res.money.ToString();
                        GUISingleDrop.dropItemList.Add(itemMoney);
                    }
                    if (res.ingot > 0)
                    {
                        GUISingleDrop.DropItem itemIngot = new GUISingleDrop.DropItem();
                        itemIngot.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        itemIngot.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.INGOT) + res.ingot.ToString();
                        GUISingleDrop.dropItemList.Add(itemIngot);
                    }
                    if (res.feat > 0)
                    {
                        GUISingleDrop.DropItem itemFeat = new GUISingleDrop.DropItem();
                        itemFeat.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        itemFeat.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.FEAT) + res.feat.ToString();
                        GUISingleDrop.dropItemList.Add(itemFeat);
                    }
                    if (res.oil > 0)
                    {
                        GUISingleDrop.DropItem itemOil = new GUISingleDrop.DropItem();
                        itemOil.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        itemOil.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.OIL) + res.oil.ToString();
                        GUISingleDrop.dropItemList.Add(itemOil);
                    }
                    if (res.Technology > 0)
                    {
                        GUISingleDrop.DropItem itemTechnology = new GUISingleDrop.DropItem();
                        itemTechnology.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        itemTechnology.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.TECHNOLOGY) + res.Technology.ToString();
                        GUISingleDrop.dropItemList.Add(itemTechnology);
                    }
                    if (res.contribution > 0)
                    {
                        GUISingleDrop.DropItem itemContribution = new GUISingleDrop.DropItem();
                        itemContribution.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        itemContribution.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.CONTRIBUTION) + res.contribution.ToString();
                        GUISingleDrop.dropItemList.Add(itemContribution);
                    }
                    // Each general pack item becomes an icon entry keyed by itemId, with a count
                    // fixed at 1 per list element.
                    foreach(GS2C_Random_Copy_Chest_Res.GeneralPackUseItemRes item in res.generalPackUseItemRes)
                    {
                        GUISingleDrop.DropItem itemGeneral = new GUISingleDrop.DropItem();
                        itemGeneral.type = GUISingleDrop.ItemType.ITEM_ICON;
                        itemGeneral.obj = item.itemId;
                        itemGeneral.num = 1;
                        GUISingleDrop.dropItemList.Add(itemGeneral);
                    }
                    // Reads the temp bag slots so the temp bag window can be opened for any items
                    // that landed there.
                    List<ItemSlotData> tempitemList = ItemDataManager.Instance.GetItemDataList(ItemSlotType.TEMP_BAG);
                    // The temp bag window opens when any temp bag slot holds an item.
                    if (tempitemList.Exists(delegate(ItemSlotData slot) { return slot.MItemData != null; }))
                    {
                        // The callback runs UpdateItem on the created window so it shows current
                        // temp bag contents.
                        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUITempPack>(delegate(GUITempPack gui)
                        {
                            gui.UpdateItem();
                        });
                    }
                    break;
                // Overwrites each listed ship's life with the server's roleCurrentLife. The
                // displayed text uses a fixed "50%" argument, whatever the actual life change.
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.SHIP_REPAIR:
                    int repair = 0;
                    foreach (GS2C_Random_Copy_Chest_Res.RoleWarShip item in res.roleWarShip)
                    {
                        // GetWarshipData is dereferenced without a null check, so every
                        // roleWarShipId in the response must be a ship the actor owns.
                        WarshipData data = actorData.GetWarshipData(item.roleWarShipId);
                        repair = item.roleCurrentLife - data.PropertyData.Life;
                        actorData.UpdateWarshipDataLife(item.roleWarShipId, item.roleCurrentLife);
                    }
                    GUISingleDrop.DropItem itemShip = new GUISingleDrop.DropItem();
                    itemShip.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    itemShip.obj = string.Format(GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.REPAIR), "50%");
                    GUISingleDrop.dropItemList.Add(itemShip);
                    break;
                // Same life overwrite as the repair case, but shown with the MINES text and a
                // fixed "20%" argument.
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.MINE_VALUE:
                    int addblood = 0;
                    foreach (GS2C_Random_Copy_Chest_Res.RoleWarShip item in res.roleWarShip)
                    {
                        WarshipData data = actorData.GetWarshipData(item.roleWarShipId);
                        addblood = item.roleCurrentLife - data.PropertyData.Life;
                        actorData.UpdateWarshipDataLife(item.roleWarShipId, item.roleCurrentLife);
                    }
                    GUISingleDrop.DropItem itemAddBlood = new GUISingleDrop.DropItem();
                    itemAddBlood.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    itemAddBlood.obj = string.Format(GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.MINES), "20%");
                    GUISingleDrop.dropItemList.Add(itemAddBlood);
                    break;
                // These chest types add no drop entry here, yet the drop window below still opens
                // with whatever the list already holds.
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.FASHION_CONSUME:
                    break;
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.BATTLE_FLEET_POWER:
                    break;
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.ITEM:
                    break;
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.BATTLE_FLEET_POWER_UP:
                    break;
                case GS2C_Random_Copy_Chest_Res.FallGroupTreasureType.BATTLE_FLEET_POWER_DOWN:
                    break;
            }
            // Opens the drop window for every treasure type. This handler only appends to
            // GUISingleDrop.dropItemList and never clears it.
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUISingleDrop>(delegate(GUISingleDrop gui)
            {
				gui.UpdateData();
            });
            // Raised after all cases so views that show warship life pick up any overwritten
            // values.
            Singleton<Globals>.Instance.MGameDataManager.MActorData.NotifyWarshipUpdate();
		}
	}

    /// <summary>
    /// Registered for the foster start opcode. The body does nothing, so that response is received
    /// and ignored.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_FOSTER_START_REQ, typeof(GS2C_Raid_IsShow_Res))]
    public void ReceiveGeneralFosterCurAttibute(Packet pak)
    {
    }

    /// <summary>
    /// Forwards a training roll result or error code to the train panel of the general info window.
    /// The response is dropped if that window is not open.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_FOSTER_MOD_REQ, typeof(GS2C_General_Foster_Next_Mod_Attibute_Res))]
    public void ReceiveGeneralFosterNextModAttibute(Packet pak)
    {
        GS2C_General_Foster_Next_Mod_Attibute_Res res = (GS2C_General_Foster_Next_Mod_Attibute_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            GUIGeneralInfo guigeneralinfo = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>();
            if (guigeneralinfo != null)
            {
                // Passes both the per-stat modifications and the resulting totals for command,
                // intelligence and chivalrous.
                guigeneralinfo.GLTrainPanel.OnServerResponseModify(res.generalId, res.modCommand, res.modIntelligence, res.modChivalrous, res.totalCommand, res.totalIntelligence, res.totalChivalrous);
            }
        }
        else
        {
            GUIGeneralInfo guigeneralinfo = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>();
            if (guigeneralinfo != null)
            {
                guigeneralinfo.GLTrainPanel.OnServerResponseFailed(res.errorCode);
            }
        } 
    }

    /// <summary>
    /// Same routing as the modify handler, but for the save step, with separate success and failure
    /// callbacks on the train panel.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_FOSTER_SAVE_REQ, typeof(GS2C_General_Foster_Saved_Res))]
    public void ReceiveGeneralFosterSaved(Packet pak)
    {
        GS2C_General_Foster_Saved_Res res = (GS2C_General_Foster_Saved_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            GUIGeneralInfo guigeneralinfo = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>();
            if (guigeneralinfo != null)
            {
                guigeneralinfo.GLTrainPanel.OnServerResponseSave(res.generalId, res.modCommand, res.modIntelligence, res.modChivalrous, res.totalCommand, res.totalIntelligence, res.totalChivalrous);
            }
        }
        else
        {
            GUIGeneralInfo guigeneralinfo = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIGeneralInfo>();
            if (guigeneralinfo != null)
            {
                guigeneralinfo.GLTrainPanel.OnServerResponseSaveFailed(res.errorCode);
            }
        }
    }

    /// <summary>
    /// PlayerBeginners
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandlerAttribute(PacketOpcode.C2GS_PLAYER_BEGINNERS_REQ, typeof(GS2C_Player_Beginners_Res))]
    public void ReceivePlayerBeginners(Packet pak)
    {
        // Records each tutorial step status under a zero-padded key, then either resumes normal
        // login or routes a first-time player into the first-enter scene.
        GS2C_Player_Beginners_Res res = (GS2C_Player_Beginners_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // index always equals i + 1, so statuses map to keys by list position starting at 1.
            int index = 1;
            for (int i = 0; i < res.beginnerStatus.Count; i++)
            {
                // Pads single digits to two characters: index 1 gives "x01", index 9 gives "x09",
                // index 10 gives "x10".
                if (index < 10)
                {
                    Singleton<Globals>.Instance.MTeachManager.ReceiveOK("x0" + index, res.beginnerStatus[i]);
                }
                else
                {
                    Singleton<Globals>.Instance.MTeachManager.ReceiveOK("x" + index, res.beginnerStatus[i]);
                }
                index++;
            }
            //new teach
            if (Singleton<Globals>.Instance.MTeachManager.IsFirstEnterGameDone())
            {
                // Replays a buffered login packet through its normal handler. The enter-game
                // packet wins over the create-player packet when both are buffered.
                if (Singleton<Globals>.Instance.MTeachManager.m_bufferEnterGamePacket != null)
                {
                    Singleton<NetReceiver>.Instance.ReceiveEnterGameServer(Singleton<Globals>.Instance.MTeachManager.m_bufferEnterGamePacket);
                }
                else if (Singleton<Globals>.Instance.MTeachManager.m_bufferCreatePlayerPacket != null)
                {
                    Singleton<NetReceiver>.Instance.ReceiverCreatePlayer(Singleton<Globals>.Instance.MTeachManager.m_bufferCreatePlayerPacket);
                }
                Singleton<Globals>.Instance.MTeachManager.NewOpenFirstTeach();
            }
            else
            {
                // Logs the first-enter load start, shows the loading window if it exists, and
                // switches to the "T_FirstEnter" scene at the origin.
                Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.FirstEnter, new object[] { "T_FirstEnter", "T_FirstEnter_Load_Start" });
                GUILoading guiloading = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
                if (guiloading != null)
                {
                    guiloading.SetVisible(true);
                }
                Singleton<Globals>.Instance.MSceneManager.ChangeScene("T_FirstEnter", Vector3.zero);
            }
            //new teach
            Singleton<Globals>.Instance.MTeachManager.NewOpenWindowEvent("GUITaskTrack");
        }
        // Runs on every response, including failures. On the success path where first entry is
        // done, it runs a second time after the call above.
        Singleton<Globals>.Instance.MTeachManager.NewOpenFirstTeach();
    }

    /// <summary>
    /// Only logs the server's beginner-finish flag on success. No client state changes.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_PLAYER_BEGINNER_FINISH_REQ, typeof(GS2C_Player_Beginner_Finish_Res))]
    public void ReceivePlayerBeginnerFinish(Packet pak)
    {
        GS2C_Player_Beginner_Finish_Res res = (GS2C_Player_Beginner_Finish_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Debug.Log("-------ReceivePlayerBeginnerFinish------------isBeginnerFinsh = " + res.isBeginnerFinsh);
        }
    }

    /// <summary>
    /// Offers the ship-heal dialog unless a battle is running or being entered. If a dialog is
    /// already open, the popup waits until that dialog triggers AddBloodDlgEvent.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_GET_SHIP_BLOOD_REQ, typeof(GS2C_Add_Role_Current_Life_Use_Res))]
    public void ReceiveGetShipBlood(Packet pak)
    {
        GS2C_Add_Role_Current_Life_Use_Res res = (GS2C_Add_Role_Current_Life_Use_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            //在战斗中或者是正在加载战斗的时候是不弹出免费加血的弹框的
            if(Singleton<GameStatusManager>.Instance._pCopyStatus.isRequestEnterBattle||Singleton<GameStatusManager>.Instance.MGameState==GameState.GAME_STATE_BATTLE)
            {
                // Returns without storing the response, so the offer from this packet is dropped
                // rather than deferred.
                return;
            }
            if (Singleton<Globals>.Instance.MGUIManager.IsCreatedWindow<GUIDialog>())
            {
                // Plain assignment replaces any earlier deferred popup, so only the latest
                // response captured in res is shown.
                GUIDialog.AddBloodDlgEvent = delegate(){
                    PopupGUIDialogForAddBlood(res);
                };
            }
            else
            {
                PopupGUIDialogForAddBlood(res);
            }
        }
    }

    /// <summary>
    /// Chooses between a free-heal and a paid-heal OK/Cancel dialog based on freeAddNum, with -1
    /// selecting the paid dialog.
    /// </summary>
    private void PopupGUIDialogForAddBlood(GS2C_Add_Role_Current_Life_Use_Res res)
    {
        if (res.freeAddNum != -1)
        {
            //free
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
            {
                // The free dialog receives 3 - freeAddNum. For example, freeAddNum 1 passes 2.
                gui.SetDialogType(EDialogType.FREE_ADD_BLOOD, 3 - res.freeAddNum);
                gui.SetTextAnchor(ETextAnchor.MiddleLeft, false);
            }, EDialogStyle.DialogOkCancel, null);
        }
        else
        {
            //pay
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
            {
                // The paid dialog receives the server's consumeMoney as its value.
                gui.SetDialogType(EDialogType.INGOT_ADD_BLOOD, res.consumeMoney);
                gui.SetTextAnchor(ETextAnchor.MiddleLeft, true);
            }, EDialogStyle.DialogOkCancel, null);
        }
    }

    [PacketHandlerAttribute(PacketOpcode.C2GS_ADD_SHIP_BLOOD_REQ, typeof(GS2C_Add_Role_Current_Life_Res))]
    public void ReceiveAddShipBlood(Packet pak)
    {
        // Applies healed ship life values and raises warship and worth updates. All of this
        // happens inside the delegate given to the main tank window's AAA.
        GS2C_Add_Role_Current_Life_Res res = (GS2C_Add_Role_Current_Life_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            GUIMainTank guimaintank = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
            // Without the GUIMainTank window the response is discarded, and none of its life
            // values are applied.
            if (guimaintank == null)
            {
                return;
            }
            guimaintank.AAA(delegate()
            {
                PlayerData playerdata = Globals.Instance.MGameDataManager.MActorData;
                foreach (GS2C_Add_Role_Current_Life_Res.RoleCurrentLife item in res.roleCurrentLife)
                {
                    // Each listed ship's life is overwritten with the server value, then the two
                    // notifications fire once after the loop.
                    playerdata.UpdateWarshipDataLife(item.roleWarShipId, item.roleCurrentLife);
                }
                playerdata.NotifyWarshipUpdate();
                playerdata.NotifyWorthUpdate();
            });
        }
    }

    /// <summary>
    /// Logs the returned error code for the client statistics request, whatever its value.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_STATISTICS_CLIENT_REQ, typeof(GS2C_Statistics_Client_Res))]
    public void ReceiveStatistics(Packet pak)
    {
        GS2C_Statistics_Client_Res res = (GS2C_Statistics_Client_Res)pak.m_object;
        Debug.Log("ReceiveStatistics errorcode:" + res.errorCode);
    }

    /// <summary>
    /// Applies a GM level and experience change to the first admiral general found in the actor's
    /// general list.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.GS2C_GM_GENERAL_MODIFY_VALUE, typeof(GS2C_Manager_General_Modify_Value_Res))]
    public void ReceiveGMGeneralModifyValue(Packet pak)
    {
        GS2C_Manager_General_Modify_Value_Res res = (GS2C_Manager_General_Modify_Value_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Dictionary<int, GeneralData> generalList = Globals.Instance.MGameDataManager.MActorData.GetGeneralDataList();
            foreach (GeneralData data in generalList.Values)
            {
                if (data.BasicData.IsAdmiral == true)
                {
                    // Level and CurrentExp are incremented by the deltas. For example, Level 10
                    // with degree 2 becomes 12.
                    data.BasicData.Level += res.degree;
                    data.BasicData.CurrentExp += res.experience;
                    // The next-level threshold is replaced only when the level rose. A zero or
                    // negative degree keeps the old NextLevelExp.
                    if (res.degree > 0)
                    {
                        data.BasicData.NextLevelExp = res.degreeMaxExp;
                    }
                    Globals.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();
                    // Stops after the first general with IsAdmiral set, so at most one general is
                    // changed.
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Success needs no client action. Failures are only logged with the error code.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.GS2C_GM_ITEM_ADD, typeof(GS2C_Manager_Item_Add_Res))]
    public void ReceiveGMItemAdd(Packet pak)
    {
        GS2C_Manager_Item_Add_Res res = (GS2C_Manager_Item_Add_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
        }
        else
        {
            Debug.Log("Error!!! ErrorCode = " + res.errorCode + " in NetReceiver::ReceiveGMItemAdd.");
        }
    }

    /// <summary>
    /// Success and failure both leave client state unchanged.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.GS2C_GM_ITEM_DELETE, typeof(GS2C_Manager_Item_Delete_Res))]
    public void ReceiveGMItemDelete(Packet pak)
    {
        GS2C_Manager_Item_Delete_Res res = (GS2C_Manager_Item_Delete_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
        }
    }

    /// <summary>
    /// Applies GM deltas to the actor's rank and to the first admiral's core properties.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.GS2C_GM_PLAYER_MODIFY_VALUE, typeof(GS2C_Manager_Player_Modify_Value_Res))]
    public void ReceiveGMPlayerModifyValue(Packet pak)
    {
        GS2C_Manager_Player_Modify_Value_Res res = (GS2C_Manager_Player_Modify_Value_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Globals.Instance.MGameDataManager.MActorData.RankData.RankLevel += res.rank;
            Globals.Instance.MGameDataManager.MActorData.RankData.CurrentRankFeat += res.feat;
            // Any nonzero rank change, positive or negative, replaces MaxRankFeat with the
            // server's value. Zero keeps the old cap.
            if (res.rank != 0)
            {
                Globals.Instance.MGameDataManager.MActorData.RankData.MaxRankFeat = res.rankMaxFeat;
            }
            // Called after the rank fields change so LoadRankData works from the updated level and
            // feat values.
            Globals.Instance.MGameDataManager.MActorData.RankData.LoadRankData();


            Dictionary<int, GeneralData> generalList = Globals.Instance.MGameDataManager.MActorData.GetGeneralDataList();
            foreach (GeneralData data in generalList.Values)
            {
                if (data.BasicData.IsAdmiral == true)
                {
                    // Property deltas are added, not assigned. For example, Command 50 with
                    // res.command 5 becomes 55. Only the first admiral found is changed.
                    data.PropertyData.Command += res.command;
                    data.PropertyData.Valiant += res.chivalrous;
                    data.PropertyData.Intelligence += res.intelligence;
                    data.PropertyData.MaxLife += res.maxLife;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Completes a task through a GM command: moves it from unfinished to finished, asks the server
    /// for the current task, then grants and shows rewards once the task effect calls back.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.GS2C_GM_TASK_COMPLETE, typeof(GS2C_Manager_Task_Complete_Res))]
    public void ReceiveGMTaskComplete(Packet pak)
    {
        GS2C_Manager_Task_Complete_Res res = (GS2C_Manager_Task_Complete_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // Removes entries whose Task_ID matches, using the same forward-index scan as the
            // daily quit handler.
            for (int i = 0; i < Globals.Instance.MTaskManager._mUnfinishList.Count; ++i)
            {
                if (Globals.Instance.MTaskManager._mUnfinishList[i].Task_ID == res.taskId)
                {
                    Globals.Instance.MTaskManager._mUnfinishList.Remove(Globals.Instance.MTaskManager._mUnfinishList[i]);
                }
            }
            // Adds the id as given. There is no check against duplicates already in the finished
            // list.
            Globals.Instance.MTaskManager._mFinishedList.Add(res.taskId);

            NetSender.Instance.RequestTaskGetAccept();// request the cur task.

            // Everything from ClearCurTask through opening the drop window runs inside the
            // PlayTaskEffect callback, so rewards show only when that callback is invoked.
            Globals.Instance.M3DItemManager.PlayTaskEffect(false, delegate()
            {
                Globals.Instance.MTaskManager.ClearCurTask();
                if(res.rewardExp > 0)
                {
                    PlayerData playerdata = Singleton<Globals>.Instance.MGameDataManager.MActorData;
                    // Experience goes only to generals on ships placed in the selected formation.
                    // -1 means no formation, an empty slot, or a ship with no general. The exp
                    // text entry is added even when no formation is selected.
                    if (playerdata.currSelectFormationID != -1)
	                {
                        // Indexes the formation list by the selected id, so that id must be a
                        // valid key or index in MHoldFormationDataList.
                        GameData.FormationData formationdata = playerdata.MHoldFormationDataList[playerdata.currSelectFormationID];
                        foreach (int item in formationdata._dictFormationLocationShip.Values)
		                {
			                if(item != -1)
                            {
                                WarshipData warshipdata = playerdata.GetWarshipData(item);
                                if (warshipdata != null && warshipdata.WarshipGeneralID != -1)
	                            {
                                    // Each qualifying general gets the full rewardExp. Three
                                    // crewed ships means three calls with the same amount.
                                    playerdata.UpdateGeneralExp(warshipdata.WarshipGeneralID, res.rewardExp);
	                            }
                            }
		                }
	                }
                    GUISingleDrop.DropItem itemExp = new GUISingleDrop.DropItem();
                    itemExp.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    itemExp.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.EXP) + res.rewardExp.ToString();
                    GUISingleDrop.dropItemList.Add(itemExp);
                }
                if (res.rewardMoney > 0)
                {
                    GUISingleDrop.DropItem itemMoney = new GUISingleDrop.DropItem();
                    itemMoney.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    itemMoney.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.MONEY) + res.rewardMoney.ToString();
                    GUISingleDrop.dropItemList.Add(itemMoney);
                }
                if (res.rewardTechnology > 0)
                {
                    GUISingleDrop.DropItem itemTechnology = new GUISingleDrop.DropItem();
                    itemTechnology.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    itemTechnology.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.TECHNOLOGY) + res.rewardTechnology.ToString();
                    GUISingleDrop.dropItemList.Add(itemTechnology);
                }
                if (res.rewardContribution > 0)
                {
                    GUISingleDrop.DropItem itemContribution = new GUISingleDrop.DropItem();
                    itemContribution.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    itemContribution.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.CONTRIBUTION) + res.rewardContribution.ToString();
                    GUISingleDrop.dropItemList.Add(itemContribution);
                }
                if (res.rewardFeat > 0)
                {
                    GUISingleDrop.DropItem itemFeat = new GUISingleDrop.DropItem();
                    itemFeat.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    itemFeat.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.FEAT) + res.rewardFeat.ToString();
                    GUISingleDrop.dropItemList.Add(itemFeat);
                }
                // Each reward item becomes one icon entry with a count of 1, in response order.
                for (int i = 0; i < res.rewardItems.Count; ++i)
                {
                    GUISingleDrop.DropItem itemGeneral = new GUISingleDrop.DropItem();
                    itemGeneral.type = GUISingleDrop.ItemType.ITEM_ICON;
                    itemGeneral.obj = res.rewardItems[i].itemId;
                    itemGeneral.num = 1;
                    GUISingleDrop.dropItemList.Add(itemGeneral);
                }
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUISingleDrop>(delegate(GUISingleDrop gui)
                {
                    gui.UpdateData();
                });
            });
            // Runs as soon as PlayTaskEffect returns, outside the callback, so it does not depend
            // on when the reward callback runs.
            Globals.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();
        }
    }

    /// <summary>
    /// Success needs no client action. Failures are only logged with the error code.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.GS2C_GM_TECHNOLOGY_COMPLETE, typeof(GS2C_Manager_Technology_Complete_Res))]
    public void ReceiveGMTechnologyComplete(Packet pak)
    {
        GS2C_Manager_Technology_Complete_Res res = (GS2C_Manager_Technology_Complete_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
        }
        else
        {
            Debug.Log("Error!!! ErrorCode = " + res.errorCode + " in NetReceiver::ReceiveGMTechnologyComplete.");
        }
    }

    /// <summary>
    /// Closes the feedback window on success. The window is fetched and closed directly, so it is
    /// expected to be open when this response arrives.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_PLAYER_FEED_BACK_REQ, typeof(GS2C_Player_Feed_Back_Res))]
    public void ReceivePlayerFeedback(Packet pak)
    {
        GS2C_Player_Feed_Back_Res res = (GS2C_Player_Feed_Back_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIFeedback>().Close();
        }
    }

    /// <summary>
    /// Success needs no client action in this handler. Failures are only logged with the error
    /// code.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_BUY_OIL_INGOT, typeof(GS2C_Buy_Oil_Res))]
    public void ReceiveBuyOil(Packet pak)
    {
        GS2C_Buy_Oil_Res res = (GS2C_Buy_Oil_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            
        }
        else
        {
            Debug.Log("Error!!! ErrorCode = " + res.errorCode + " in NetReceiver::ReceiveBuyOil.");
        }
    }

}
