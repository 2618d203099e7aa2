/*
 * Handles the server's replies for faction (group) management and for the boss battle. Every
 * method here carries a PacketHandler attribute naming an opcode and a response type, casts
 * pak.m_object to that type, and branches on its errorCode. Success paths usually store the
 * payload in Globals.Instance.MGameDataManager first, then refresh whichever window
 * MGUIManager.GetGUIWindow returns, so the window reads fresh data. Several success paths send
 * follow-up requests through NetSender, and the replies to those arrive in other handlers in this
 * file. The boss handlers share a guard on GUIBossBattle.theDialogType so that only the first
 * end-of-battle dialog is shown.
 */
using System;
using UnityEngine;
using sg;
using ProtoBuf;

public partial class NetReceiver : Singleton<NetReceiver>
{
	/// <summary>
	/// The attribute names the opcode and the response type that this method expects to find in
	/// pak.m_object.
	/// </summary>
	[PacketHandler(PacketOpcode.FACTION_CREATE_REQ, typeof(Faction_Create_Res))]
	public void ReceiveFactionCreate(Packet pak)
	{
		Faction_Create_Res res = pak.m_object as Faction_Create_Res;

		// Codes not listed in this switch fall through silently, and the player gets no dialog for
		// them.
		switch (res.errorCode)
		{
			case (int)ErrorCodes.OK:

				// The group list window is closed before the new faction is stored, so the list
				// and the info window are not shown together.
				GUIArmyGroup gui_grouplist = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>();
				gui_grouplist.Close();

				// The faction is stored before the info window is created, so the data is already
				// in place when that window opens.
				Globals.Instance.MGameDataManager.SetGroupData(res.faction);

                // The creation callback is empty, so the window is opened with no extra setup.
                Globals.Instance.MGUIManager.CreateWindow<GUIArmyGroupInfo>(delegate(GUIArmyGroupInfo gui) {});
				

				break;

			// Two codes from different enums share one dialog; casting each to int lets both
			// appear as labels in the same int switch.
			case (int)ErrorCodes.FACTION_NAME_IS_SENSITIVE:
			case (int)DefineErrorCodes.ERR_CHECK_IS_FORBIDDEN:

				Globals.Instance.MGUIManager.CreateGUIDialog(
				delegate(GUIDialog dlg)
				{
					dlg.SetDialogType(EDialogType.FORBIDDEN_GROUP_NAME);
					// Every dialog in this file uses the same left-middle text anchor with false
					// as the second argument; only the dialog type and the button style change.
					dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
				}
				, EDialogStyle.DialogOk);
				

				break;

			case (int)ErrorCodes.FACTION_NAME_IS_TOO_SHOT:

				Globals.Instance.MGUIManager.CreateGUIDialog(
				delegate(GUIDialog dlg)
				{
					dlg.SetDialogType(EDialogType.GROUP_NAME_SHORT);
					dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
				}
				, EDialogStyle.DialogOk);


				break;

			case (int)ErrorCodes.FACTION_NAME_IS_TOO_LONG:

				Globals.Instance.MGUIManager.CreateGUIDialog(
				delegate(GUIDialog dlg)
				{
					dlg.SetDialogType(EDialogType.GROUP_NAME_LONG);
					dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
				}
				, EDialogStyle.DialogOk);


				break;

			// This code maps to the same dialog as in ReceiveFactionIsApprove, so both paths show
			// one message.
			case (int)ErrorCodes.FACTION_HAS_TRY_TO_EXIT_JUST_NOW:
				Globals.Instance.MGUIManager.CreateGUIDialog(
				delegate(GUIDialog dlg)
				{
					dlg.SetDialogType(EDialogType.LEAVE_GROUP_TIME_NOT_ENOUGH);
					dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
				}
				, EDialogStyle.DialogOk);

				break;

		}
	}
	[PacketHandler(PacketOpcode.FACTION_APPLY_ADD_REQ, typeof(Faction_Apply_Add_Res))]
	public void ReceiveFactionApplyAdd(Packet pak)
	{
	    Faction_Apply_Add_Res res = pak.m_object as Faction_Apply_Add_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// On success the list window only switches to its applying state; no group data is
			// stored here.
			GUIArmyGroup gui_grouplist = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroup>();
			gui_grouplist.SetApplyingShow();

        }
		else if(res.errorCode == 69014)
		{
			// The raw code 69014 is compared as a plain int. ReceiveFactionIsApprove maps the same
			// number to a different dialog type.
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.JOIN_GROUP_FAIL);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
		else if(res.errorCode == 69002)
		{
			// The raw code 69002 shows the same dialog type that ReceiveFactionDismiss shows after
			// a successful dismiss.
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.GROUP_DISMISS_SUCCESS);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_DONATE_DAILY_INFO_REQ, typeof(Faction_Donate_Daily_Info_Res))]
	public void ReceiveFactionDonateDailyInfo(Packet pak)
	{
	    Faction_Donate_Daily_Info_Res res = pak.m_object as Faction_Donate_Daily_Info_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// The whole response is stored, not one field, and then the light display is set from
			// donateDegree.
			Globals.Instance.MGameDataManager.SetDonateData(res);
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			// The true flag is passed on the donate paths and false on the casting paths, so
			// SetLight's bool tells the two displays apart.
			gui_GroupInfo.SetLight(res.donateDegree,true);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_DONATE_REQ, typeof(Faction_Donate_Res))]
	public void ReceiveFactionDonate(Packet pak)
	{
	    Faction_Donate_Res res = pak.m_object as Faction_Donate_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// A completed donation updates the stored donate data instead of replacing it, which
			// is what SetDonateData does for the daily info.
			Globals.Instance.MGameDataManager.UpdateDonateData(res);
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			gui_GroupInfo.SetLight(res.donateDegree,true);
			
			// Member info is re-requested because a donation changes member data; the reply lands
			// in ReceiveFactionGetAllMember.
			NetSender.Instance.RequestFactionMemberInfo();
			
			// The log list is emptied before the logs are requested again, so
			// ReceiveFactionViewContributionLogs refills it from an empty state.
			gui_GroupInfo._mListGroupLog.ClearList(true);
			NetSender.Instance.RequestFactionViewContributionLogs(0,20);
			
		}else if(res.errorCode == (int)ErrorCodes.COIN_IS_NOT_ENOUGH)
		{
			// A coin shortfall only shows an error tip, while a bullion shortfall below opens an
			// OK/Cancel dialog.
			Globals.Instance.MGUIManager.ShowErrorTips((int)ErrorCodes.COIN_IS_NOT_ENOUGH);
		}
		else if(res.errorCode == (int)ErrorCodes.BULLION_IS_NOT_ENOUGH)
		{
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.INGOT_NOT_ENOUGH);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOkCancel);
		}
		else if(res.errorCode == (int)ErrorCodes.FACTION_DEGREE_NOT_ENOUGH)
		{
			// This code is shown to the player with the DONATE_FULL dialog.
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.DONATE_FULL);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_CASTING_GUNS_DAILY_INFO_REQ, typeof(Faction_Casting_Guns_Daily_Info_Res))]
	public void ReceiveFactionCastingGunsDailyInfo(Packet pak)
	{
	    Faction_Casting_Guns_Daily_Info_Res res = pak.m_object as Faction_Casting_Guns_Daily_Info_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			Globals.Instance.MGameDataManager.SetCastData(res);
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			// resultDegree is kept as the baseline that ReceiveFactionCastingGuns compares against
			// to decide whether to play the level-up effect.
			gui_GroupInfo._mPreCastDegree = res.resultDegree;
			gui_GroupInfo.SetLight(res.castingGunsDegree,false);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_CASTING_GUNS_RESULT_REQ, typeof(Faction_Casting_Guns_Result_Res))]
	public void ReceiveFactionCastingGunsResult(Packet pak)
	{
	    Faction_Casting_Guns_Result_Res res = pak.m_object as Faction_Casting_Guns_Result_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// The reward data is stored before the window is created, so SetRewardData in the
			// callback runs after the store is filled.
			Globals.Instance.MGameDataManager.SetCastRewardData(res);
			Globals.Instance.MGUIManager.CreateWindow<GUIArmyGroupCastCannonReward>(delegate(GUIArmyGroupCastCannonReward gui)
			{
				gui.SetRewardData();
			});
		}
	}
	[PacketHandler(PacketOpcode.FACTION_CASTING_GUNS_REQ, typeof(Faction_Casting_Guns_Res))]
	public void ReceiveFactionCastingGuns(Packet pak)
	{
	    Faction_Casting_Guns_Res res = pak.m_object as Faction_Casting_Guns_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// A completed cast updates the stored cast data, while the daily info handler replaces
			// it.
			Globals.Instance.MGameDataManager.UpdateCastData(res);
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			// For example, with a baseline of 3 and a reply whose resultDegree is 4, the effect
			// flag is true and the baseline becomes 4. A following reply of 4 sets the flag to
			// false.
			if(gui_GroupInfo._mPreCastDegree != res.resultDegree)
				gui_GroupInfo._mIsLevelUpEffect = true;
			else	
				gui_GroupInfo._mIsLevelUpEffect = false;
			
			gui_GroupInfo._mPreCastDegree = res.resultDegree;
			gui_GroupInfo.SetLight(res.castingGunsDegree,false);
			// Casting changes member data, so member info is re-requested here as well.
			NetSender.Instance.RequestFactionMemberInfo();
		}else if(res.errorCode == (int)ErrorCodes.COIN_IS_NOT_ENOUGH)
		{
			Globals.Instance.MGUIManager.ShowErrorTips((int)ErrorCodes.COIN_IS_NOT_ENOUGH);
		}
		else if(res.errorCode == (int)ErrorCodes.BULLION_IS_NOT_ENOUGH)
		{
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.INGOT_NOT_ENOUGH);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOkCancel);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_GET_ALL_MEMBER_REQ, typeof(Faction_Get_All_Member_Res))]
	public void ReceiveFactionGetAllMember(Packet pak)
	{
	    Faction_Get_All_Member_Res res = pak.m_object as Faction_Get_All_Member_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// The member data is stored before the window check, so the data store updates even
			// when the info window is not open.
			Globals.Instance.MGameDataManager.SetMemberItemData(res.factionMember);
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			// Returning here skips only the UI refresh; the data above has already been saved.
			if (gui_GroupInfo == null)
			{
				return;
			}
			gui_GroupInfo.UpdateMemberData();
			// The refresh flag is raised only after UpdateMemberData has run, so the window sees
			// new rows when it acts on the flag.
			gui_GroupInfo._mIsRefreshMember = true;
		}
	}
	[PacketHandler(PacketOpcode.FACTION_GET_ALL_APPLY_REQ, typeof(Faction_Get_All_Apply_Res))]
	public void ReceiveFactionGetAllApply(Packet pak)
	{
	    Faction_Get_All_Apply_Res res = pak.m_object as Faction_Get_All_Apply_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// The applications arrive in the factionMember field and are stored as apply items,
			// not member items.
			Globals.Instance.MGameDataManager.SetApplyItemData(res.factionMember);
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			if (gui_GroupInfo == null)
			{
				return;
			}
			gui_GroupInfo.UpdateApplyData();
			gui_GroupInfo._mIsRefreshApplyMember = true;
			// The shine is updated only when at least one application exists. An empty list leaves
			// the shine in its current state, and the window's own _mIsShowShine value is passed
			// back to it.
			if(res.factionMember.Count > 0)
				gui_GroupInfo.SetShineShow(gui_GroupInfo._mIsShowShine);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_IS_APPROVE_REQ, typeof(Faction_Is_Approve_Res))]
	public void ReceiveFactionIsApprove(Packet pak)
	{
	    Faction_Is_Approve_Res res = pak.m_object as Faction_Is_Approve_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// Approving changes both lists: member info is requested again from the server, and
			// the apply list is rebuilt locally.
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();		
			NetSender.Instance.RequestFactionMemberInfo();
			gui_GroupInfo.InitApplyList();
		}
		else if(res.errorCode == (int)ErrorCodes.APPLY_MEMBER_IS_HAVE_FACTION)
		{
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.APPLY_MEMBER_HAVE_GROUP);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
		else if(res.errorCode == (int)ErrorCodes.FACTION_HAS_TRY_TO_EXIT_JUST_NOW)
		{
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.LEAVE_GROUP_TIME_NOT_ENOUGH);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
		else if(res.errorCode == 69014)
		{
			// The raw code 69014 shows the APPLY_MEMBER_FAIL dialog here, unlike in
			// ReceiveFactionApplyAdd.
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.APPLY_MEMBER_FAIL);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
		else if(res.errorCode == 69016)
		{
			// The raw code 69016 is compared as a plain int and shows the GROUP_MEMBER_FULL
			// dialog.
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.GROUP_MEMBER_FULL);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_TRANSFER_PRESIDENT_REQ, typeof(Faction_Transfer_President_Res))]
	public void ReceiveFactionTransferPresident(Packet pak)
	{
	    Faction_Transfer_President_Res res = pak.m_object as Faction_Transfer_President_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			// Only the window is updated on success; no data store call or follow-up request is
			// made.
			gui_GroupInfo.TransferSuccessUpdate();
		}
	}
	[PacketHandler(PacketOpcode.FACTION_EXPEL_MEMBER_REQ, typeof(Faction_Expel_Member_Res))]
	public void ReceiveFactionExpelMember(Packet pak)
	{
	    Faction_Expel_Member_Res res = pak.m_object as Faction_Expel_Member_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			// The member is removed from the window at once, and the member info request then
			// brings the full list back from the server.
			gui_GroupInfo.RemoveMemberData();
			NetSender.Instance.RequestFactionMemberInfo();
		}
		else
		{
			// Any non-OK code, whatever its value, shows the FACTION_IN_BATTLE dialog.
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.FACTION_IN_BATTLE);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_QUIT_REQ, typeof(Faction_Quit_Res))]
	public void ReceiveFactionQuit(Packet pak)
	{
	    Faction_Quit_Res res = pak.m_object as Faction_Quit_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			// The info window is closed before member info is requested again, so the reply finds
			// no info window and stops after storing the data.
			gui_GroupInfo.Close();
			
			NetSender.Instance.RequestFactionMemberInfo();
		}
		else
		{
			// As with expel, any failure code shows the FACTION_IN_BATTLE dialog.
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.FACTION_IN_BATTLE);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_VIEW_CONTRIBUTION_LOGS_REQ, typeof(Faction_View_Contribution_Logs_Res))]
	public void ReceiveFactionViewContributionLogs(Packet pak)
	{
	    Faction_View_Contribution_Logs_Res res = pak.m_object as Faction_View_Contribution_Logs_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// The logs are stored before the window check, so they are saved even when no info
			// window is open.
			Globals.Instance.MGameDataManager.SetLogItemData(res.factionContribution);
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			if (gui_GroupInfo == null)
			{
				return;
			}
			gui_GroupInfo.UpdateLogData();
			gui_GroupInfo._mIsRefreshLog = true;
		}
	}	
	[PacketHandler(PacketOpcode.FACTION_WRITE_BULLETIN_REQ, typeof(Faction_Write_Bulletin_Res))]
	public void ReceiveFactionWriteBulletin(Packet pak)
	{
	    Faction_Write_Bulletin_Res res = pak.m_object as Faction_Write_Bulletin_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			GUIArmyGroupNoticeEdit gui_GroupNoticeEdit = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupNoticeEdit>();
			// The info window is switched to its Activity tab, and the matching tab button is set,
			// before the edit window is closed.
			gui_GroupInfo._mTabBtnState = GUIArmyGroupInfo.ETabButtonState.Activity;
			gui_GroupInfo._mBtnActivity.Value = true;
			gui_GroupNoticeEdit.Close();
			// Member info is re-requested after a bulletin is written.
			NetSender.Instance.RequestFactionMemberInfo();
			
			// The key joins today's local date as yyyy-MM-dd, the faction name and the player name
			// with no separators. Only the entry under today's key is removed; entries under other
			// days' keys remain.
			PlayerPrefs.DeleteKey(System.DateTime.Now.ToString("yyyy-MM-dd") + Globals.Instance.MGameDataManager.GetGroupData().factionBase.factionName + Globals.Instance.MGameDataManager.MActorData.BasicData.Name );
			
		}
		else
		{
			// Any failure code, not just one, shows the FORBIDDEN_GROUP_NOTICE dialog.
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.FORBIDDEN_GROUP_NOTICE);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
	}
	[PacketHandler(PacketOpcode.FACTION_DISMISS_REQ, typeof(Faction_Dismiss_Res))]
	public void ReceiveFactionDismiss(Packet pak)
	{
	    Faction_Dismiss_Res res = pak.m_object as Faction_Dismiss_Res;
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// On success the info window is closed, member info is requested, and a success dialog
			// is shown.
			GUIArmyGroupInfo gui_GroupInfo = Globals.Instance.MGUIManager.GetGUIWindow<GUIArmyGroupInfo>();
			gui_GroupInfo.Close();	
			NetSender.Instance.RequestFactionMemberInfo();
			Globals.Instance.MGUIManager.CreateGUIDialog(
			delegate(GUIDialog dlg)
			{
				dlg.SetDialogType(EDialogType.GROUP_DISMISS_SUCCESS);
				dlg.SetTextAnchor(ETextAnchor.MiddleLeft, false);
			}
			, EDialogStyle.DialogOk);
		}
	}
	[PacketHandler(PacketOpcode.BOSS_BATTLE_CONTEND_RES, typeof(GS2C_BossBattle_Contend_Res))]
	public void ReceiveBossBattleContend(Packet pak)
	{
		GS2C_BossBattle_Contend_Res res = pak.m_object as GS2C_BossBattle_Contend_Res;
		
		// The window is fetched once before the branch because both outcomes use it, and every use
		// below is null-checked.
		GUIBossBattle _GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
		
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// The contend data is stored before Attack runs on the window.
			Globals.Instance.MGameDataManager.SetBossBattleContend(res);
			if(_GUIBossBattle!=null)
			   _GUIBossBattle.Attack();
			
			// The attack button's collider is turned off after a successful contend. It is turned
			// back on in the failure branch below and in ReceiveBossBattleClearCD.
			if(_GUIBossBattle!=null)
			   _GUIBossBattle.btnAttack.collider.enabled = false;
		}
		else
		{
			if(_GUIBossBattle!=null)
			   _GUIBossBattle.btnAttack.collider.enabled = true;
			if(res.errorCode == (int)ErrorCodes.ERR_BOSSWAR_DIE)
			{
				// The dialog type changes only if no end dialog (normal, player kill or boss
				// retreat) is already set. So if PLAYER_KILL_END is already set, this code does
				// not overwrite it.
				if(_GUIBossBattle != null && 
				   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_NORMAL_END &&
				   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END &&
				   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END)
				{
					_GUIBossBattle.theDialogType = EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END;
					_GUIBossBattle.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END);
				}
				// The boss blood strip is destroyed whether or not the window exists or a dialog
				// was shown.
				BattleBloodControl.DestoryBloodStrip(Globals.Instance.MGameDataManager.GetBossNpcId());
			}
			else if(res.errorCode == (int)ErrorCodes.ERR_BOSSWAR_NOT_IN_TIME)
			{
				// Out-of-time maps to the normal end dialog, under the same guard as above.
				if(_GUIBossBattle != null &&
				   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_NORMAL_END &&
				   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END &&
				   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END)
				{
					_GUIBossBattle.theDialogType = EBossBattleDialogType.BOSS_BATTLE_NORMAL_END;
					_GUIBossBattle.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_NORMAL_END);
				}
				BattleBloodControl.DestoryBloodStrip(Globals.Instance.MGameDataManager.GetBossNpcId());
			}
		}
	}
	[PacketHandler(PacketOpcode.BOSS_BATTLE_CLEAR_CD_RES, typeof(GS2C_BossBattle_Clear_CD_Res))]
	public void ReceiveBossBattleClearCD(Packet pak)
	{
		GS2C_BossBattle_Clear_CD_Res res = pak.m_object as GS2C_BossBattle_Clear_CD_Res;
		GUIBossBattle _GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
		// The button is turned back on before the code is checked, so every clear-CD reply unlocks
		// the attack.
		if(_GUIBossBattle!=null)
		   _GUIBossBattle.btnAttack.collider.enabled = true;
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// On success the window's cooldown is zeroed.
			if(_GUIBossBattle!=null)
			   _GUIBossBattle.theCDTime = 0;
		}
		else if(res.errorCode == (int)ErrorCodes.ERR_BOSSWAR_DIE)
		{
			if(_GUIBossBattle != null && 
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_NORMAL_END &&
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END &&
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END)
			{
				_GUIBossBattle.theDialogType = EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END;
				_GUIBossBattle.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END);
			}
			BattleBloodControl.DestoryBloodStrip(Globals.Instance.MGameDataManager.GetBossNpcId());
		}
		else if(res.errorCode == (int)ErrorCodes.ERR_BOSSWAR_NOT_IN_TIME)
		{
			if(_GUIBossBattle != null &&
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_NORMAL_END &&
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END &&
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END)
			{
				_GUIBossBattle.theDialogType = EBossBattleDialogType.BOSS_BATTLE_NORMAL_END;
				_GUIBossBattle.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_NORMAL_END);
			}
			BattleBloodControl.DestoryBloodStrip(Globals.Instance.MGameDataManager.GetBossNpcId());
		}		
		else if(res.errorCode == (int)ErrorCodes.BULLION_IS_NOT_ENOUGH)
		{
			// The ingot shortfall uses the same end-state guard, so it does not replace an end
			// dialog. Unlike the two codes above, it leaves the blood strip in place.
			if(_GUIBossBattle != null &&
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_NORMAL_END &&
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END &&
			   _GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END)
			{
				_GUIBossBattle.theDialogType = EBossBattleDialogType.INGOT_NOT_ENOUGH;
				_GUIBossBattle.ShowDialog(EBossBattleDialogType.INGOT_NOT_ENOUGH);
			}
		}
	}
	[PacketHandler(PacketOpcode.BOSS_BATTLE_GET_HISTORY_PLAYER_TOP_RES, typeof(GS2C_BossBattle_Get_History_Player_Top_Res))]
	public void ReceiveBossBattleGetHistoryPlayerTop(Packet pak)
	{
		GS2C_BossBattle_Get_History_Player_Top_Res res = pak.m_object as GS2C_BossBattle_Get_History_Player_Top_Res;
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// The history and current rankings both write into the same stored list, so the list
			// holds whichever reply came last.
			Globals.Instance.MGameDataManager.SetPlayerTopMesList(res.tops);
			GUIBossBattle _GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
			_GUIBossBattle.UpdateHistoryList();
			_GUIBossBattle.SetAttackListVisiable(true);
			// toeatLevel is one word-table entry that is joined into the middle of the title text.
			string toeatLevel = Globals.Instance.MDataTableManager.GetWordText(30000004);
			// The title is built from word-table entries with runs of spaces between them, and the
			// spacing differs from the one in the current-ranking title.
			_GUIBossBattle.labelTipsTitles.Text = Globals.Instance.MDataTableManager.GetWordText(24600004) +"      "
				+Globals.Instance.MDataTableManager.GetWordText(21900037) +"       "
				+Globals.Instance.MDataTableManager.GetWordText(21900038)+ toeatLevel
				+Globals.Instance.MDataTableManager.GetWordText(24600007);
			_GUIBossBattle.SetReturnVisiable(true);
		}
	}
	[PacketHandler(PacketOpcode.BOSS_BATTLE_GET_PLAYER_TOP_RES, typeof(GS2C_BossBattle_Get_Player_Top_Res))]
	public void ReceiveBossBattleGetPlayerTop(Packet pak)
	{
		GS2C_BossBattle_Get_Player_Top_Res res = pak.m_object as GS2C_BossBattle_Get_Player_Top_Res;
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			Globals.Instance.MGameDataManager.SetPlayerTopMesList(res.tops);
			GUIBossBattle _GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
			_GUIBossBattle.UpdateCurrentList();
			_GUIBossBattle.SetAttackListVisiable(false);
			// The label's x position grows by 190 from where it currently is, not from a fixed
			// spot.
			_GUIBossBattle.labelTipsTitles.transform.localPosition += new Vector3(190,0, 0);
			_GUIBossBattle.labelTipsTitles.Text = Globals.Instance.MDataTableManager.GetWordText(24600004)+"       "
				+Globals.Instance.MDataTableManager.GetWordText(21900037)+"       "
				+Globals.Instance.MDataTableManager.GetWordText(21900038)+"   "
				+Globals.Instance.MDataTableManager.GetWordText(24700006);
			_GUIBossBattle.SetReturnVisiable(false);
			// The current ranking hides paging and the return control, while the history view
			// shows the return control.
			_GUIBossBattle.ShowPage(false);
		}
	}
	[PacketHandler(PacketOpcode.BOSS_BATTLE_GET_REWARD_RES, typeof(GS2C_BossBattle_Get_Reward_Res))]
	public void ReceiveBossBattleGetReward(Packet pak)
	{
		GS2C_BossBattle_Get_Reward_Res res = pak.m_object as GS2C_BossBattle_Get_Reward_Res;
		GUIBossBattle _GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			Globals.Instance.MGameDataManager.SetBossBattleReward(res);
			// The dialog type is set before ShowDialog, as in the boss handlers above.
			_GUIBossBattle.theDialogType = EBossBattleDialogType.BOSS_BATTLE_REWARD_INFO;
			_GUIBossBattle.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_REWARD_INFO);
		}
		else
		{
			// On failure the window checks the fighting state again instead of showing a dialog.
			if(_GUIBossBattle!=null)
			   _GUIBossBattle.JudgeFighting();
		}
		
		// The rule-info button is turned back on after every reply, whether it succeeded or
		// failed.
		if(_GUIBossBattle!=null)
		   _GUIBossBattle.btnRuleInfo.collider.enabled = true;
	}
	[PacketHandler(PacketOpcode.BOSS_BATTLE_INFO_RES, typeof(GS2C_BossBattle_Info_Res))]
	public void ReceiveBossBattleInfo(Packet pak)
	{
		GS2C_BossBattle_Info_Res res = pak.m_object as GS2C_BossBattle_Info_Res;
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			GUIActivity gui_GUIActivity = Globals.Instance.MGUIManager.GetGUIWindow<GUIActivity>();		
			// If the battle is open, the activity button is added with true and the timing and
			// cost values are stored. If it is closed, the button is added with false and nothing
			// is stored.
			if(res.isOpen)
			{
				// The ContainsKey guard stops duplicate buttons, and it also means an existing
				// button is not re-added when the open state changes.
				if(gui_GUIActivity != null && ! gui_GUIActivity.DictBtn.ContainsKey(GUIActivity.BtnType.bosszhan))
					gui_GUIActivity.AddBtn(GUIActivity.BtnType.bosszhan,true,string.Empty);
				
				Globals.Instance.MGameDataManager.SetNextStatusRemainderSecond(res.nextStatusRemainderSecond);
				Globals.Instance.MGameDataManager.SetContinueSecond(res.continueSecond);
				Globals.Instance.MGameDataManager.SetClearCDConsumeIngot(res.clearCDConsumeIngot);	
				Globals.Instance.MGameDataManager.SetBossStatus(res.status);
			}
			else
			{
				if(gui_GUIActivity != null && ! gui_GUIActivity.DictBtn.ContainsKey(GUIActivity.BtnType.bosszhan))
					gui_GUIActivity.AddBtn(GUIActivity.BtnType.bosszhan,false,string.Empty);
			}
		}
	}
	[PacketHandler(PacketOpcode.BOSS_BATTLE_RECEIVE_REWARD_RES, typeof(GS2C_BossBattle_Receive_Reward_Res))]
	public void ReceiveBossBattleReceiveReward(Packet pak)
	{
		GS2C_BossBattle_Receive_Reward_Res res = pak.m_object as GS2C_BossBattle_Receive_Reward_Res;
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// On success it checks whether the temporary pack should pop up; failures are ignored.
			GUITempPack.CheckTempPackToPopup();
		}
	}
	[PacketHandler(PacketOpcode.BOSS_BATTLE_DESCRIPTION_RES, typeof(GS2C_BossBattle_Description_Res))]
	public void ReceiveBossBattleDescription(Packet pak)
	{		
		GS2C_BossBattle_Description_Res res = pak.m_object as GS2C_BossBattle_Description_Res;
		if(res.errorCode == (int)ErrorCodes.OK)
		{
			// The description is stored only on success, and no window is touched.
			Globals.Instance.MGameDataManager.SetBossBattleDescription(res);
		}
	}
}
