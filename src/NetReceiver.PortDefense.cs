/*
 * Handles server replies and pushed notices for three features: exploration, port defense and
 * union battle. Every method carries a PacketHandler attribute that pairs an opcode with a message
 * type, casts pak.m_object to that type and, in most cases, acts only when errorCode equals
 * ErrorCode.OK. Port defense handlers write shared state on Globals' MPortDefenseManager (member
 * and team lists, joined and wanted team IDs, on/off flags) and then call its Update methods, so
 * the state must be written before the refresh. The other handlers pass the message to a window
 * found through MGUIManager and drop it when that window is not open. Some handlers send a
 * follow-up request through NetSender, such as the confirmed skip, entering a queued team, or
 * fetching the team list again.
 */
using System.Collections.Generic;
using sg;
using UnityEngine;

public partial class NetReceiver : Singleton<NetReceiver> {

    /// <summary>
    /// The attribute pairs the Explore_Manual_Req opcode with Explore_Manual_Res, the type that
    /// pak.m_object is cast to below; the handler sends no reply of its own.
    /// </summary>
    [PacketHandler(PacketOpcode.Explore_Manual_Req, typeof(Explore_Manual_Res))]
    public void Explore_Manual_Res(Packet pak) {
        Explore_Manual_Res msg = (Explore_Manual_Res)pak.m_object;
        // A non-OK code ends the handler without any feedback, and an OK reply is lost when the
        // exploration window is not open; the same check and early return appear in the auto, skip
        // and skip-cost handlers.
        if (msg.errorCode == (int)ErrorCode.OK) {
            GUIExploration manual = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIExploration>();
            if (manual == null) {
                return;
            }
            // The whole message goes to the window, which reads what it needs from it.
            manual.ManualRes(msg);
        }
    }

    [PacketHandler(PacketOpcode.Explore_Auto_Req, typeof(Explore_Auto_Res))]
    public void Explore_Auto_Res(Packet pak) {
        Explore_Auto_Res msg = (Explore_Auto_Res)pak.m_object;
        // This logs the errorCode at error level for every reply, OK or not, because it runs
        // before the OK check.
        Debug.LogError("AutoExploreation " + msg.errorCode);
        if (msg.errorCode == (int)ErrorCode.OK) {
            GUIExploration auto = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIExploration>();
            if (auto == null) {
                return;
            }
            auto.AutoRes(msg);
        }
    }

    [PacketHandler(PacketOpcode.Explore_Skip_Req, typeof(Explore_Skip_Res))]
    public void Explore_Skip_Res(Packet pak) {
        Explore_Skip_Res msg = (Explore_Skip_Res)pak.m_object;
        if (msg.errorCode == (int)ErrorCode.OK) {
            GUIExploration skip = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIExploration>();
            if (skip == null) {
                return;
            }
            // Both position IDs are written to the window before SkipRes is called, so that call
            // sees the new current and farthest values and not the old ones.
            skip.currExplorationID = msg.currentExploreId;
            skip.farestExplorationID = msg.farthestExploreId;
            // Only exploreFall is passed on; the two IDs reach the window through the fields set
            // above.
            skip.SkipRes(msg.exploreFall);
        }
    }

    [PacketHandler(PacketOpcode.Explore_Skip_Cost_Req, typeof(Explore_Skip_Cost_Res))]
    public void Explore_Skip_Cost_Res(Packet pak) {
        Explore_Skip_Cost_Res msg = (Explore_Skip_Cost_Res)pak.m_object;
        if (msg.errorCode == (int)ErrorCode.OK) {
            // The window is looked up first because the confirm callback below uses it to move the
            // ship.
            GUIExploration skip = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIExploration>();
            if (skip == null) {
                return;
            }
            // Opens a dialog with the DialogOkCancel style. The first lambda puts skipCost into
            // the dialog text, and the last lambda is the action given for that style; it animates
            // the ship and only then sends the skip request.
            Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog((GUIDialog gui) =>
            {
                gui.SetDialogType(EDialogType.EXPLORATION_SKIP_COST, msg.skipCost);
            },
            EDialogStyle.DialogOkCancel,                                       
            () =>
            {
                // The target comes from the window, and the route line is shown only while the
                // ship is moving.
                GameObject next = skip.MoveShipAutoTarget();                
                skip.Line.gameObject.SetActiveRecursively(true);                
                // The completion callback hides the line and sends Explore_Skip_Req, so the
                // request goes out only after the move ends; its reply is then handled by
                // Explore_Skip_Res above.
                skip.MoveShip(next, () =>
                {
                    skip.Line.gameObject.SetActiveRecursively(false);                    
                    NetSender.Instance.Explore_Skip_Req();
                }, true);
            });
        }
    }

    [PacketHandler(PacketOpcode.Explore_Refresh_Req, typeof(Explore_Refresh_Res))]
    public void Explore_Refresh_Res(Packet pak) {
        Explore_Refresh_Res msg = (Explore_Refresh_Res)pak.m_object;

        // In this handler the window is found before the error check, because the failure branch
        // also needs it to reach the refresh button.
        GUIExploration explore = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIExploration>();

        if (explore == null) {
            return;
        }

        // On OK the IDs are set before RefreshRes, in the same order as in Explore_Skip_Res.
        if (msg.errorCode == (int)ErrorCode.OK) {
            explore.currExplorationID = msg.currentExploreId;
            explore.farestExplorationID = msg.farthestExploreId;
            explore.RefreshRes(msg.exploreFall);
        }
        else {
            // Any non-OK code disables the refresh button.
            explore.btnRefresh.SetControlState(UIButton.CONTROL_STATE.DISABLED);
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_BATTLE_TEAM_RES, typeof(GS2C_PortDefense_Battle_Team_Res))]
    public void RecPortDefBattleTeam(Packet pak) {
        GS2C_PortDefense_Battle_Team_Res res = (GS2C_PortDefense_Battle_Team_Res)pak.m_object;
        // Only PORT_DEFENSE_BATTLE_ABORT is handled; OK and every other code leave everything
        // unchanged.
        if (res.errorCode == (int)ErrorCode.PORT_DEFENSE_BATTLE_ABORT) {
            // The feature flag is cleared first, and then the port defense window is closed if it
            // is open.
            Singleton<Globals>.Instance.MPortDefenseManager.puDefenseOn = false;
            GUIMainTank guiMainBtns = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
            if (guiMainBtns != null) {
            }

            GUIPortDefense guiPortDefense = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortDefense>();
            if (guiPortDefense != null) {
                guiPortDefense.Close();
            }

            // The tip text is read from the word table by its numeric ID and shown in the centre
            // of the screen.
            string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000058);
            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips, 1f);
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_BUY_INSPIRE_RES, typeof(GS2C_PortDefense_Buy_Inspire_Res))]
    public void RecPortDefBuyInspire(Packet pak) {
        GS2C_PortDefense_Buy_Inspire_Res res = (GS2C_PortDefense_Buy_Inspire_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // The server sends the total inspire, so the stored value is replaced, not added to,
            // before UpdateInspireValue refreshes the display.
            Singleton<Globals>.Instance.MPortDefenseManager.puDefenseInspire = res.totalInspire;
            Singleton<Globals>.Instance.MPortDefenseManager.UpdateInspireValue();
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_CREATE_TEAM_RES, typeof(GS2C_PortDefense_Create_Team_Res))]
    public void RecPortDefCreateTeam(Packet pak) {
        GS2C_PortDefense_Create_Team_Res res = (GS2C_PortDefense_Create_Team_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // If the port list window is open it is closed; GetGUIWindow is called once for the
            // check and again for the close.
            if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortDefList>() != null) {
                Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortDefList>().Close();
            }

            // When team is null the list window is still closed, but no state changes and no
            // request is sent.
            if (res.team != null) {
                // res.member is appended to the existing puListMembers, not used to replace it,
                // and the view is refreshed right away.
                Singleton<Globals>.Instance.MPortDefenseManager.puListMembers.Add(res.member);
                Singleton<Globals>.Instance.MPortDefenseManager.UpdateTeamMembers();
                // The joined team ID is stored before the team list request is sent. The second
                // argument to ReqPortDefGetTeams is 1 here and 2 in RecPortDefNotifyTeamStatus.
                Singleton<Globals>.Instance.MPortDefenseManager.puJoinTeamID = res.team.teamID;
                NetSender.Instance.ReqPortDefGetTeams(res.team.teamID, 1);
            }
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_DELETE_MEMBER_RES, typeof(GS2C_PortDefense_Delete_Member_Res))]
    public void RecPortDefDeleteMember(Packet pak) {
        GS2C_PortDefense_Delete_Member_Res res = (GS2C_PortDefense_Delete_Member_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // This only shows a tip; no manager state changes here.
            string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000057);
            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips, 1f);
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_ENTER_RES, typeof(GS2C_PortDefense_Enter_Res))]
    public void RecPortDefEnter(Packet pak) {
        GS2C_PortDefense_Enter_Res res = (GS2C_PortDefense_Enter_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // Inspire and teams are stored before CreateWindow, so the data is already in place
            // when the window is built; the creation callback does nothing more.
            Singleton<Globals>.Instance.MPortDefenseManager.puDefenseInspire = res.inspire;
            Singleton<Globals>.Instance.MPortDefenseManager.puListTeams = res.teams;
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIPortDefense>((GUIPortDefense gui) =>
            {

            });
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_ENTER_TEAM_RES, typeof(GS2C_PortDefense_Enter_Team_Res))]
    public void RecPortDefEnterTeam(Packet pak) {
        GS2C_PortDefense_Enter_Team_Res res = (GS2C_PortDefense_Enter_Team_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // A null or empty member list leaves the old puListMembers as they are and skips the
            // refresh. Otherwise the message's list object itself becomes the stored list.
            if (res.teamMembers != null && res.teamMembers.Count > 0) {
                Singleton<Globals>.Instance.MPortDefenseManager.puListMembers = res.teamMembers;
                Singleton<Globals>.Instance.MPortDefenseManager.UpdateTeamMembers();
            }
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_EXIT_RES, typeof(GS2C_PortDefense_Exit_Res))]
    public void RecPortDefExit(Packet pak) {
        GS2C_PortDefense_Exit_Res res = (GS2C_PortDefense_Exit_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // Both team IDs go back to -1, the value that the > 0 check in RecPortDefExitTeam
            // treats as no team. Both lists are cleared, and no Update method runs here.
            Singleton<Globals>.Instance.MPortDefenseManager.puJoinTeamID = -1;
            Singleton<Globals>.Instance.MPortDefenseManager.puJoinWantedTeamID = -1;
            Singleton<Globals>.Instance.MPortDefenseManager.puListMembers.Clear();
            Singleton<Globals>.Instance.MPortDefenseManager.puListTeams.Clear();
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_EXIT_TEAM_RES, typeof(GS2C_PortDefense_Exit_Team_Res))]
    public void RecPortDefExitTeam(Packet pak) {
        GS2C_PortDefense_Exit_Team_Res res = (GS2C_PortDefense_Exit_Team_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // The members are cleared and the view refreshed while puJoinTeamID is -1, before any
            // queued team is entered.
            Singleton<Globals>.Instance.MPortDefenseManager.puListMembers.Clear();
            Singleton<Globals>.Instance.MPortDefenseManager.puJoinTeamID = -1;
            Singleton<Globals>.Instance.MPortDefenseManager.UpdateTeamMembers();
            // A queued team ID is used only when it is above 0, so -1 and 0 both skip it. For
            // example, with a wanted ID of 7: puJoinTeamID becomes 7, the wanted ID is reset to
            // -1, and ReqPortDefEnterTeam(7) is sent.
            if (Singleton<Globals>.Instance.MPortDefenseManager.puJoinWantedTeamID > 0) {
                Singleton<Globals>.Instance.MPortDefenseManager.puJoinTeamID = Singleton<Globals>.Instance.MPortDefenseManager.puJoinWantedTeamID;
                Singleton<Globals>.Instance.MPortDefenseManager.puJoinWantedTeamID = -1;
                NetSender.Instance.ReqPortDefEnterTeam(Singleton<Globals>.Instance.MPortDefenseManager.puJoinTeamID);
            }
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_GET_PORTS_RES, typeof(GS2C_PortDefense_Get_Ports_Res))]
    public void RecPortDefGetPorts(Packet pak) {
        GS2C_PortDefense_Get_Ports_Res res = (GS2C_PortDefense_Get_Ports_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // The list window is created only when at least one port is returned; an OK reply with
            // no ports opens nothing.
            if (res.ports != null && res.ports.Count > 0) {
                Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIPortDefList>((GUIPortDefList gui) => {
                    // The port data is given to the window inside the creation callback, so the
                    // window exists when InitPortsAccessData is called.
                    gui.InitPortsAccessData(res.ports);
                });
            }
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_GET_TEAMS_RES, typeof(GS2C_PortDefense_Get_Teams_Res))]
    public void RecPortDefGetTeams(Packet pak) {
        GS2C_PortDefense_Get_Teams_Res res = (GS2C_PortDefense_Get_Teams_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // The team list is replaced only when it is not empty; an OK reply with no teams keeps
            // the old list and skips the refresh.
            if (res.teams != null && res.teams.Count > 0) {
                Singleton<Globals>.Instance.MPortDefenseManager.puListTeams = res.teams;
                Singleton<Globals>.Instance.MPortDefenseManager.UpdateTeams();
            }
        }
        else if (res.errorCode == (int)ErrorCode.PORT_DEFENSE_NOTINBATTLE) {
            // If the flag is set, it is cleared, a tip is shown and the stored teams are kept; if
            // not, the list is cleared and the view refreshed.
            if (Singleton<Globals>.Instance.MPortDefenseManager.isPageBtnClicked) {
                Singleton<Globals>.Instance.MPortDefenseManager.isPageBtnClicked = false;
                string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000056);
                Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips, 3f);
            } else {
                Singleton<Globals>.Instance.MPortDefenseManager.puListTeams.Clear();
                Singleton<Globals>.Instance.MPortDefenseManager.UpdateTeams();
            }
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_ISBEGIN_RES, typeof(GS2C_PortDefense_IsBegin_Res))]
    public void RecPortDefIsBegin(Packet pak) {
        GS2C_PortDefense_IsBegin_Res res = (GS2C_PortDefense_IsBegin_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // isOpen is stored as sent, whether true or false.
            Singleton<Globals>.Instance.MPortDefenseManager.puDefenseOn = res.isOpen;
            GUIMainTank guiMainBtns = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
            if (null != guiMainBtns) {
                if (res.isOpen) {
                }
            }
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_NOTIFY_BATTLE_RESULT_RES, typeof(GS2C_PortDefense_Notify_Battle_Result_Res))]
    public void RecPortDefNotifyBattleResult(Packet pak) {
        GS2C_PortDefense_Notify_Battle_Result_Res res = (GS2C_PortDefense_Notify_Battle_Result_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // The whole reply is kept as battle data. SortWaveBattle runs on it before
            // BeginDefenseBattle, in that order.
            Singleton<Globals>.Instance.MPortDefenseManager.puBattleData = res;
            Singleton<Globals>.Instance.MPortDefenseManager.SortWaveBattle();
            Singleton<Globals>.Instance.MPortDefenseManager.BeginDefenseBattle();
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_NOTIFY_CLOSE_RES, typeof(GS2C_PortDefense_Notify_Close_Res))]
    public void RecPortDefNotifyClose(Packet pak) {
        GS2C_PortDefense_Notify_Close_Res res = (GS2C_PortDefense_Notify_Close_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // The feature flag is cleared on every OK notice, whatever windows are open.
            Singleton<Globals>.Instance.MPortDefenseManager.puDefenseOn = false;
            GUIMainTank guiMainBtns = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
            if (null != guiMainBtns) {
            }

            GUIPortDefense guiPortDefense = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortDefense>();
            if (null != guiPortDefense) {
                // While a defense battle is running the port defense window stays open and no tip
                // is shown; otherwise it is closed and a tip appears.
                if (!Singleton<Globals>.Instance.MPortDefenseManager.puIsDefenseBattlingOn) {
                    guiPortDefense.Close();

                    string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000055);
                    Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips, 1f);
                }
            }

            // The port list window is closed whether or not a battle is running.
            GUIPortDefList guiPortList = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPortDefList>();
            if (guiPortList != null) {
                guiPortList.Close();
            }
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_NOTIFY_MEMBER_STATUS_RES, typeof(GS2C_PortDefense_Notify_Member_Status_Res))]
    public void RecPortDefNotifyMemberStatus(Packet pak) {
        GS2C_PortDefense_Notify_Member_Status_Res res = (GS2C_PortDefense_Notify_Member_Status_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // res.status picks how puListMembers changes. A status with no matching case changes
            // nothing but still reaches UpdateTeamMembers below.
            switch (res.status) {
                case (int)PDEFENSE_UPDATE_MSG.PDEFENSE_MEMBER_ADD_TEAM: {
                        // The member is appended with no duplicate check, so a roleID already in
                        // the list ends up there twice.
                        Singleton<Globals>.Instance.MPortDefenseManager.puListMembers.Add(res.teamMember);
                    }
                    break;
                case (int)PDEFENSE_UPDATE_MSG.PDEFENSE_MEMBER_MAKE_LEADER: {
                        // Matching members are collected first and removed after the loop, because
                        // removing from puListMembers while the foreach runs over it would throw
                        // InvalidOperationException.
                        List<BI_PortDefense_Team_Member_Mes> roleToDel = new List<BI_PortDefense_Team_Member_Mes>();
                        foreach (BI_PortDefense_Team_Member_Mes member in Singleton<Globals>.Instance.MPortDefenseManager.puListMembers) {
                            // Only the entry whose roleID equals teamLeaderRoleId gets
                            // isTeamLeader set; no flag is cleared on the other entries.
                            if (res.teamLeaderRoleId == member.roleID) {
                                member.isTeamLeader = true;
                            }

                            if (member.roleID == res.teamMember.roleID) {
                                roleToDel.Add(member);
                            }
                        }

                        foreach (BI_PortDefense_Team_Member_Mes member in roleToDel) {
                            Singleton<Globals>.Instance.MPortDefenseManager.puListMembers.Remove(member);
                        }
                    }
                    break;
                case (int)PDEFENSE_UPDATE_MSG.PDEFENSE_MEMBER_LEAVE_TEAM: {
                        // When the member who left is the local player, the whole list and the
                        // joined team ID are cleared and a tip is shown; otherwise only that
                        // member's entry is removed.
                        if (res.teamMember.roleID == Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID) {
                            Singleton<Globals>.Instance.MPortDefenseManager.puListMembers.Clear();
                            Singleton<Globals>.Instance.MPortDefenseManager.puJoinTeamID = -1;
                            string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000054);
                            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips, 3f);
                        } else {
                            // Only the first entry with that roleID is removed. The break right
                            // after Remove stops the foreach before it reads the changed list
                            // again.
                            foreach (BI_PortDefense_Team_Member_Mes member in Singleton<Globals>.Instance.MPortDefenseManager.puListMembers) {
                                if (member.roleID == res.teamMember.roleID) {
                                    Singleton<Globals>.Instance.MPortDefenseManager.puListMembers.Remove(member);
                                    break;
                                }
                            }
                        }
                    }
                    break;
            }
            // The refresh runs after every status, including ones no case matched.
            Singleton<Globals>.Instance.MPortDefenseManager.UpdateTeamMembers();
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_NOTIFY_OPEN_RES, typeof(GS2C_PortDefense_Notify_Open_Res))]
    public void RecPortDefNotifyOpen(Packet pak) {
        GS2C_PortDefense_Notify_Open_Res res = (GS2C_PortDefense_Notify_Open_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // The flag is set to true; nothing more happens for the main window that was found.
            Singleton<Globals>.Instance.MPortDefenseManager.puDefenseOn = true;
            GUIMainTank guiMainBtns = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
            if (null != guiMainBtns) {
            }
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_NOTIFY_TEAM_STATUS_RES, typeof(GS2C_PortDefense_Notify_Team_Status_Res))]
    public void RecPortDefNotifyTeamStatus(Packet pak) {
        GS2C_PortDefense_Notify_Team_Status_Res res = (GS2C_PortDefense_Notify_Team_Status_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // Team status notices are ignored while a defense battle is running.
            if (Singleton<Globals>.Instance.MPortDefenseManager.puIsDefenseBattlingOn) {
                return;
            }

            List<BI_PortDefense_Team_Mes> teams = Singleton<Globals>.Instance.MPortDefenseManager.puListTeams;
            // The ID of the first stored team is used, or 0 when the list is null or empty. For
            // example, with stored teams [12, 15] the request is ReqPortDefGetTeams(12, 2).
            int teamID = 0;
            if (teams != null && teams.Count > 0) {
                teamID = teams[0].teamID;
            }

            // The reply is handled by RecPortDefGetTeams, which replaces puListTeams.
            NetSender.Instance.ReqPortDefGetTeams(teamID, 2);
        }
    }

    [PacketHandler(PacketOpcode.PORT_DEFENSE_NOTIFY_BATTLE_OPEN_RES, typeof(GS2C_PortDefense_Notify_Battle_Open_Res))]
    public void RecPortDefNotifyBattleOpen(Packet pak) {
        GS2C_PortDefense_Notify_Battle_Open_Res res = (GS2C_PortDefense_Notify_Battle_Open_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK) {
            // The tip is shown first, and then GUIRadarScan.Show is called as a static method,
            // with no window lookup.
            string tips = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000053);
            Singleton<Globals>.Instance.MGUIManager.ShowSimpleCenterTips(tips, 3f);
            GUIRadarScan.Show();
        }
    }




    #region Sociaty battle

    [PacketHandler(PacketOpcode.UNION_BATTLE_INFO_RES, typeof(GS2C_UnionBattle_Info_Res))]
    public void GS2C_UnionBattle_Info_Res(Packet pak)
    {
        GS2C_UnionBattle_Info_Res res = (GS2C_UnionBattle_Info_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK)
        {
            // Both windows are found up front. If the activity window is not open, nothing happens
            // for either an open or a closed battle.
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            GUIActivity activity = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIActivity>();
            // A closed battle calls AddBtn with false.
            if (res.isOpen == false)
            {
                if (activity != null)
                {
                    activity.AddBtn(GUIActivity.BtnType.juntuanzhan, false,string.Empty);
                }
            }
            else
            {
                if (activity != null)
                {
                    // An open battle first only adds the button, with true. The battle window is
                    // opened or updated only when a later open reply finds that button already in
                    // DictBtn.
                    if (!activity.DictBtn.ContainsKey(GUIActivity.BtnType.juntuanzhan))
                    {
                        activity.AddBtn(GUIActivity.BtnType.juntuanzhan,true,string.Empty);   
                    }
                    else
                    {

                        if (sociaty == null)
                        {
                            // A new window gets the reply in its creation callback, and the
                            // activity window is closed there, after the window exists.
                            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUISociatyBattle>((gui) =>
                            {
                                gui.UnionBattleInfoRes(res);
                                activity.Close();
                            });
                        }
                        else
                        {
                            // An existing window is updated in place, and then the activity window
                            // is closed.
                            sociaty.UnionBattleInfoRes(res);
                            activity.Close();
                        }
                        
                    }
                }
            }
        }
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_NOTIFY_KNOCKOUT_END_RES, typeof(GS2C_UnionBattle_Notify_Knockout_End_Res))]
    public void GS2C_UnionBattle_Notify_Knockout_End_Res(Packet pak)
    {
        GS2C_UnionBattle_Notify_Knockout_End_Res res = (GS2C_UnionBattle_Notify_Knockout_End_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK)
        {
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            // The knockout end notice is dropped when the battle window is not open; the knockout
            // start handler below does the same.
            if (sociaty == null)
            {
                return;
            }
            sociaty.UnionBattleKnockoutFightingEndNotify(res);
        }
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_NOTIFY_KNOCKOUT_START_RES, typeof(GS2C_UnionBattle_Notify_Knockout_Start_Res))]
    public void GS2C_UnionBattle_Notify_Knockout_Start_Res(Packet pak)
    {
        GS2C_UnionBattle_Notify_Knockout_Start_Res res = (GS2C_UnionBattle_Notify_Knockout_Start_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK)
        {
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            sociaty.UnionBattleKnockoutFightingStartNotify(res);
        }
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_CONTEND_RES, typeof(GS2C_UnionBattle_Contend_Res))]
    public void GS2C_UnionBattle_Contend_Res(Packet pak) 
    {
        // No errorCode check is made here; the message is forwarded whatever its code, and the
        // window reads it. The history, seas list and knockout contend handlers also forward
        // without a check.
        GS2C_UnionBattle_Contend_Res res = (GS2C_UnionBattle_Contend_Res)pak.m_object;
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            sociaty.UnionBattleMingesaiGongleiRes(res);
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_GET_HISTORY_PLAYER_TOP_RES, typeof(GS2C_UnionBattle_Get_History_Player_Top_Res))]
    public void GS2C_UnionBattle_Get_History_Player_Top_Res(Packet pak) 
    {
        GS2C_UnionBattle_Get_History_Player_Top_Res res = (GS2C_UnionBattle_Get_History_Player_Top_Res)pak.m_object;
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            sociaty.UnionBattlePlayerTopRes(res);
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_GET_HISTORY_UNION_TOP_RES, typeof(GS2C_UnionBattle_Get_History_Union_Top_Res))]
    public void GS2C_UnionBattle_Get_History_Union_Top_Res(Packet pak)
    {
        GS2C_UnionBattle_Get_History_Union_Top_Res res = (GS2C_UnionBattle_Get_History_Union_Top_Res)pak.m_object;
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            sociaty.UnionBattleUnionTopRes(res);
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_GET_REWARD_RES, typeof(GS2C_UnionBattle_Get_Reward_Res))]
    public void GS2C_UnionBattle_Get_Reward_Res(Packet pak) {
        GS2C_UnionBattle_Get_Reward_Res res = (GS2C_UnionBattle_Get_Reward_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK)
        {
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            // The reward runs only when the window is open and its isOutOfCamera flag is false;
            // otherwise an OK reply has no effect.
            if (sociaty != null && !sociaty.isOutOfCamera)
            {
                sociaty.GetReward();
            }
        }
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_GET_SEAS_LIST_RES, typeof(GS2C_UnionBattle_Get_Seas_List_Res))]
    public void GS2C_UnionBattle_Get_Seas_List_Res(Packet pak)
    {
        GS2C_UnionBattle_Get_Seas_List_Res res = (GS2C_UnionBattle_Get_Seas_List_Res)pak.m_object;
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            // The seas list goes to the window with no code check, but the custom sea handler
            // below needs OK.
            sociaty.UnionBattleSeasRes(res);
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_GET_SEAS__RES, typeof(GS2C_UnionBattle_Get_Seas_Res))]
    public void GS2C_UnionBattle_Get_Seas_Res(Packet pak) 
    {
        GS2C_UnionBattle_Get_Seas_Res res = (GS2C_UnionBattle_Get_Seas_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK)
        {
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            sociaty.UnionBattleCustomSeaInfoRes(res);
        }
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_GET_UNION_TOP_RES, typeof(GS2C_UnionBattle_Get_Union_Top_Res))]
    public void GS2C_UnionBattle_Get_Union_Top_Res(Packet pak)
    {
        GS2C_UnionBattle_Get_Union_Top_Res res = (GS2C_UnionBattle_Get_Union_Top_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK)
        {
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            // The union top reply is passed on only on OK and only when the battle window is open.
            sociaty.UnionBattleBaqiangRes(res);
        }
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_KNOCKOUT_CONTEND_RES, typeof(GS2C_UnionBattle_Knockout_Contend_Res))]
    public void GS2C_UnionBattle_Knockout_Contend_Res(Packet pak)
    {
        GS2C_UnionBattle_Knockout_Contend_Res res = (GS2C_UnionBattle_Knockout_Contend_Res)pak.m_object;
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            sociaty.UnionBattleKnockoutContendRes(res);
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_KNOCKOUT_GET_AGAINST_RES, typeof(GS2C_UnionBattle_Knockout_Get_Against_Res))]
    public void GS2C_UnionBattle_Knockout_Get_Against_Res(Packet pak)
    {
        GS2C_UnionBattle_Knockout_Get_Against_Res res = (GS2C_UnionBattle_Knockout_Get_Against_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK)
        {
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            if (sociaty == null)
            {
                return;
            }
            // The against data reaches the window only on OK, and only if the window is open.
            sociaty.UnionBattleKnockoutAgainstRes(res);
        }
    }

    [PacketHandler(PacketOpcode.UNION_BATTLE_KNOCKOUT_GET_FIGHTING_RES, typeof(GS2C_UnionBattle_Knockout_Get_Fighting_Res))]
    public void GS2C_UnionBattle_Knockout_Get_Fighting_Res(Packet pak)
    {
        GS2C_UnionBattle_Knockout_Get_Fighting_Res res = (GS2C_UnionBattle_Knockout_Get_Fighting_Res)pak.m_object;
        if (res.errorCode == (int)ErrorCode.OK)
        {
            GUISociatyBattle sociaty = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUISociatyBattle>();
            // A null check is used here instead of an early return, with the same result: the
            // fighting data is dropped when the window is missing.
            if (sociaty != null)
            {
                sociaty.UnionBattleKnockoutFightingRes(res);
            }
        }
    }
    #endregion  
}
