/*
 * Handles server responses for tasks, harbor generals and the arena, each routed here by a
 * PacketHandlerAttribute that pairs an opcode with its response type. Each handler casts
 * pak.m_object to that type, and in most handlers nothing is applied unless errorCode is 10000. On
 * success, a handler rewrites shared state held by the Globals singleton: the MTaskManager task
 * lists, the player's MActorData, or the MHQGeneralManager recruit lists. It then refreshes or
 * creates a GUI window, or notifies a publisher. The task handlers feed each other: completing a
 * task sends RequestTaskGetAccept, whose reply rebuilds the can-accept list that ReceiveTaskAccept
 * checks before it takes on a task.
 */
using System.Collections.Generic;
using UnityEngine;
using sg;
using System;

public partial class NetReceiver : Singleton<NetReceiver>
{
    //插入一个任务完成事件的接受方法

    [PacketHandlerAttribute(PacketOpcode.C2GS_TASK_GETCOMPLETE_REQ, typeof(GS2C_Task_Complete_Res))]
    public void ReceiveTaskComplete(Packet pak)
    {
        Debug.Log("------------------------ReceiveTaskComplete-------000----------------");
        // The attribute pairs this opcode with GS2C_Task_Complete_Res, so m_object is expected to
        // hold that type. Any other type makes the as-cast yield null, and reading res.errorCode
        // then throws.
        GS2C_Task_Complete_Res res = pak.m_object as GS2C_Task_Complete_Res;

        // Code 10000 runs the full path: list bookkeeping, a reward warship, the fleet-name
        // prompt, the reward effect and drop list, the teaching notice and analytics. Code 21015
        // runs only the bookkeeping and the prompt, and any other code changes nothing.
        if (10000 == res.errorCode)
        {
            //从未完成任务列表中移除该任务，加入完成任务列表
            for (int i = 0; i < Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Count; i++ )
            {
                // Entries are matched by Task_ID, and the matched TaskData instance itself is
                // passed to Remove.
                if (Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i].Task_ID == res.taskId)
                {
                    Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Remove(Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i]);
                }
            }
            // The task id is added to the finished list even when no unfinished entry matched it.
            // The follow-up RequestTaskGetAccept is answered in ReceiveTaskGetAccept, which
            // rebuilds _mCanAcceptList from the server's reply.
            Singleton<Globals>.Instance.MTaskManager._mFinishedList.Add(res.taskId);
            //更新可接取任务
            NetSender.Instance.RequestTaskGetAccept();

            if (null != res.warshipInfo)//客户端更新奖励战舰数据,服务器若没有奖励战舰，则shipid==0
            {
                // Once both checks pass, a fresh WarshipData is built entirely from the response
                // and handed to UpdateWarshipData on the player data.
                if (res.warshipInfo.shipId > 0)//ShipID>0 才是有效战舰
                {
                    GS2C_Task_Complete_Res.WarShip_Info warship = res.warshipInfo;
                    WarshipData data = new WarshipData();
                    data.WarShipID = warship.shipId;
                    data.BasicData.LogicID = warship.logicId;
                    data.BasicData.Name = warship.shipName;
                    // The integer typeID is cast straight to the enum, so a value with no named
                    // member still passes through and ends up in the switch's default case.
                    data.BasicData.TypeID = (EWarshipSmallType)warship.typeID;
                    // The big type is derived from the small type. SelfPropelledRocketLauncher
                    // gives RocketLauncher; SelfPropelledGun and every other small type give Tank.
                    switch(data.BasicData.TypeID)
                    {
                        case EWarshipSmallType.SelfPropelledRocketLauncher:
                            data.BasicData.Type = EWarshipBigType.RocketLauncher;
                            break;
                        case EWarshipSmallType.SelfPropelledGun:
                            data.BasicData.Type = EWarshipBigType.Tank;
                            break;
                        default:
                            data.BasicData.Type = EWarshipBigType.Tank;
                            break;

                    }

                    // Skill, life and combat stats come from WarShipBasicInfo into PropertyData.
                    // Tonnage is the one field from that block that goes into BasicData instead.
                    data.BasicData.TraitID = warship.WarShipBasicInfo.skillId;
                    data.PropertyData.Life = warship.WarShipBasicInfo.life;
                    data.PropertyData.MaxLife = warship.WarShipBasicInfo.maxLife;
                    data.PropertyData.SeaAttack = warship.WarShipBasicInfo.Sea_Attack;
                    data.PropertyData.SubmarineAttack = warship.WarShipBasicInfo.Submarine_Attack;
                    data.PropertyData.SkillAttack = warship.WarShipBasicInfo.Skill_Attack;
                    data.PropertyData.HitRate = warship.WarShipBasicInfo.hitRate;
                    data.PropertyData.Defense = warship.WarShipBasicInfo.defense;
                    data.PropertyData.DodgeRate = warship.WarShipBasicInfo.dodgeRate;
                    data.BasicData.Tonnage = warship.WarShipBasicInfo.ton;

                    data.WarshipGeneralID = warship.warshipGeneral.generalListId;
                    // HasGeneral is false only when the general list id equals
                    // GeneralBasicData.INVALID_ID. Any other value counts as an assigned general.
                    if (data.WarshipGeneralID == GeneralBasicData.INVALID_ID)
                    {
                        data.HasGeneral = false;
                    }
                    else
                    {
                        data.HasGeneral = true;
                    }
                    // The new ship's equipment collection is emptied before the data is passed on,
                    // so no equipment entries go with it.
                    data.EquipmentDatas.Clear();
                    Singleton<Globals>.Instance.MGameDataManager.MActorData.UpdateWarshipData(data);
                }
            }
            // Two word-table texts are compared with the player's current fleet name, each paired
            // with one task id. For example, completing 700000160 while FleetName equals the text
            // of 30000002 opens the prompt. Completing 700010160 instead needs the text of
            // 30000003.
            string shipName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000002);
            string shipName1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000003);
            if ((700000160 == res.taskId && Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.FleetName == shipName)
                || ( 700010160 == res.taskId && Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.FleetName == shipName1))
            {                
                // The callback runs on the created GUILogin. It sets _uiType before calling
                // GoToLoginType, so the window is in fleet-name mode when it switches to
                // FleetNameInput.
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUILogin>(delegate(GUILogin gui)
                {
                    gui._uiType = GUILogin.EUIType.UIFleetName;
                    gui.GoToLoginType(GUILogin.LoginType.FleetNameInput);
                });
            }

            // The completion effect plays first. Clearing the current task and building the reward
            // display both happen only inside its end callback, which captures res, so they run
            // after the effect finishes and not during this handler.
            Singleton<Globals>.Instance.M3DItemManager.PlayTaskEffect(false, () =>
                {
                    Debug.Log("SystemEffect play end~~~~~~~~~~~~~PlayTaskEffect false");
                    Singleton<Globals>.Instance.MTaskManager.ClearCurTask();

                    // Each numeric reward becomes a text entry only when it is above zero, so zero
                    // or negative amounts show nothing. The text is the GetPrName prefix followed
                    // by the number; rewardExp 150, for example, gives the EXP prefix then "150".
                    if (res.rewardExp > 0)
                    {
                        GUISingleDrop.DropItem item_exp = new GUISingleDrop.DropItem();
                        item_exp.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item_exp.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.EXP) + res.rewardExp;
                        GUISingleDrop.dropItemList.Add(item_exp);
                    }

                    if (res.rewardMoney > 0)
                    {
                        GUISingleDrop.DropItem item_money = new GUISingleDrop.DropItem();
                        item_money.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item_money.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.MONEY) + res.rewardMoney;
                        GUISingleDrop.dropItemList.Add(item_money);
                    }

                    if (res.rewardTechnology > 0)
                    {
                        GUISingleDrop.DropItem item_technology = new GUISingleDrop.DropItem();
                        item_technology.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item_technology.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.TECHNOLOGY) + res.rewardTechnology;
                        GUISingleDrop.dropItemList.Add(item_technology);
                    }

                    if (res.rewardContribution > 0)
                    {
                        GUISingleDrop.DropItem item_contribution = new GUISingleDrop.DropItem();
                        item_contribution.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item_contribution.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.CONTRIBUTION) + res.rewardContribution;
                        GUISingleDrop.dropItemList.Add(item_contribution);
                    }

                    if (res.rewardFeat > 0)
                    {
                        GUISingleDrop.DropItem item_feat = new GUISingleDrop.DropItem();
                        item_feat.type = GUISingleDrop.ItemType.ITEM_TEXT;
                        item_feat.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.FEAT) + res.rewardFeat;
                        GUISingleDrop.dropItemList.Add(item_feat);
                    }

                    // Every entry in rewardItems becomes an icon entry keyed by itemId, and num is
                    // set to 1 for each one.
                    for (int i = 0; i < res.rewardItems.Count; i++)
                    {
                        GUISingleDrop.DropItem item = new GUISingleDrop.DropItem();
                        item.type = GUISingleDrop.ItemType.ITEM_ICON;
                        item.obj = res.rewardItems[i].itemId;
                        item.num = 1;
                        GUISingleDrop.dropItemList.Add(item);
                    }

                    // All entries were appended to the static GUISingleDrop.dropItemList above.
                    // UpdateData on the created window is what reads them for display.
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUISingleDrop>(delegate(GUISingleDrop gui)
                    {
                        gui.UpdateData();
                    });
                });

            //新手教学管理器触发通知函数
            Singleton<Globals>.Instance.MTeachManager.NewTaskFinishedEvent(res.taskId);

            // The task id as a string names the mission for TalkingDataGA, together with the
            // player's highest-level general, and is also sent as the value of the TaskComplete
            // custom statistics event.
            string eventName = res.taskId.ToString();

            TalkingDataGA.MissionCompleted(eventName, Singleton<Globals>.Instance.MGameDataManager.MActorData.GetHighestLevelGeneral());
            Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.TaskComplete, "Task", res.taskId.ToString());

        }
        else if (21015 == res.errorCode)
        {//策划说：返回任务已完成21015没有错，也算是完成了该任务
            //从未完成任务列表中移除该任务，加入完成任务列表
            for (int i = 0; i < Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Count; i++)
            {
                // The 21015 branch repeats the same bookkeeping: it removes the unfinished entry,
                // records the id as finished and requests a new can-accept list.
                if (Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i].Task_ID == res.taskId)
                {
                    Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Remove(Singleton<Globals>.Instance.MTaskManager._mUnfinishList[i]);
                }
            }
            Singleton<Globals>.Instance.MTaskManager._mFinishedList.Add(res.taskId);
            //更新可接取任务
            NetSender.Instance.RequestTaskGetAccept();
            // Only the fleet-name prompt is repeated here. This branch has no warship reward,
            // effect, drop list, teaching notice or analytics.
            string shipName = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000002);
            string shipName1 = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000003);
            if ((700000160 == res.taskId && Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.FleetName == shipName)
                || (700010160 == res.taskId && Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.FleetName == shipName1))
            {
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUILogin>(delegate(GUILogin gui)
                {
                    gui._uiType = GUILogin.EUIType.UIFleetName;
                    gui.GoToLoginType(GUILogin.LoginType.FleetNameInput);
                });
            }
        }
    }

    [PacketHandlerAttribute(PacketOpcode.C2GS_TASK_ACCEPT_REQ, typeof(GS2C_Task_Accept_Res))]
    public void ReceiveTaskAccept(Packet pak)
    {
        // Task accept response; the opcode and type are paired by the attribute in the same way as
        // in the other handlers.
        GS2C_Task_Accept_Res res = pak.m_object as GS2C_Task_Accept_Res;
        // Codes 10000 and 21008 both go down the accept path, and any other code leaves every list
        // unchanged.
        if (10000 == res.errorCode || 21008 ==res.errorCode)
        {
            //如果要接取的任务不在CanAcceptList中，则不接收
            if (!Singleton<Globals>.Instance.MTaskManager._mCanAcceptList.Contains(res.taskId))
            {
                // The id must still be in _mCanAcceptList, and it is removed from that list
                // further down. A second response for the same task therefore finds it gone and
                // returns here, so the task is not added twice.
                return;
            }

            Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.TaskAccept, "AcceptTask", res.taskId.ToString());
            // The task table is loaded and then indexed by Task_ID. Since it is a Dictionary, an
            // id that is missing from the config throws KeyNotFoundException at the type and
            // category lookups.
            TaskConfig taskConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<TaskConfig>();
            Dictionary<int, TaskConfig.TaskObject> TaskList;
            taskConfig.GeTaskObjectList(out TaskList);
            //在可接列表中移除接取的任务
            Singleton<Globals>.Instance.MTaskManager._mCanAcceptList.Remove(res.taskId);

            // A newly accepted task starts with zero kills and with its pass, arrival and
            // completed flags all false.
            TaskData task = new TaskData();
            task.Task_ID = res.taskId;
            task.KilledPNCNum = 0;
            task.IsPass = false;
            task.IsArrival = false;
            task.TaskIsCompleted = false;

            // Only Task_Type 1 starts in TALKSTATE.COMPLETE. Every other type starts in MIDDLE.
            if (1 == TaskList[task.Task_ID].Task_Type)//对话任务
            {
                task.State = TALKSTATE.COMPLETE;
            }
            else
            {
                task.State = TALKSTATE.MIDDLE;
            }

            //主线任务优先显示，接取时插入主线集合
            if (1 == TaskList[task.Task_ID].Task_Category)
            {
                // Category 1 tasks are inserted at index 0 and all others are appended. If
                // category-1 tasks A and then B are accepted, the list reads B, A, followed by the
                // other tasks.
                Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Insert(0, task);
            }
            else
            {
                Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Add(task);
            }


            // The accept effect's callback only logs. Nothing waits for it: the track view refresh
            // and the teaching notice below run immediately.
            Singleton<Globals>.Instance.M3DItemManager.PlayTaskEffect(true, () =>
            {
                Debug.Log("SystemEffect play end~~~~~~~~~~~~~PlayTaskEffect true");
            });

            // The track view is refreshed after _mUnfinishList has changed, so it shows the newly
            // added task.
            Singleton<Globals>.Instance.MTaskManager.UpdateTaskTrackView();
            //新手教学管理器触发通知函数
            Singleton<Globals>.Instance.MTeachManager.NewTaskAcceptedEvent(res.taskId);
        }
    }

    //获取可以已经接取的任务列表
    [PacketHandlerAttribute(PacketOpcode.C2GS_TASK_GETACCEPT_REQ, typeof(GS2C_Task_GetAccept_Res))]
    public void ReceiveTaskGetAccept(Packet pak)
    {
        // On 10000 the can-accept list is replaced with the server's tasks. On any other code the
        // list is left as it was, but the track window is still refreshed.
        GS2C_Task_GetAccept_Res res = pak.m_object as GS2C_Task_GetAccept_Res;
        if (10000 == res.errorCode)
        {
            // The list is cleared before it is refilled, so ids from an earlier reply never carry
            // over, and the ids keep the server's order.
            Singleton<Globals>.Instance.MTaskManager._mCanAcceptList.Clear();
            for (int i = 0; i < res.tasks.Count; i++)
            {
                Singleton<Globals>.Instance.MTaskManager._mCanAcceptList.Add(res.tasks[i].taskId);
            }

            // The track window may not exist; it is refreshed only if GetGUIWindow returns one.
            GUITaskTrack handel = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
            if (null != handel)
            {
                handel.UpdateData();
            }
        }
        else
        {
            GUITaskTrack handel = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
            if (null != handel)
            {
                handel.UpdateData();
            }
        }
    }

    [PacketHandlerAttribute(PacketOpcode.GENERAL_GET_HARBOR_GENERAL_REQ, typeof(General_GetHarborGeneral_Res))]
    public void ReceiveGeneralGetHarborGeneral(Packet pak)
    {
        // Rebuilds the harbor's recruitable generals from the response and then opens the
        // headquarters window.
        General_GetHarborGeneral_Res res = pak.m_object as General_GetHarborGeneral_Res;
        if (10000 == res.errorCode)
        {
            int maxGeneralNumber = res.maxGeneralNumber;               //可招募数量上限
            int recruitGeneralNumber = res.recruitGeneralNumber;       //已招募数量
            // All three profession lists are cleared before refilling, so each reply fully
            // replaces the earlier recruit data.
            Singleton<Globals>.Instance.MHQGeneralManager.ClearHQRecruitGeneraDataList(EGeneralProfession.CARRIER_GENERAL);
            Singleton<Globals>.Instance.MHQGeneralManager.ClearHQRecruitGeneraDataList(EGeneralProfession.SURFACE_SHIP_GENERAL);
            Singleton<Globals>.Instance.MHQGeneralManager.ClearHQRecruitGeneraDataList(EGeneralProfession.SUBMARINE_GENERAL);
            // The three loops differ only in their source and profession. aircraftCarriers map to
            // CARRIER_GENERAL, submarines to SUBMARINE_GENERAL and artilleries to
            // SURFACE_SHIP_GENERAL.
            foreach (General_GetHarborGeneral_Res.HarborGeneralItem temp in res.aircraftCarriers)
            {
                HQGeneralData generalItem = new HQGeneralData();
                generalItem.GeneralData.GeneralID = temp.generalListId;
                generalItem.GeneralData.BasicData.LogicID = temp.generalId;
                generalItem.GeneralData.BasicData.Profession = EGeneralProfession.CARRIER_GENERAL;
                generalItem.GeneralData.BasicData.Avatar = temp.generalAvatar;
                generalItem.GeneralData.BasicData.Level = temp.generalDegree;
                // PropertyData may be null on a new HQGeneralData; it is created here before the
                // three stats are written into it.
                if (generalItem.GeneralData.PropertyData == null)
                {
                    generalItem.GeneralData.PropertyData = new GeneralPropertyData();
                }
                generalItem.GeneralData.PropertyData.Valiant = temp.generalChivalrous;
                generalItem.GeneralData.PropertyData.Command = temp.generalCommand;
                generalItem.GeneralData.PropertyData.Intelligence = temp.generalIntelligence;

                // Harbor generals are never marked as admiral.
                generalItem.GeneralData.BasicData.IsAdmiral = false;
                //技能
                generalItem.GeneralData.SkillDatas.Clear();

                // Each skill id is wrapped in SkillData and filled from config before it is
                // stored. The key is the SkillLogicID read after that fill.
                for (int i = 0; i < temp.generalSkill.Count; ++i)
                {
                    SkillData tSkillData = new SkillData(temp.generalSkill[i]);
                    tSkillData.FillDataFromConfig();
                    generalItem.GeneralData.SkillDatas.Add(tSkillData.BasicData.SkillLogicID, tSkillData);
                }
                // A harbor general holds no warship, so both the ship id and the ship logic id are
                // set to WarshipData.INVALID_ID.
                generalItem.GeneralData.HoldWarshipID = WarshipData.INVALID_ID;
                generalItem.GeneralData.HoldWarshipLogicID = WarshipData.INVALID_ID;
                // The basic data is filled from config only after LogicID, Profession, Avatar and
                // Level have been set from the server.
                generalItem.GeneralData.BasicData.FillDataFromConfig();
                // The server status is cast directly to GeneralState. The money, ingot and rank
                // costs are then copied from the server as they are.
                generalItem.State = (GeneralState)temp.status;
                generalItem.RecuitMoney = temp.needMoney;
                generalItem.RecuitGoldIngot = temp.needIngot;
                generalItem.RecuitRankRequire = temp.needRank;
                Singleton<Globals>.Instance.MHQGeneralManager.AddRecruitGeneralData(generalItem);
            }
            foreach (General_GetHarborGeneral_Res.HarborGeneralItem temp in res.submarines)
            {
                // Same construction as the carrier loop, with SUBMARINE_GENERAL as the profession.
                HQGeneralData generalItem = new HQGeneralData();
                generalItem.GeneralData.GeneralID = temp.generalListId;
                generalItem.GeneralData.BasicData.LogicID = temp.generalId;
                generalItem.GeneralData.BasicData.Profession = EGeneralProfession.SUBMARINE_GENERAL;
                generalItem.GeneralData.BasicData.Avatar = temp.generalAvatar;
                generalItem.GeneralData.BasicData.Level = temp.generalDegree;
                if (generalItem.GeneralData.PropertyData == null)
                {
                    generalItem.GeneralData.PropertyData = new GeneralPropertyData();
                }
                generalItem.GeneralData.PropertyData.Valiant = temp.generalChivalrous;
                generalItem.GeneralData.PropertyData.Command = temp.generalCommand;
                generalItem.GeneralData.PropertyData.Intelligence = temp.generalIntelligence;
                generalItem.GeneralData.BasicData.IsAdmiral = false;
                //技能
                generalItem.GeneralData.SkillDatas.Clear();
                for (int i = 0; i < temp.generalSkill.Count; ++i)
                {
                    SkillData tSkillData = new SkillData(temp.generalSkill[i]);
                    tSkillData.FillDataFromConfig();
                    generalItem.GeneralData.SkillDatas.Add(tSkillData.BasicData.SkillLogicID, tSkillData);
                }
                generalItem.GeneralData.HoldWarshipID = WarshipData.INVALID_ID;
                generalItem.GeneralData.HoldWarshipLogicID = WarshipData.INVALID_ID;
                generalItem.GeneralData.BasicData.FillDataFromConfig();
                generalItem.State = (GeneralState)temp.status;
                generalItem.RecuitMoney = temp.needMoney;
                generalItem.RecuitGoldIngot = temp.needIngot;
                generalItem.RecuitRankRequire = temp.needRank;
                Singleton<Globals>.Instance.MHQGeneralManager.AddRecruitGeneralData(generalItem);
            }
            foreach (General_GetHarborGeneral_Res.HarborGeneralItem temp in res.artilleries)
            {
                // Same construction as the carrier loop, with SURFACE_SHIP_GENERAL as the
                // profession.
                HQGeneralData generalItem = new HQGeneralData();
                generalItem.GeneralData.GeneralID = temp.generalListId;
                generalItem.GeneralData.BasicData.LogicID = temp.generalId;
                generalItem.GeneralData.BasicData.Profession = EGeneralProfession.SURFACE_SHIP_GENERAL;
                generalItem.GeneralData.BasicData.Avatar = temp.generalAvatar;
                generalItem.GeneralData.BasicData.Level = temp.generalDegree;
                if (generalItem.GeneralData.PropertyData == null)
                {
                    generalItem.GeneralData.PropertyData = new GeneralPropertyData();
                }
                generalItem.GeneralData.PropertyData.Valiant = temp.generalChivalrous;
                generalItem.GeneralData.PropertyData.Command = temp.generalCommand;
                generalItem.GeneralData.PropertyData.Intelligence = temp.generalIntelligence;

                generalItem.GeneralData.BasicData.IsAdmiral = false;
                //技能
                generalItem.GeneralData.SkillDatas.Clear();
                for (int i = 0; i < temp.generalSkill.Count; ++i)
                {
                    SkillData tSkillData = new SkillData(temp.generalSkill[i]);
                    tSkillData.FillDataFromConfig();
                    generalItem.GeneralData.SkillDatas.Add(tSkillData.BasicData.SkillLogicID, tSkillData);
                }
                generalItem.GeneralData.HoldWarshipID = WarshipData.INVALID_ID;
                generalItem.GeneralData.HoldWarshipLogicID = WarshipData.INVALID_ID;
                generalItem.GeneralData.BasicData.FillDataFromConfig();
                generalItem.State = (GeneralState)temp.status;
                generalItem.RecuitMoney = temp.needMoney;
                generalItem.RecuitGoldIngot = temp.needIngot;
                generalItem.RecuitRankRequire = temp.needRank;
                Singleton<Globals>.Instance.MHQGeneralManager.AddRecruitGeneralData(generalItem);
            }
            // The window is created or updated only after all three lists have been filled, so
            // UpdateData sees the complete data.
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIHeadQuarter>(delegate(GUIHeadQuarter gui)
            {
                gui.UpdateData();
            });
        }
    }

    [PacketHandlerAttribute(PacketOpcode.GENERAL_RECRUIT_REQ, typeof(General_Recruit_Res))]
    public void ReceiveRecuitGeneral(Packet pak)
    {
        // Recruit response: the harbor entry is looked up by generalId, then given the server's
        // generalListId and the RECRUITED state.
        General_Recruit_Res res = pak.m_object as General_Recruit_Res;
        if (10000 == res.errorCode)
        {
            HQGeneralData tData = Singleton<Globals>.Instance.MHQGeneralManager.GetRecruitGeneralData(res.generalId);
            if (null != tData)
            {
                tData.GeneralData.GeneralID = res.generalListId;
                tData.State = GeneralState.RECRUITED;
            }

            //Handle Ui
            GUIHeadQuarter gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIHeadQuarter>();
            if (null != gui)
            {
                // The window is refreshed and the animation played only when the window exists and
                // IsVisible is true; otherwise only the data changes.
                if (gui.IsVisible)
                {
                    gui.UpdateData();
                    gui.UpdataPlayAni(tData);
                }
            }

            // Subscribers are notified whenever the code is 10000, whether or not the harbor entry
            // or the window was found.
            _mPublisher.NotifyGeneralListChange(res.errorCode, res.generalListId);
        }
    }

    [PacketHandlerAttribute(PacketOpcode.GENERAL_RECALL_REQ, typeof(General_Recall_Res))]
    public void ReceiveGeneralRecall(Packet pak)
    {
        // Recall response: the harbor entry found by generalId is set to RECRUITED. Unlike
        // recruit, its GeneralID is left unchanged.
        General_Recall_Res res = pak.m_object as General_Recall_Res;
        if (10000 == res.errorCode)
        {
            HQGeneralData tData = Singleton<Globals>.Instance.MHQGeneralManager.GetRecruitGeneralData(res.generalId);
            if (null != tData)
            {
                tData.State = GeneralState.RECRUITED;
            }
            //更新
            GUIHeadQuarter gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIHeadQuarter>();
            if (null != gui)
            {
                if (gui.IsVisible)
                {
                    gui.UpdateData();
                    gui.UpdataPlayAni(tData);
                }
            }

            _mPublisher.NotifyGeneralListChange(res.errorCode, res.generalListId);
        }
    }
    [PacketHandlerAttribute(PacketOpcode.GENERAL_LEAVE_REQ, typeof(General_Leave_Res))]
    public void ReceiveGeneralLeave(Packet pak)
    {
        // Leave response: the general is removed from the player's own list by generalListId, and
        // its harbor entry, found by generalId, is marked DISMISSED.
        General_Leave_Res res = pak.m_object as General_Leave_Res;
        if (10000 == res.errorCode)
        {
            //将该船长从玩家船长列表中移除
            Singleton<Globals>.Instance.MGameDataManager.MActorData.RemoveGeneralData(res.generalListId);

            //修改船坞船长显示列表中的船长对应状态
            HQGeneralData tData = Singleton<Globals>.Instance.MHQGeneralManager.GetRecruitGeneralData(res.generalId);
            if (null != tData)
            {
                tData.State = GeneralState.DISMISSED;
            }


            //Handle Ui
            GUIHeadQuarter gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIHeadQuarter>();
            if (null != gui)
            {
                if (gui.IsVisible)
                {
                    // On leave, only UpdateData runs; no animation is played.
                    gui.UpdateData();
                }
            }

            _mPublisher.NotifyGeneralListChange(res.errorCode, res.generalListId);
        }
    }

    /// <summary>
    /// 竞技场
    /// </summary>
    /// <param name="pak"></param>
    #region Arena
    [PacketHandlerAttribute(PacketOpcode.C2GS_ARENA_INFO_REQ, typeof(GS2C_Arena_Info_Res))]
    public void ReceivArenaInfo(Packet pak)
    {
        // Arena info response: it rebuilds the rankings and the push list, copies the counters and
        // opens the arena window.
        GS2C_Arena_Info_Res res = pak.m_object as GS2C_Arena_Info_Res;
        if (10000 == res.errorCode)
        {
            PlayerData player = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            // The ranking dictionary is cleared and then keyed from 1 in server order because of
            // the pre-increment. Three entries give keys 1, 2 and 3.
            player.MHoldArenaGeneralDataList.Clear();
            int i = 0;
            foreach (var item in res.arenaRoleRanking)
            {
                ArenaGeneralData data = new ArenaGeneralData();
                data.admiralDegree = item.admiralDegree;
                data.admiralAvatar = item.admiralAvatar;
                data.admiralName = item.admiralName;
                data.ranking = item.ranking;
                data.roleId = item.roleId;
                data.deviceModel = item.deviceModel;
                player.MHoldArenaGeneralDataList.Add(++i, data);
            }
            // The counter is reset, so the push list is also keyed 1..n in its own server order.
            i = 0;
            player.MHoldArenaPushDataList.Clear();
            foreach (var item in res.arenaPush)
            {
                ArenaPushData data = new ArenaPushData();
                data.roleId = item.roleId;
                data.admiralName = item.admiralName;
                data.rankingTop = item.rankingTop;
                data.rankingChange = item.rankingChange;
                data.winningStreakNum = item.winningStreakNum;
                data.deviceModel = item.deviceModel;
                player.MHoldArenaPushDataList.Add(++i, data);
            }
            // The battle count, reward time, reward amounts, ranking, cooldown and today's
            // purchase count all overwrite the player's stored values.
            Singleton<Globals>.Instance.MGameDataManager.MActorData.RankingBattleNum = res.Ranking_Battle_Num;//挑战次数
            Singleton<Globals>.Instance.MGameDataManager.MActorData.RankingRewardReciveTime = res.Ranking_Reward_Recive_Time;//上次领奖时间
            Singleton<Globals>.Instance.MGameDataManager.MActorData.RewardArenaFeat = res.arenaRoleReward.arenaFeat;
            Singleton<Globals>.Instance.MGameDataManager.MActorData.RewardArenaMoney = res.arenaRoleReward.arenaMoney;
            Singleton<Globals>.Instance.MGameDataManager.MActorData.RoleRanking = res.Role_Ranking;//当前排名
            Singleton<Globals>.Instance.MGameDataManager.MActorData.RankingBattleCD = res.Ranking_Battle_CD;//战斗cd
            Singleton<Globals>.Instance.MGameDataManager.MActorData.TodayBuyBattleNum = res.arenaBattleBuyNum;
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIArena>(delegate(GUIArena gui)
            {
                // An open activity window is closed before the arena window is populated.
                GUIActivity gui1 = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
                if (gui1 != null)
                {
                    gui1.Close();
                }
                gui.SetRefreshTime(res.Ranking_Reward_Recive_Time, res.Ranking_Battle_CD);
                // arenaBattleReward is checked for null, and the battle reward is passed on only
                // when it is present. UpdateData(true) and hiding the radar scan run either way.
                if (res.arenaBattleReward != null)
                {
                    gui.SetBattleRewardInfo(res.arenaBattleReward.arenaBattleFeat, res.arenaBattleReward.arenaBattleMoney);
                }
                gui.UpdateData(true);

                GUIRadarScan.Hide();
            }
            );
        }
    }

    [PacketHandlerAttribute(PacketOpcode.C2GS_ARENA_ADD_BATTLE_NUM_REQ, typeof(GS2C_Arena_Add_Battle_Num_Res))]
    public void ReceivArenaAddBattleNum(Packet pak)
    {
        GS2C_Arena_Add_Battle_Num_Res res = pak.m_object as GS2C_Arena_Add_Battle_Num_Res;
        if (10000 == res.errorCode)
        {
            // The server's count replaces the local battle count. TodayBuyBattleNum is raised
            // locally by one for each successful response.
            Singleton<Globals>.Instance.MGameDataManager.MActorData.RankingBattleNum = res.Arena_Battle_Num;
            ++Singleton<Globals>.Instance.MGameDataManager.MActorData.TodayBuyBattleNum;
  
            GUIArena gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArena>();
            // The Unity object's bool conversion is false for a missing or destroyed window, so
            // the label is updated only when the window is live.
            if (gui)
            {
                gui.SetRankingBattleNum(res.Arena_Battle_Num);
            }
        }
    }

    [PacketHandlerAttribute(PacketOpcode.C2GS_ARENA_RANKING_TOP_REQ, typeof(GS2C_Arena_Ranking_Top_Res))]
    public void ReceivArenaRankingTop(Packet pak)
    {
        GS2C_Arena_Ranking_Top_Res res = pak.m_object as GS2C_Arena_Ranking_Top_Res;
        if (10000 == res.errorCode)
        {
            PlayerData player = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            // The top list is rebuilt and keyed from 1, like the rankings in ReceivArenaInfo.
            player.MHoldArenaRankingTopList.Clear();
            int i = 0;
            foreach (var item in res.arenaRankingTop)
            {
                ArenaGeneralData data = new ArenaGeneralData();
                data.admiralDegree = item.admiralDegree;
                data.admiralName = item.admiralName;
                data.roleId = item.roleId;
                data.ranking = item.arenaRanking;
                data.deviceModel = item.deviceModel;
                player.MHoldArenaRankingTopList.Add(++i, data);
            }
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIArenaTop>(delegate(GUIArenaTop gui)
            {
                gui.UpdateData();
            }
            );
        }
    }

    [PacketHandlerAttribute(PacketOpcode.C2GS_ARENA_BATTLE_LOG_REQ, typeof(GS2C_Arena_Battle_Log_Res))]
    public void ReceivArenaBattleLog(Packet pak)
    {
        GS2C_Arena_Battle_Log_Res res = pak.m_object as GS2C_Arena_Battle_Log_Res;
        if (10000 == res.errorCode)
        {
            PlayerData player = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            player.MHoldArenaBattleLogList.Clear();
            // The battle log uses a post-increment, so its keys start at 0, unlike the other arena
            // lists. Two entries give keys 0 and 1.
            int i = 0;
            foreach (var item in res.battleLog)
            {
                ArenaBattleLogData data = new ArenaBattleLogData();
                data.admiralName = item.admiralName;
                data.attackerRoleId = item.attackerRoleId;
                data.attackedRoleId = item.attackedRoleId;
                data.isSelfWinner = item.isWinner;
                data.battleTime = item.battleTime;
                data.rankChange = item.rankChange;
                data.battleFile = item.battleFile;
                data.selfLastRanking = item.rankNumLast;
                data.selfNowRanking = item.rankNumNow;
                data.attackerDeviceMode = item.deviceModel;
                player.MHoldArenaBattleLogList.Add(i++, data);
            }

            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIArenaInfo>(delegate(GUIArenaInfo gui)
            {
                gui.UpdateData();
            }
            );
        }
    }

    [PacketHandlerAttribute(PacketOpcode.C2GS_ARENA_REDUCE_CD_REQ, typeof(GS2C_Arena_Reduce_CD_Res))]
    public void ReceivArenaReduceCD(Packet pak)
    {
        // Only the open arena window is told the ingot cost; no player data is changed here.
        GS2C_Arena_Reduce_CD_Res res = pak.m_object as GS2C_Arena_Reduce_CD_Res;
        if (10000 == res.errorCode)
        {
            var gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArena>();
            if (gui)
            {
                gui.ClearReduceCD(res.costIngot);
            }
        }
    }

    /// <summary>
    /// 其他玩家打进前100名通知玩家
    /// </summary>
    /// <param name="pak"></param>
    [PacketHandlerAttribute(PacketOpcode.GS2C_Arena_Attacked_Log_Res, typeof(GS2C_Arena_Attacked_Log_Res))]
    public void ReceivArenaBeAttackedMsg(Packet pak)
    {
        // Each attacked-log entry is wrapped as an ArenaHintMsg and queued in HintMsgMgr. The
        // publisher is then notified once for the whole batch.
        GS2C_Arena_Attacked_Log_Res res = pak.m_object as GS2C_Arena_Attacked_Log_Res;
        if (10000 == res.errorCode)
        {
            foreach (GS2C_Arena_Attacked_Log_Res.Arena_Attacked_Log temp in res.arenaAttackedLog)
            {
                ArenaHintMsg arenaMsg = new ArenaHintMsg(temp);
                Singleton<Globals>.Instance.MGUIDataManager.HintMsgMgr.AddHintMsg(arenaMsg);
            }

            _mRewardPublisher.NotifyHintMsg(res.errorCode);
        }
    }

    //阅读竞技场战报
    [PacketHandlerAttribute(PacketOpcode.ARENA_BATTLE_LOG_VIEW_REQ, typeof(GS2C_Battle_Log_View_Res))]
    public void ReceivArenaBattleLogView(Packet pak)
    {
        // Reading one battle report only triggers the hint notification, and only on code 10000.
        GS2C_Battle_Log_View_Res res = pak.m_object as GS2C_Battle_Log_View_Res;
        if (10000 == res.errorCode)
        {
            _mRewardPublisher.NotifyHintMsg(res.errorCode);
        }
    }
       
    //阅读所有战报
    [PacketHandlerAttribute(PacketOpcode.C2GS_Battle_Log_View_All_Req, typeof(GS2C_Battle_Log_View_All_Res))]
    public void ReceivArenaBattleLogViewAll(Packet pak)
    {
        // Reading all reports likewise only triggers the hint notification, and only on code
        // 10000.
        GS2C_Battle_Log_View_All_Res res = pak.m_object as GS2C_Battle_Log_View_All_Res;
        if (10000 == res.errorCode)
        {
            _mRewardPublisher.NotifyHintMsg(res.errorCode);
        }
    }
    #endregion
}
