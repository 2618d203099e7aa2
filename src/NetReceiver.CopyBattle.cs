/*
 * Handles server replies for login conflicts, rank and level changes, port information and
 * investment, warships, copy lists, copy entry and exit, copy drops and battle start. Each handler
 * is tagged with a PacketHandler attribute naming an opcode and a response type, and casts
 * pak.m_object to that type. Most handlers act only when errorCode is 10000, and a few also react
 * to one specific other code. Results are written into shared state reached through Globals and
 * ItemDataManager, and are then shown by creating or updating GUI windows or by notifying
 * _mPublisher. Several handlers rely on one another: ReceiveEnterCopy looks up the copy list that
 * ReceiveGetCopyList builds, and it resets the drop data that ReceiveCopyDrops and
 * ReceiveEnterBattle later fill.
 */
using System;
using GameData.BattleGameData;
using sg;

//function of receiving the packet of network.
public partial class NetReceiver : Singleton<NetReceiver>
{
    /// <summary>
    /// Reacts to a multiple-login notice. When errorCode is 10000 it shows an OK dialog with a
    /// word-table text and then disconnects both the LS and the GS net managers. The two Disconnect
    /// calls come straight after the dialog request in this method and are not placed inside the
    /// dialog callback.
    /// </summary>
    [PacketHandler(PacketOpcode.GS2C_MULTIPLE_LOGIN, typeof(GS2C_Multiple_Login_Res))]
    public void ReceiverMultipleLogin(Packet pak)
    {
        GS2C_Multiple_Login_Res res = (GS2C_Multiple_Login_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // The text is read into a local first so that the dialog callback below can capture
            // it.
            string strowText = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20000013);
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
            {
                gui.SetDialogType(EDialogType.MULTIPLE_LOGIN, strowText);
            }, EDialogStyle.DialogOk);
            Singleton<Globals>.Instance.MLSNetManager.Disconnect();
            Singleton<Globals>.Instance.MGSNetManager.Disconnect();
        }
    }

    [PacketHandler(PacketOpcode.GS2C_MANAGER_KICK_OUT, typeof(GS2C_Manager_Kick_Out_Res))]
    public void ReceiverManagerKickout(Packet pak)
    {
        GS2C_Manager_Kick_Out_Res res = (GS2C_Manager_Kick_Out_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
        }
    }

    /// <summary>
    /// Applies a rank and level change. When isAtOnceShow is false the packet is only stored in
    /// PlayerInfoChangePacket. When it is true, the rank fields are copied into the actor's
    /// RankData, and each entry in generalInfos gets either the admiral level-up sequence or a
    /// short tip. The highest general value is then reported to statistics.
    /// </summary>
    [PacketHandler(PacketOpcode.GS2C_PLAYER_INFO_CHANGE_RES, typeof(GS2C_Send_Degree_Up_Res))]
    public void ReceivePlayerInfoChange(Packet pak)
    {
        GS2C_Send_Degree_Up_Res res = (GS2C_Send_Degree_Up_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
			PlayerData actorData = Singleton<Globals>.Instance.MGameDataManager.MActorData;

            if (res.isAtOnceShow)
            {
                // A roleRank of zero or less leaves RankData untouched and plays no rank effect.
                // The general loop below runs in either case.
                if (res.roleRank > 0)
                {
                    // Every rank field is assigned before LoadRankData is called, so that call
                    // runs only after all the fields hold the values from this response.
                    PlayerRankData playerRank = Singleton<Globals>.Instance.MGameDataManager.MActorData.RankData;
                    playerRank.chivalrousUp = res.chivalrousUp;
                    playerRank.commandUp = res.commandUp;
                    playerRank.CurrentRankFeat = res.roleFeat;
                    playerRank.intelligenceUp = res.intelligenceUp;
                    playerRank.maxLifeUp = res.maxLifeUp;
                    playerRank.MaxRankFeat = res.nextLevelFeat;
                    playerRank.itemID = res.itemId;
                    playerRank.RankLevel = res.roleRank;
                    playerRank.LoadRankData();
                    // GUIMainTank and GUIRank are created from the callback passed to
                    // PlayRankUpEffect, not directly in this method.
                    Singleton<Globals>.Instance.MGUIManager.PlayRankUpEffect(delegate()
                    {
                        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>(delegate(GUIMainTank gui)
                        {
                            gui.UpdateRankUp();
                        });
                        Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIRank>(delegate(GUIRank gui)
                        {
                            gui.InitInfo(true);
                        });
                    });
                }
                
                // There is one pass per general entry. An empty generalInfos skips the whole loop,
                // including the task-list check at its end.
                foreach (GS2C_Send_Degree_Up_Res.General_Basic_Info info in res.generalInfos)
                {
                    // generalData is read only in the non-admiral branch below.
                    GeneralData generalData = actorData.GetGeneralData(info.generalListId);
                    // For an admiral entry, the level-up effect callback reuses an open
                    // GUIMainTank when GetGUIWindow finds one and creates one otherwise. Either
                    // way, UpdateLevelLevelUp is called on a single window.
                    if (info.isAdmiral)
                    {
                        Singleton<Globals>.Instance.MGUIManager.PlayLevelUpEffect(delegate()
                        {
							Debug.Log("-------------------------------ReceivePlayerInfoChange Level up");
							
							if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null)
							{
								Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>().UpdateLevelLevelUp();
							}
							else
							{
								Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIMainTank>(delegate(GUIMainTank gui)
						        {
						            gui.UpdateLevelLevelUp();
						        });
							}
                        });
                        // This request and the teaching event run as soon as the effect has been
                        // started, using the actor's BasicData.Level at that moment, without
                        // waiting for the effect callback.
                        NetSender.Instance.RequestTaskGetAccept();
                        Singleton<Globals>.Instance.MTeachManager.NewLevelUpEvent(actorData.BasicData.Level);
                    }
                    else
                    {
                        // The word text is used as a format string, with the general's name as
                        // argument 0 and its level as argument 1. The result is prefixed with the
                        // PureGreen colour code and shown as a centre tip for 3 seconds.
                        string strtext = Singleton<Globals>.Instance.MDataTableManager.GetWordText(20700024);

                        string strshow = string.Format(strtext, generalData.BasicData.Name, generalData.BasicData.Level);

                        Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(
                            GUIFontColor.PureGreen + strshow, 3f);
                    }

                    // This is checked once per general entry. If both task lists stay empty, three
                    // entries send RequestTaskGetAccept three times here, plus once more for each
                    // admiral entry from the branch above.
                    if (Singleton<Globals>.Instance.MTaskManager._mCanAcceptList.Count == 0 && 
                        Singleton<Globals>.Instance.MTaskManager._mUnfinishList.Count == 0)
                    {
                        NetSender.Instance.RequestTaskGetAccept();
                    }
                }

                // 统计数据相关
                int id = actorData.GetHighestLevelGeneral();
                // The value returned by GetHighestLevelGeneral goes both to the analytics library
                // and to a custom UpdateLevel statistics event under the key "Level".
                TalkingDataGA.UpdateLevel(id);
                Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.UpdateLevel,
                    "Level", id);
            }
            else
            {
                // The flag is set to true on the stored response itself. When this same packet is
                // passed to the handler again, it takes the display branch instead of being stored
                // a second time. Only one packet is held, so a later stored packet replaces an
                // earlier one.
                res.isAtOnceShow = true;
                PlayerInfoChangePacket = pak;
            }
        }
    }

    /// <summary>
    /// Enters a port. The sea-area data is refreshed from res.seaPort, the next game state is set
    /// to port, and the current port's scene is loaded at the origin.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_ENTER_PORT_REQ, typeof(Enter_Port_Res))]
    public void ReceiveEnterPort(Packet pak)
    {
        Enter_Port_Res res = (Enter_Port_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            //港口数据
            Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.UpdateFromServerData(res.seaPort);

            //切换到港口状态
            Singleton<GameStatusManager>.Instance.MGameNextState = GameState.GAME_STATE_PORT;
            //切换场景
            string sceneName = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.BasicData.SceneName;
            // The scene name is read from MCurrentPortData only after the sea-area data has been
            // updated from the response.
            Singleton<Globals>.Instance.MSceneManager.ChangeScene(sceneName, UnityEngine.Vector3.zero);
            Singleton<Globals>.Instance.MStarter.StartLowPerformenceStat = true;
        }
    }

    /// <summary>
    /// Refreshes the fight view of the port held in MCurrentSeaAreaData.MPortData: country, camp,
    /// hold time, contest flag, reputation and flourish values. It then rebuilds the investment and
    /// fight record lists in server order and opens GUIPortInfo.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_FIGHT_PORT_INFO_REQ, typeof(GS2C_Fight_Port_Info_Res))]
    public void ReceivePortFightInfo(Packet pak)
    {
        GS2C_Fight_Port_Info_Res res = (GS2C_Fight_Port_Info_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            //港口数据
            PortData mPortData = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MPortData;
            mPortData.BasicData.CountryID = res.countryId;
            mPortData.BasicData.CampID = res.campId;
            // The response and client field names differ here: Hold_Days is stored as CaptureTime
            // and camp_change as IsCanContest.
            mPortData.BasicData.CaptureTime = res.Hold_Days;
            mPortData.BasicData.IsCanContest = res.camp_change;
            mPortData.BasicData.Reputation_Rate = res.Reputation_Rate;
            // Current_Flourishi_Value becomes the current FlourishValue, while the response's
            // Flourish_Value becomes FlourishValueNext.
            mPortData.FlourishData.FlourishValue = res.Current_Flourishi_Value;
            mPortData.FlourishData.FlourishLevel = res.Flourish_Level;
            mPortData.FlourishData.FlourishValueNext = res.Flourish_Value;

            //投资记录
            mPortData.InvestArrayData.listPortInfoInvest.Clear();
            // The list is cleared first, so an empty portInvest leaves an empty list rather than
            // the records of the previous port. Three entries in the response give three records
            // in the same order.
            foreach (GS2C_Fight_Port_Info_Res.Port_Invest invest in res.portInvest)
            {
                PortInvestArrayData.PortInfoInvest portInvest = new PortInvestArrayData.PortInfoInvest();
                portInvest.roleName = invest.roleName;
                portInvest.moneyInvest = invest.totalMoney;
                portInvest.influence = invest.affect;

                mPortData.InvestArrayData.listPortInfoInvest.Add(portInvest);
            }

            // The fight records are cleared and rebuilt in the same way, keeping only roleName and
            // fightValue from each entry.
            mPortData.FightArrayData.listPortInfoFight.Clear();
            foreach (GS2C_Fight_Port_Info_Res.Port_Fight fight in res.portFight)
            {
                PortFightArrayData.PortInfoFight portFight = new PortFightArrayData.PortInfoFight();
                portFight.roleName = fight.roleName;
                portFight.portFightOut = fight.fightValue;

                mPortData.FightArrayData.listPortInfoFight.Add(portFight);
            }

            // The callback does no setup. All port data above has already been stored before the
            // window is requested.
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIPortInfo>(delegate(GUIPortInfo gui)
            {
            });
        }
    }

    /// <summary>
    /// Refreshes the investment view. It writes into MCurrentPortData, whereas ReceivePortFightInfo
    /// writes into MCurrentSeaAreaData.MPortData. After the flourish, camp, reputation and money
    /// fields are stored, GUIPortInvest is created and told to UpdateData.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_PORT_INVERT_INFO_REQ, typeof(GS2C_Port_Invest_Info_Res))]
    public void ReceivePortInvestInfo(Packet pak)
    {
        GS2C_Port_Invest_Info_Res res = (GS2C_Port_Invest_Info_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.FlourishData.FlourishValue = res.Flourish_Value;
            Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.FlourishData.FlourishLevel = res.Flourish_Level;

            PortInvestArrayData mInvestData = Singleton<Globals>.Instance.MGameDataManager.MCurrentPortData.InvestArrayData;
            mInvestData.PortCampID = res.campId;
            mInvestData.AllianceReputation = res.Allies_Reputation;
            mInvestData.AxisReputation = res.Axis_Reputation;
            mInvestData.AllRolePortMoney = res.Port_Money;

            // A new RolePortInvest object replaces the old one on each response, so a reference
            // kept to the previous object does not see these values.
            mInvestData.rolePortInvest = new PortInvestArrayData.RolePortInvest();
            mInvestData.rolePortInvest.RoleInfluence = res.rolePortInvest.Role_Influence;
            mInvestData.rolePortInvest.RoleInvest = res.rolePortInvest.Role_Invest;
            mInvestData.rolePortInvest.RoleMostMoney = res.rolePortInvest.Most_Money;
            mInvestData.rolePortInvest.RoleReputation = res.rolePortInvest.Contribution;

            // The all-player investment list is cleared and refilled, so entries from an earlier
            // response do not remain.
            mInvestData.listAllPortInvest.Clear();
            foreach (GS2C_Port_Invest_Info_Res.All_Port_Invest allPortInvest in res.allPortInvest)
            {
                PortInvestArrayData.AllPortInvest invest = new PortInvestArrayData.AllPortInvest();
                invest.CampID = allPortInvest.campId;
                invest.Flourish = allPortInvest.Flourish;
                invest.Influence = allPortInvest.Influence;
                invest.money = allPortInvest.money;
                invest.RoleName = allPortInvest.roleName;

                mInvestData.listAllPortInvest.Add(invest);
            }

            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIPortInvest>(delegate(GUIPortInvest gui)
            {
                // UpdateData runs in the creation callback, after every field and list above has
                // been filled.
                gui.UpdateData();
            });
        }
    }

    /// <summary>
    /// Confirms an investment. The lambda captures res and passes the money, reputation, influence
    /// and port flourish values to the OK dialog.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_PORT_INVERT_REQ, typeof(GS2C_Port_Invest_Res))]
    public void ReceivePortInvest(Packet pak)
    {
        GS2C_Port_Invest_Res res = (GS2C_Port_Invest_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
            {
                gui.SetDialogType(EDialogType.PORT_INVEST_OK, res.money, res.reputation, res.influence, res.portFlourish);
            }, EDialogStyle.DialogOk);
        }
    }

    /// <summary>
    /// Rebuilds the player's warship list. ClearWarshipDatas runs first, so an empty roleWarShip
    /// leaves the player with no warships. Each entry is then parsed into a new WarshipData and
    /// added through UpdateWarshipData.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_WARSHIP_INFO_REQ, typeof(WarShip_Info_Res))]
    public void ReceiveWarshipInfoList(Packet pak)
    {
        WarShip_Info_Res res = (WarShip_Info_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            PlayerData player = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            player.ClearWarshipDatas();
            foreach (Role_WarShip warship in res.roleWarShip)
            {
                WarshipData warshipData = new WarshipData();
                warshipData.UpdateFromServerData(warship);
                player.UpdateWarshipData(warshipData);
            }

            // Loading progress is reported only when a GUILoading window exists; otherwise no
            // notice is sent.
            GUILoading loadingNotifier = Globals.Instance.MGUIManager.GetGUIWindow<GUILoading>();
            if (null != loadingNotifier)
            {
                loadingNotifier.NotifyLoadingAdd();
            }
        }
    }

    /// <summary>
    /// Applies an equipment swap on the warship res.roleWarshipId and then notifies _mPublisher
    /// with the bag item and the equipped item.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_WARSHIP_CHANGE_EQUIPMENT_REQ, typeof(Pack_Warship_Change_Equipment_Res))]
    public void ReceiveChangeWarshipEquipment(Packet pak)
    {
        Pack_Warship_Change_Equipment_Res res = (Pack_Warship_Change_Equipment_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            PlayerData player = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            ItemSlotData itemData = null;
            ItemSlotData equipItemData = null;
            // Each item is parsed and then sorted by slot type. SHIP_EQUIPMENT items update the
            // warship, and SHIP_BAG items update the item manager. Items of any other slot type
            // are parsed and then dropped.
            foreach (Item_Pack item in res.itemPackList)
            {
                ItemSlotData temp = new ItemSlotData();
                temp.UpdateFromServerData(item);
                if (temp.SlotType == ItemSlotType.SHIP_EQUIPMENT)
                {
                    // If several items share a slot type, only the last one is kept in itemData or
                    // equipItemData. Either variable stays null when no item of its type arrives.
                    equipItemData = temp;
                    player.UpdateWarshipDataEquip(res.roleWarshipId, temp);
                }
                else if (temp.SlotType == ItemSlotType.SHIP_BAG)
                {
                    itemData = temp;
                    ItemDataManager.Instance.UpdateItemData(temp.SlotType, temp);
                }
            }
            // Inside this branch the errorCode passed along is always 10000.
            _mPublisher.NotifyChangeEquipment(res.errorCode, itemData, equipItemData);
        }
    }

    [PacketHandler(PacketOpcode.C2GS_WARSHIP_CHANGE_GENERAL_REQ, typeof(Warship_Change_General_Res))]
    public void ReceiveChangeWarshipGeneral(Packet pak)
    {
        Warship_Change_General_Res res = (Warship_Change_General_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            // Only subscribers are notified. No local data is changed here.
            _mPublisher.NotifyChangeGeneral(res.errorCode);
        }
    }

    /// <summary>
    /// Sells a warship. On code 10000 the warship is removed locally, subscribers get its id, and
    /// the formation list is requested again for the player. Code 20024 shows a centre tip for 3
    /// seconds. Any other code is ignored.
    /// </summary>
    [PacketHandler(PacketOpcode.SELL_ROLE_WARSHIP_REQ, typeof(Sell_Role_Warship_Res))]
    public void ReceiveSellWarship(Packet pak)
    {
        Sell_Role_Warship_Res res = (Sell_Role_Warship_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            PlayerData player = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            player.RemoveWarshipData(res.roleWarshipId);
            _mPublisher.NotifySellShip(res.errorCode, res.roleWarshipId);
            NetSender.Instance.RequestFormationList(Globals.Instance.MGameDataManager.MActorData.PlayerID);
        }
        else if (res.errorCode == 20024)
        {
            //如果没有船就发送一个提示飘字
            string strtext = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000001);
            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(
                strtext, 3f);
        }
    }

    [PacketHandler(PacketOpcode.C2GS_UPDATE_FLEET_NAME_REQ, typeof(GS2C_Update_Role_Fleet_Name_Res))]
    public void ReceiveUpdateFleetName(Packet pak)
    {
        GS2C_Update_Role_Fleet_Name_Res res = (GS2C_Update_Role_Fleet_Name_Res)pak.m_object;
        // The GUILogin window is fetched before the check because both branches use it, so this
        // handler expects that window to be open.
        GUILogin login=Globals.Instance.MGUIManager.GetGUIWindow<GUILogin>();
        if (res.errorCode == 10000)
        {
            // The new fleet name is taken from the login window's FleetName field, not from the
            // response.
            Globals.Instance.MGameDataManager.MActorData.BasicData.FleetName = login.FleetName;
            login.GUIClose();
        }
        else
        {
            // The error text is looked up by the returned code and prefixed with the NewColor8H
            // colour code.
            login.TextPrompt.Text=GUIFontColor.NewColor8H+Globals.Instance.MDataTableManager.GetErrorCodeText(res.errorCode);
        }

    }

    /// <summary>
    /// Builds the copy list for the sea area res.seaID and then opens or refreshes GUICopySelect,
    /// closing the world map in both cases.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_GET_COPY_LIST_REQ, typeof(GS2C_Copy_List_Res))]
    public void ReceiveGetCopyList(Packet pak)
    {
        GS2C_Copy_List_Res res = (GS2C_Copy_List_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            SeaAreaData seaAreaData = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData;
            seaAreaData.SeaAreaID = res.seaID;
            // The port id is set to the same seaID, so the sea area and its port share one id
            // after this handler runs.
            seaAreaData.MPortData.PortID = res.seaID;
            // The map is cleared and refilled keyed by CopyID. A copyID repeated within one
            // response would make Dictionary.Add throw ArgumentException.
            seaAreaData.MCopyDataList.Clear();
            foreach (Copy_Res copy in res.copyRes)
            {
                CopyData data = new CopyData();
                data.MCopyBasicData.SeaAreaID = res.seaID;
                data.MCopyBasicData.CopyID = copy.copyID;
                data.MCopyBasicData.CopyScore = copy.copyScore;
                data.MCopyBasicData.CopyIsAllowEnter = copy.isEnter;
                data.MCopyBasicData.CopyIsAllowRaids = copy.isRaids;
                data.MCopyBasicData.CopyIngotRequire = copy.copyIngotConsume;
                data.MCopyBasicData.CopyMoneyRequire = copy.copyMoneyConsume;
                data.MCopyBasicData.CopyOilRequire = copy.copyOilConsume;
                // The elite flag comes from the current port, not from the copy entry, so every
                // copy in one response gets the same value.
                data.MCopyBasicData.isElitCopy = Globals.Instance.MGameDataManager.MCurrentPortData.BasicData.isElitPort;
                // FillDataFromConfig is called only after all server fields are set, including
                // CopyID, which is used afterwards as the map key.
                data.MCopyBasicData.FillDataFromConfig();
                seaAreaData.MCopyDataList.Add(data.MCopyBasicData.CopyID,data);
            }
            
            // If GUICopySelect is open and its isElitRefresh flag is set, the list is rebuilt in
            // place and the flag is cleared, so the next reply takes the create path. Otherwise
            // the window is created, and the world map is closed from inside the creation
            // callback.
            if (Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>() != null 
                && Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>().isElitRefresh)
            {
                Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>().InitCopyList();
                Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>().isElitRefresh = false;
                GUIWorldMap guiWorldMap = Globals.Instance.MGUIManager.GetGUIWindow<GUIWorldMap>();
                if (guiWorldMap != null)
                {
                    guiWorldMap.Close();
                }
            }
            else
            {
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICopySelect>(delegate(GUICopySelect gui)
                {
                    GUIWorldMap guiWorldMap = Globals.Instance.MGUIManager.GetGUIWindow<GUIWorldMap>();
                    if (guiWorldMap != null)
                    {
                        guiWorldMap.Close();
                    }
                });
            }
        }
    }

    /// <summary>
    /// Reacts to an elite copy refresh by asking again for the copy list of the current sea area.
    /// The GUICopySelect flag checked in ReceiveGetCopyList decides whether that list is redrawn in
    /// place.
    /// </summary>
    [PacketHandler(PacketOpcode.ELITE_COPY_REFRESH, typeof(Elite_Copy_Refresh_Res))]
    public void ReceiveElitRefresh(Packet pak)
    {
        Elite_Copy_Refresh_Res res = (Elite_Copy_Refresh_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            NetSender.Instance.RequestCopyList(Globals.Instance.MGameDataManager.MActorData.PlayerID,
                Globals.Instance.MGameDataManager.MCurrentSeaAreaData.SeaAreaID);
        }
    }

    /// <summary>
    /// Enters a copy. It resets the drop data, selects the copy, loads its monsters and chests,
    /// switches to the copy state and scene, optionally preloads the entry camera track, restores
    /// warship life values and closes the world map. For codes other than 10000, only 31003 is
    /// handled.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_ENTER_COPY_REQ, typeof(GS2C_Enter_Copy_Res))]
    public void ReceiveEnterCopy(Packet pak)
    {
        GS2C_Enter_Copy_Res res = (GS2C_Enter_Copy_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            //设置副本信息
            int copyID = res.copyId;

            // Clearing the pickup list and warship type counts here lets ReceiveEnterBattle count
            // defeated ship types from zero for this copy. This step is skipped when CopyDropData
            // is null.
            DropData mCopyDropData = ItemDataManager.Instance.CopyDropData;
            if (mCopyDropData != null)
            {
                mCopyDropData.PickupItemList.Clear();
                mCopyDropData.WarShipTypeList.Clear();
                mCopyDropData.CopyID = res.copyId;
            }

            // When copyID is not in the current sea area's list, MCurrentCopyData keeps the copy
            // it held before, and the steps below write into that object.
            if (Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MCopyDataList.ContainsKey(copyID))
            {
                Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData = Singleton<Globals>.Instance.MGameDataManager.MCurrentSeaAreaData.MCopyDataList[copyID];
            }

            //副本敌人信息

            CopyMonsterData copyMonster = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData.MCopyMonsterData;
            copyMonster.CopyID = res.copyId;

            // CopyID is assigned before FillDataFromConfig so that the config fill runs with the
            // new copy id.
            copyMonster.FillDataFromConfig();
          
            //副本宝箱信息
            CopyData copyData = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData;
            // The chest ids are replaced with the ids in the response, in the order received.
            copyData.MCopyChestData.ChestIDList.Clear();
            foreach (int chestID in res.chestIdList)
            {
                copyData.MCopyChestData.ChestIDList.Add(chestID);
            }

            //切换到副本状态
            Singleton<GameStatusManager>.Instance.MGameNextState = GameState.GAME_STATE_COPY;
            //切换场景
            string sceneName = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData.MCopyBasicData.CopySceneName;
            Singleton<Globals>.Instance.MSceneManager.ChangeScene(sceneName, UnityEngine.Vector3.zero);

            PlayerData playerData = Singleton<Globals>.Instance.MGameDataManager.MActorData;

            // The camera track and the actor's fake warship model are preloaded only when the skip
            // setting is off and the track name is non-empty. An empty name skips both loads.
            if (!GameDefines.Setting_SkipCopyCameraTrack)
            {
                string startnameTrack = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData.MCopyBasicData.CopyEnterCameraTrack;
                if (startnameTrack.Length > 0)
                {
                    Globals.Instance.MResourceManager.Load(startnameTrack);
                    WarshipData warshipData = playerData.GetActorFakeWarshipData();
                    string strModeName = warshipData.BasicData.ModelName;
                    Globals.Instance.MResourceManager.Load(strModeName);
                }
            }

            // Warship life values are overwritten with the server's values. Ids with no matching
            // warship are skipped.
            foreach (GS2C_Enter_Copy_Res.RoleCurrentLife warshipLife in res.roleCurrentLife)
            {
                WarshipData warshipData = playerData.GetWarshipData(warshipLife.roleWarShipId);
                if (warshipData != null)
                {
                    warshipData.PropertyData.Life = warshipLife.roleCurrentLife;
                }
            }

            // Both notifications run once, after all life values have been updated.
            Singleton<Globals>.Instance.MGameDataManager.MActorData.NotifyWarshipUpdate();
            Singleton<Globals>.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();

            Singleton<Globals>.Instance.MTeachManager.NewEnterBattleEvent(copyID);

            GUIWorldMap guiWorldMap = null;
            guiWorldMap = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIWorldMap>();
            if (null != guiWorldMap)
                guiWorldMap.Close();
        }
        else
        {
            // Code 31003 hides a visible loading window and then shows the error tip. Every other
            // code is ignored.
            switch (res.errorCode)
            {
                case 31003:
                    GUILoading guiLoading = null;
                    guiLoading = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
                    if (null != guiLoading && guiLoading.IsVisible)
                    {
                        guiLoading.SetVisible(false);
                    }

                    Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(res.errorCode);
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Leaves a copy by overwriting each known warship's life with the server's value, skipping
    /// unknown ids. Only NotifyWorthUpdate is raised afterwards.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_FORCE_QUIT_COPY_REQ, typeof(GS2C_Quit_Copy_Res))]
    public void ReceiveQuitCopy(Packet pak)
    {
        GS2C_Quit_Copy_Res res = (GS2C_Quit_Copy_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            PlayerData playerData = Singleton<Globals>.Instance.MGameDataManager.MActorData;
            foreach (GS2C_Quit_Copy_Res.RoleCurrentLife warshipLife in res.roleCurrentLife)
            {
                WarshipData warshipData = playerData.GetWarshipData(warshipLife.roleWarShipId);
                if (warshipData != null)
                {
                    warshipData.PropertyData.Life = warshipLife.roleCurrentLife;
                }
            }

            Singleton<Globals>.Instance.MGameDataManager.MActorData.NotifyWorthUpdate();
        }
    }

    /// <summary>
    /// Fills the copy result into ItemDataManager's CopyDropData: drop type COPY, score,
    /// contribution, money and technology. The pickup and ship-type lists cleared in
    /// ReceiveEnterCopy are left unchanged here.
    /// </summary>
    [PacketHandler(PacketOpcode.GS2C_COPY_DROP_RES, typeof(GS2C_Copy_Fall_Res))]
    public void ReceiveCopyDrops(Packet pak)
    {
        GS2C_Copy_Fall_Res res = (GS2C_Copy_Fall_Res)pak.m_object;

        if (res.errorCode == 10000)
        {
            DropData mCopyDropData = ItemDataManager.Instance.CopyDropData;
            mCopyDropData.Type = DropType.COPY;
            mCopyDropData.CopyScore = res.copyScore;

            mCopyDropData.BasicContribution = res.copyFall.contribution;
            mCopyDropData.BasicMoney = res.copyFall.money;
            mCopyDropData.Technolegy = res.copyFall.technology;
        }
    }


    /// <summary>
    /// Starts a battle. It converts the response into a BattleResult, counts NPC ship types when
    /// the observer wins, stores enemy data and the result, switches state and windows by battle
    /// type, and appends NPC drops to GUISingleDrop's list.
    /// </summary>
    [PacketHandler(PacketOpcode.C2GS_ENTER_BATTLE_REQ, typeof(GS2C_Battle_Res))]
    public void ReceiveEnterBattle(Packet pak)
    {
        GS2C_Battle_Res res = (GS2C_Battle_Res)pak.m_object;
        if (res.errorCode == 10000)
        {
            //初始战斗数据
            BattleResult battleData = ProtobufBuilder.BattleResProtocolToClient((GS2C_Battle_Res)pak.m_object);

            battleData.CalcFireBuffer();

            // Only an observer win counts ships. Every ship of every NPC fleet adds one to the
            // count for its type id in CopyDropData.WarShipTypeList.
            if (null != battleData && BattleResult.EWinResult.OBSERVER_WIN == battleData.BattleWinResult)
            {
                //Observer win,collect npc fleet.
                for (int i = 0; i < res.fleet.Count; ++i)
                {
                    if (res.fleet[i].NPCFleet)
                    {
                        for (int j = 0; j < res.fleet[i].ship.Count; ++j)
                        {
                            int wstid = res.fleet[i].ship[j].WarShip_TypeId;
                            
                            // One type id is counted under another id. Two ships of type
                            // 1230000007 and one of type 1230000006 give a single key "1230000006"
                            // with count 3.
                            if (1230000007 == wstid)
                            {
                                wstid = 1230000006;
                            }
                            
                            DropData mCopyDropData = ItemDataManager.Instance.CopyDropData;
                            
                            if (null != mCopyDropData)
                            {
                                // Keys are the type id as a string. The first ship of a type
                                // stores 1, and each further ship of that type adds 1.
                                if (!mCopyDropData.WarShipTypeList.ContainsKey(string.Empty + wstid))
                                {
                                    mCopyDropData.WarShipTypeList[string.Empty + wstid] = 1;
                                }
                                else
                                {
                                    mCopyDropData.WarShipTypeList[string.Empty + wstid] += 1;
                                }
                            }
                        }
                    }
                }
            }

            // Enemy data is filled and the result is stored in the battle status before the state
            // changes below.
            Singleton<Globals>.Instance.MGameDataManager.FillEnemyPlayerData(battleData);

            Singleton<GameStatusManager>.Instance.MBattleStatus.MBattleResult = battleData;

            //切换到战斗状态
            string sceneName = "";
            // COPY, ARENA, PORT_VIE and TASK battles set the battle state. EXPLORE and UNION
            // battles instead start an animation in their open window and leave the state
            // unchanged. PROT_DEFENSE and any other type do nothing here.
            switch (battleData.BattleType)
            {
                case BattleType.COPY_BATTLE:
                        sceneName = Singleton<Globals>.Instance.MGameDataManager.MCurrentCopyData.MCopyBasicData.BattleSceneName;
						Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_BATTLE);
                    break;

                case BattleType.ARENA_BATTLE:
                    {
                        GUIArena guiArena = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIArena>();
                        if (guiArena!=null)
                        {
                            guiArena.SetVisible(false);
                        }
                        
					    GUIConvoy guiConvoy = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIConvoy>();
					    if (guiConvoy != null)
					    {
					        guiConvoy.SetVisible(false);
					    }
						Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_BATTLE);
                    }
                    break;
				
				// A port-contest battle hides the contest window, creates the chat window hidden,
				// and sets sIsVieBattling after the state change.
				case BattleType.PORT_VIE_BATTLE:
					{
						GUIPortVie guiPortVie = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortVie>();
						if (guiPortVie != null)
						{
							guiPortVie.SetVisible(false);
						}
						
						Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIChat>(delegate(GUIChat gui)
		                {
		                    gui.SetVisible(false);
		                });
					}
					Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_BATTLE);
					Singleton<Globals>.Instance.MPortVieManager.sIsVieBattling = true;
					break;
				
                case BattleType.PROT_DEFENSE_BATTLE:
                    
                    break;

                case BattleType.TASK_BATTLE:
                    Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_BATTLE);
                    break;

                // An exploration battle only starts the exploration window's battle animation, and
                // only when that window is open.
                case BattleType.EXPLORE_BATTLE:
                    {
                        GUIExploration guiExploration=Globals.Instance.MGUIManager.GetGUIWindow<GUIExploration>();
                        if (null != guiExploration) 
                        {
                            guiExploration.hasBattleAnimation=true;
                            guiExploration.StartBattleAnimation();
                        }
                    }
                    break;

                // A guild battle marks the animation as loaded and starts it, again only when its
                // window is open.
                case BattleType.UNION_BATTLE:
                    {
                        GUISociatyBattle guiSociaty = Globals.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
                        if (null != guiSociaty)
                        {
                            guiSociaty.isBattleAnimationLoaded = true;
                            guiSociaty.StartBattleAnimation();
                        }
                    }
                    break;

                default:
                    break;
            }

            //生成战利品列表
            if (null != res.npcFall)
            {
                // Each reward amount greater than zero becomes a text entry made of its display
                // name plus the number. For example, basicExp 150 with money 0 adds only the EXP
                // entry ending in 150. Entries are appended to the static dropItemList, which this
                // method never clears.
                GUISingleDrop.DropItem dropItem;
                
                if (res.npcFall.basicExp > 0)
                {
                    dropItem = new GUISingleDrop.DropItem();
                    dropItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    dropItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.EXP) + res.npcFall.basicExp;
                    GUISingleDrop.dropItemList.Add(dropItem);
                }

                if (res.npcFall.basicMoney > 0)
                {
                    dropItem = new GUISingleDrop.DropItem();
                    dropItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    dropItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.MONEY) + res.npcFall.basicMoney;
                    GUISingleDrop.dropItemList.Add(dropItem);
                }

                if (res.npcFall.ingot > 0)
                {
                    dropItem = new GUISingleDrop.DropItem();
                    dropItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    dropItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.INGOT) + res.npcFall.ingot;
                    GUISingleDrop.dropItemList.Add(dropItem);
                }

                if (res.npcFall.oil > 0)
                {
                    dropItem = new GUISingleDrop.DropItem();
                    dropItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    dropItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.OIL) + res.npcFall.oil;
                    GUISingleDrop.dropItemList.Add(dropItem);
                }

                if (res.npcFall.basicContribution > 0)
                {
                    dropItem = new GUISingleDrop.DropItem();
                    dropItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    dropItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.CONTRIBUTION) + res.npcFall.basicContribution;
                    GUISingleDrop.dropItemList.Add(dropItem);
                }

                if (res.npcFall.feat > 0)
                {
                    dropItem = new GUISingleDrop.DropItem();
                    dropItem.type = GUISingleDrop.ItemType.ITEM_TEXT;
                    dropItem.obj = GUISingleDrop.GetPrName(GUISingleDrop.TextItemName.FEAT) + res.npcFall.feat;
                    GUISingleDrop.dropItemList.Add(dropItem);
                }

                // Each item becomes its own icon entry with num 1, so the same itemId appearing
                // twice gives two entries rather than one with num 2.
                for (int i = 0; i < res.npcFall.items.Count; i++)
                {
                    dropItem = new GUISingleDrop.DropItem();
                    dropItem.type = GUISingleDrop.ItemType.ITEM_ICON;
                    dropItem.obj = res.npcFall.items[i].itemId;
                    dropItem.num = 1;
                    GUISingleDrop.dropItemList.Add(dropItem);
                }
            }
        }
    }
}
