/*
 * Handles server responses for boss battles, server rankings, ingot exchange, port contention
 * ("Port Vie"), PK and the VIP store and payment flow. Each method is bound by
 * PacketHandlerAttribute to an opcode and response type, and casts pak.m_object to that type. Most
 * handlers act only when errorCode equals EMC_COMMON_SUCCESS; a few also reset state or show tips
 * on failure. Results go into shared managers reached through Globals.Instance, then into any open
 * window found with GetGUIWindow or a scene object found with FindObjectOfType. Some handlers send
 * follow-up requests through NetSender, so one server exchange leads into the next.
 */
using UnityEngine;
using sg;

public partial class NetReceiver : Singleton<NetReceiver>
{
    #region BossBattle
    // boss mode
    [PacketHandlerAttribute(PacketOpcode.BOSS_BATTLE_GET_FIGHTING_RES, typeof(GS2C_BossBattle_Get_Fighting_Res))]
    public void ReceiveBossBattleGetFighting(Packet pak)
    {
        // The payload is the response object of the type named in the attribute, so the cast
        // depends on that pairing staying in step.
        GS2C_BossBattle_Get_Fighting_Res res = (GS2C_BossBattle_Get_Fighting_Res)pak.m_object;

        // On any other error code nothing is stored and the scene is left as it was.
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // Boss id, current life, total life and the starting player roles go into
            // MGameDataManager before the C_BossBattle calls below run.
            Globals.Instance.MGameDataManager.SetBossNpcId(res.bossId);
            Globals.Instance.MGameDataManager.SetBossCurrentLife(res.bossLife);
            Globals.Instance.MGameDataManager.SetBossTotalLife(res.bossTotalLife);
            Globals.Instance.MGameDataManager.SetBossBattleInitPlayerInfo(res.roles);

            // Looks up the boss battle component in the loaded scene, then calls it in the order
            // life, own warship, boss warships.
            C_BossBattle CBossBattle = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));
            
            CBossBattle.UpdateBossLife(); //reduce Boss's bloodlife
            
            CBossBattle.InitWarShip();//init my own warship
            
            CBossBattle.InitBossWarShip();//init all boss in battle
        }
    }
    
    
    /// <summary>
    /// Tears down the boss battle view after a successful quit: blood strip, ship UI, repair
    /// button, the battle prefab while a fight is on, then the window.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.BOSS_BATTLE_QUIT_FIGHTING_RES, typeof(GS2C_BossBattle_Quit_Fighting_Res))]
    public void ReceiveBossBattleQuitFighting(Packet pak)
    {
        GS2C_BossBattle_Quit_Fighting_Res res = (GS2C_BossBattle_Quit_Fighting_Res)pak.m_object;

        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            GUIBossBattle GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
            
            // The blood strip is keyed by the boss NPC id stored earlier by the get-fighting,
            // notify-start or notify-fighting handlers.
            BattleBloodControl.DestoryBloodStrip(Globals.Instance.MGameDataManager.GetBossNpcId());

            C_BossBattle CBossBattle = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));
            
            CBossBattle.DestroyShipUI();
            
            // The repair object belongs to the boss window and is destroyed before the window
            // itself is closed.
            Destroy(GUIBossBattle.myShipRepair.gameObject);
            
            // The prefab is torn down only while the status is still fighting. Once the notify-end
            // handler has set BOSS_BATTLE_IS_BATTLE_END, this step is skipped.
            if (Globals.Instance.MGameDataManager.GetBossStatus() == (int)BOSS_BATTLE_GET_FIGHTING_RES_PROTOCOL.BOSS_BATTLE_IS_FIGHTING)
            {
                GUIBossBattle.DestroyBossBattlePrefab();
            }
            
            // The window closes last, after the objects that belong to it have been released.
            GUIBossBattle.Close();
        }
    }
    
    
    /// <summary>
    /// Marks the start of a boss fight in game data and lets an open boss window re-check its
    /// state.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.BOSS_BATTLE_NOTIFY_START_RES, typeof(GS2C_BossBattle_Notify_Start_Res))]
    public void ReceiveBossBattleNotifyStart(Packet pak)
    {
        GS2C_BossBattle_Notify_Start_Res res = (GS2C_BossBattle_Notify_Start_Res)pak.m_object;

        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // Stores the countdown, boss id, total life and duration, and sets the status to
            // fighting. The quit handler tests this status.
            Globals.Instance.MGameDataManager.SetNextStatusRemainderSecond(res.nextStatusRemainderSecond);
            Globals.Instance.MGameDataManager.SetBossNpcId(res.bossId);
            Globals.Instance.MGameDataManager.SetBossTotalLife(res.bossTotalLife);
            Globals.Instance.MGameDataManager.SetContinueSecond(res.continueSecond);
            Globals.Instance.MGameDataManager.SetBossStatus((int)BOSS_BATTLE_GET_FIGHTING_RES_PROTOCOL.BOSS_BATTLE_IS_FIGHTING);
            
            GUIBossBattle GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
            
            // The window may not be open; the stored data is kept either way.
            if (GUIBossBattle != null)
            {
                GUIBossBattle.JudgeFighting();
            }
        }
    }
    
    /// <summary>
    /// Applies a periodic fighting update: stores boss life and player roles, then redraws the
    /// scene while the fight is still showing.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.BOSS_BATTLE_NOTIFY_FIGHTING_RES, typeof(GS2C_BossBattle_Notify_Fighting_Res))]
    public void ReceiveBossBattleNotifyFighting(Packet pak)
    {
        GS2C_BossBattle_Notify_Fighting_Res res = (GS2C_BossBattle_Notify_Fighting_Res)pak.m_object;

        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            Globals.Instance.MGameDataManager.SetBossNpcId(res.bossId);
            Globals.Instance.MGameDataManager.SetBossCurrentLife(res.bossLife);
            Globals.Instance.MGameDataManager.SetBossTotalLife(res.bossTotalLife);
            // Uses the update setter here, where the get-fighting handler uses the init setter for
            // the starting roles.
            Globals.Instance.MGameDataManager.SetBossBattleUpdatePlayerInfo(res.roles);

            GUIBossBattle GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();

            // Redrawing stops once theDialogType holds one of the three end types, which the
            // notify-end handler sets. Late fighting packets after the end then change only the
            // stored data.
            if (GUIBossBattle != null && GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_NORMAL_END
                && GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END && GUIBossBattle.theDialogType != EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END)
            {
                C_BossBattle CBossBattle = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));
                
                if (CBossBattle != null)
                {
                    // Ships are updated first, then boss life, then the boss warships are rebuilt.
                    CBossBattle.UpdateWarShip();
                    CBossBattle.UpdateBossLife();
                    CBossBattle.InitBossWarShip();
                }
            }
        }
    }
    
    /// <summary>
    /// Ends the boss fight: stores the result, clears the boss bar, stops timers and picks one of
    /// three end dialogs.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.BOSS_BATTLE_NOTIFY_END_RES, typeof(GS2C_BossBattle_Notify_End_Res))]
    public void ReceiveBossBattleNotifyEnd(Packet pak)
    {
        GS2C_BossBattle_Notify_End_Res res = (GS2C_BossBattle_Notify_End_Res)pak.m_object;

        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // The end result and the battle-end status are stored first, so the quit handler no
            // longer destroys the battle prefab after this.
            Globals.Instance.MGameDataManager.SetBossBattleEnd(res);
            Globals.Instance.MGameDataManager.SetBossStatus((int)BOSS_BATTLE_GET_FIGHTING_RES_PROTOCOL.BOSS_BATTLE_IS_BATTLE_END);

            GUIBossBattle GUIBossBattle = Globals.Instance.MGUIManager.GetGUIWindow<GUIBossBattle>();
            C_BossBattle CBossBattle = (C_BossBattle)FindObjectOfType(typeof(C_BossBattle));
            
            if (CBossBattle != null)
            {
                // The boss blood value is zeroed only when the scene component exists.
                CBossBattle.theBossBloodValue = 0.0f;
            }
            
            // Stops every repeating Invoke on the boss window, so no timer keeps running after the
            // battle ends. The window and the C_BossBattle object are used only when they exist.
            if (GUIBossBattle != null)
            {
                GUIBossBattle.CancelInvoke();
            }

            // Countdown and duration are stored even when the window is closed.
            Globals.Instance.MGameDataManager.SetNextStatusRemainderSecond(res.nextStatusRemainderSecond);
            Globals.Instance.MGameDataManager.SetContinueSecond(res.continueSecond);
            
            // The blood strip is removed before the early return, so it is cleared whether or not
            // the window is open.
            BattleBloodControl.DestoryBloodStrip(Globals.Instance.MGameDataManager.GetBossNpcId());
            
            // Without the window, the end data stays stored but no dialog is shown.
            if (GUIBossBattle == null)
            {
                return;
            }

            // A positive rewardLastKillMoney picks PLAYER_KILL_END. Otherwise bossIsKilled picks
            // NORMAL_END when true and BOSS_RETREAT_END when false. For example, a reward of 0
            // with bossIsKilled false shows the retreat dialog.
            if (res.rewardLastKillMoney <= 0)
            {
                Debug.Log("res.bossIsKilled : " + res.bossIsKilled);

                if (!res.bossIsKilled)
                {
                    // theDialogType is set before ShowDialog so the notify-fighting handler
                    // ignores any further updates.
                    GUIBossBattle.theDialogType = EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END;

                    GUIBossBattle.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_BOSS_RETREAT_END);
                }
                else
                {
                    GUIBossBattle.theDialogType = EBossBattleDialogType.BOSS_BATTLE_NORMAL_END;

                    GUIBossBattle.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_NORMAL_END);
                }
            }
            else
            {
                GUIBossBattle.theDialogType = EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END;

                GUIBossBattle.ShowDialog(EBossBattleDialogType.BOSS_BATTLE_PLAYER_KILL_END);
            }
        }
    }
    #endregion
    
    #region Svr Rank

    /// <summary>
    /// On success, gets the GUISvrRank window through CreateWindow; the callback opens the
    /// statistics view at page 0.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_Information_Req, typeof(GS2C_Information_Res))]
    public void ReceiveServerRankStatInformation(Packet pak)
    {
        GS2C_Information_Res res = (GS2C_Information_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            Globals.Instance.MGUIManager.CreateWindow<GUISvrRank>(delegate(GUISvrRank gui)
            {

                gui.UpdateStaticticsPage(0);
                
            });
            
        }
    }

    /// <summary>
    /// Passes a rank list to GUISvrRank after shifting its type down by one.
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.C2GS_Rank_List_Req, typeof(GS2C_Rank_List_Res))]
    public void ReceiveServerRankTypeInformation(Packet pak)
    {
        GS2C_Rank_List_Res res = (GS2C_Rank_List_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // The response is changed in place before the callback gets it. For example, a server
            // rankType of 3 reaches AddRankList as 2.
            res.rankType = res.rankType - 1; //保证显示索引的物理关系
            Globals.Instance.MGUIManager.CreateWindow<GUISvrRank>(delegate(GUISvrRank gui)
            {
                gui.AddRankList(res);

            });

        }
    }
    
    #endregion
    
    #region Ingot Exchange

	/// <summary>
	/// Applies the result of an ingot exchange, refreshes an open exchange window and then asks for
	/// the exchange status.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_INGOT_EXCHANGE_EXCHANGE_REQ, typeof(GS2C_Ingot_Exchange_Exchange_Res))]
    public void ReceiveIngotExchangeExchange(Packet pak)
    {
        GS2C_Ingot_Exchange_Exchange_Res res = (GS2C_Ingot_Exchange_Exchange_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // Copies ingot cost, exchanged count, extra money and money into the shared ingot
            // data. curExchangeTimes returns to 0 on both success and failure.
            Globals.Instance.MGUIDataManager.mIngotExData.consumeIngot = res.consumeIngot;
			Globals.Instance.MGUIDataManager.mIngotExData.exchangedNumber = res.exchangedNumber;
            Globals.Instance.MGUIDataManager.mIngotExData.extraGetMoney = res.extraGetMoney;
            Globals.Instance.MGUIDataManager.mIngotExData.getMoney = res.getMoney;			
			Globals.Instance.MGUIDataManager.mIngotExData.curExchangeTimes = 0;
                        
            GUIIngotEx gui = Globals.Instance.MGUIManager.GetGUIWindow<GUIIngotEx>();
            if(null != gui)
            {
                gui.UpdateData();
            }
			// The response to the IS_EXCHANGE request is handled by
			// ReceiveIngotExchangeIsExchange, which updates the counts and the isExchange flag.
			NetSender.Instance.RequestIngotExchangeIsExchange();
        }
		else
		{
			Globals.Instance.MGUIDataManager.mIngotExData.curExchangeTimes = 0;
		}
    }
	
	/// <summary>
	/// Loads exchange info into the shared ingot data, then opens an OK/Cancel dialog of type
	/// INGOT_EXCHANGE to confirm the exchange.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_INGOT_EXCHANGE_GET_EXCHANGE_INFO_REQ, typeof(GS2C_Ingot_Exchange_Get_Exchange_Info_Res))]
    public void ReceiveIngotExchangeGetExchangeInfo(Packet pak)
    {
        GS2C_Ingot_Exchange_Get_Exchange_Info_Res res = (GS2C_Ingot_Exchange_Get_Exchange_Info_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // Unlike the exchange handler, this one also stores exchangeMaxNumber and does not
            // touch extraGetMoney.
            Globals.Instance.MGUIDataManager.mIngotExData.consumeIngot = res.consumeIngot;
			Globals.Instance.MGUIDataManager.mIngotExData.exchangedNumber = res.exchangedNumber;
			Globals.Instance.MGUIDataManager.mIngotExData.exchangeMaxNumber = res.exchangeMaxNumber;
            Globals.Instance.MGUIDataManager.mIngotExData.getMoney = res.getMoney;
            Globals.Instance.MGUIManager.CreateGUIDialog(delegate (GUIDialog gui)
			{
				// The dialog is given a one-element argument array along with its type.
				gui.SetDialogType(EDialogType.INGOT_EXCHANGE, new object[1]{string.Empty});
			}, 
			EDialogStyle.DialogOkCancel);
        }
		else
		{
			// On failure only the exchange counter is reset and no dialog opens.
			Globals.Instance.MGUIDataManager.mIngotExData.curExchangeTimes = 0;
		}
    }
   
	[PacketHandlerAttribute(PacketOpcode.C2GS_INGOT_EXCHANGE_IS_EXCHANGE_REQ, typeof(GS2C_Ingot_Exchange_Is_Exchange_Res))]
    public void ReceiveIngotExchangeIsExchange(Packet pak)
    {
        GS2C_Ingot_Exchange_Is_Exchange_Res res = (GS2C_Ingot_Exchange_Is_Exchange_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // Refreshes the exchanged count, the maximum and the isExchange flag without touching
            // the open window.
            Globals.Instance.MGUIDataManager.mIngotExData.exchangedNumber = res.exchangedNumber;
			Globals.Instance.MGUIDataManager.mIngotExData.exchangeMaxNumber = res.exchangeMaxNumber;
			Globals.Instance.MGUIDataManager.mIngotExData.isExchange = res.isExchange;
        }
		else
		{
			Globals.Instance.MGUIDataManager.mIngotExData.curExchangeTimes = 0;
		}
    }

    #endregion
	
    #region Port Vie

	/// <summary>
	/// Stores the player's own contest battle result in MPortVieManager.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_BATTLE_NOTIFY_RES, typeof(GS2C_PortContend_Battle_Notify_Res))]
    public void ReceivePortVieBattleNotify(Packet pak)
    {
        GS2C_PortContend_Battle_Notify_Res res = (GS2C_PortContend_Battle_Notify_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
             Globals.Instance.MPortVieManager.puSelfBattleResult = res.battleResult;
        }
    }

	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_BUY_COMMAND_RES, typeof(GS2C_PortContend_Buy_Command_Res))]
    public void ReceivePortVieCommand(Packet pak)
    {
        GS2C_PortContend_Buy_Command_Res res = (GS2C_PortContend_Buy_Command_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // Needs the GUIPortVie window to be open, since the result is used without a check.
            // The first argument is 2 here and 1 in the inspire handler; the second is the
            // server's running total.
            Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>().UpdateAwardData(2, res.totalCommand);
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(Globals.Instance.MDataTableManager.GetWordText(23600046), 1.0f);
        }
    }

	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_BUY_INSPIRE_RES, typeof(GS2C_PortContend_Buy_Inspire_Res))]
    public void ReceivePortVieInspire(Packet pak)
    {
        GS2C_PortContend_Buy_Inspire_Res res = (GS2C_PortContend_Buy_Inspire_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // Success and failure each show a one-second centre tip with a different text id.
            Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>().UpdateAwardData(1, res.totalInspire);
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(Globals.Instance.MDataTableManager.GetWordText(23400043), 1.0f);
        }
        else
        {
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(Globals.Instance.MDataTableManager.GetWordText(23400044), 1.0f);
        }
    }

	/// <summary>
	/// Replaces the stored battle info for all players, then redraws the contest panel if it is
	/// open.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_CONTEND_NOTIFY_RES, typeof(GS2C_PortContend_Contend_Notify_Res))]
    public void ReceivePortVieNotify(Packet pak)
    {
        GS2C_PortContend_Contend_Notify_Res res = (GS2C_PortContend_Contend_Notify_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
			Globals.Instance.MPortVieManager.puAllPlayerBattleInfo = res.battleInfo;
            if (Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>() != null)
            {
                Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>().UpdatePanelData();
            }
        }
    }

	/// <summary>
	/// Switches the contest off and the reward flag on, then requests the reward. The reward
	/// response is handled by ReceivePortVieGetReward.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_CONTEND_REWARD_NOTIFY_RES, typeof(GS2C_PortContend_Contend_Reward_Notify_Res))]
    public void ReceivePortVieRewardNotify(Packet pak)
    {
        GS2C_PortContend_Contend_Reward_Notify_Res res = (GS2C_PortContend_Contend_Reward_Notify_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            Globals.Instance.MPortVieManager.isPortVieOn = false;
            Globals.Instance.MPortVieManager.sIsPortVieRewardOn = true;
            if (Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null)
            {
            }

            NetSender.Instance.RequestPortVieGetReward();
        }
        else
        {
            // On failure only the reward flag is cleared; isPortVieOn is not touched.
            Globals.Instance.MPortVieManager.sIsPortVieRewardOn = false;
        }
    }

	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_ENTER_RES, typeof(GS2C_PortContend_Enter_Res))]
    public void ReceivePortVieEnter(Packet pak)
    {
        GS2C_PortContend_Enter_Res res = (GS2C_PortContend_Enter_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
             // Battle info is stored before the contest window is created from the same response.
             Globals.Instance.MPortVieManager.puAllPlayerBattleInfo = res.battleInfo;
            Globals.Instance.MPortVieManager.CreateGUIPortVie(res);
        }
        else
        {
            // A failed enter switches the contest off.
            Globals.Instance.MPortVieManager.isPortVieOn = false;
            if (Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null)
            {
            }
        }
    }

	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_EXIT_RES, typeof(GS2C_PortContend_Exit_Res))]
    public void ReceivePortVieExit(Packet pak)
    {
        GS2C_PortContend_Exit_Res res = (GS2C_PortContend_Exit_Res)pak.m_object;
    }

	/// <summary>
	/// Stores the reward response, then picks how to show it from the contest window and the
	/// battling flag.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_GET_CONTEND_REWARD_RES, typeof(GS2C_PortContend_Get_Contend_Reward_Res))]
    public void ReceivePortVieGetReward(Packet pak)
    {
        GS2C_PortContend_Get_Contend_Reward_Res res = (GS2C_PortContend_Get_Contend_Reward_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
			// With the window open and no battle running, the window is closed and the reward
			// window opens at once. With a battle running, sIsShowVieRewardView is set instead.
			// With the window closed, sIsPortVieRewardOn is set.
			Globals.Instance.MPortVieManager.getRewardRes = res;
            GUIPortVie guiPortVie = Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>();
            if (guiPortVie != null && !Globals.Instance.MPortVieManager.sIsVieBattling)
            {
                guiPortVie.Close();
                Globals.Instance.MPortVieManager.CreateGUIPortVieReward();
            }
            else if (guiPortVie != null && Globals.Instance.MPortVieManager.sIsVieBattling)
            {
                Globals.Instance.MPortVieManager.sIsShowVieRewardView = true;
            }
            else if (guiPortVie == null)
            {
                Globals.Instance.MPortVieManager.sIsPortVieRewardOn = true;
            }
        }
    }
	
	/// <summary>
	/// Sets isPortVieOn from the server's isOpen value, and to false on any error.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_ISBEGIN_RES, typeof(GS2C_PortContend_IsBegin_Res))]
    public void ReceivePortVieIsBegin(Packet pak)
    {
        GS2C_PortContend_IsBegin_Res res = (GS2C_PortContend_IsBegin_Res)pak.m_object; 
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
			Globals.Instance.MPortVieManager.isPortVieOn = res.isOpen;
			GUIMainTank guiMainTank = Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
			if (guiMainTank != null && res.isOpen == true)
			{
			}
        }
        else
        {
            Globals.Instance.MPortVieManager.isPortVieOn = false;
        }
    }
	
	/// <summary>
	/// An open notice switches the contest on.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_OPEN_NOTIFY_RES, typeof(GS2C_PortContend_Open_Notify_Res))]
    public void ReceivePortVieOpen(Packet pak)
    {
        GS2C_PortContend_Open_Notify_Res  res = (GS2C_PortContend_Open_Notify_Res)pak.m_object;		
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
			Globals.Instance.MPortVieManager.isPortVieOn = true;
			GUIMainTank guiMainTank = Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>();
			if (guiMainTank != null)
			{
			}
        }
    }
	
	/// <summary>
	/// Passes the reward response to GUIPortVieEnd, which has to be open when this arrives.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_RECEIVE_REWARD_RES, typeof(GS2C_PortContend_Receive_Reward_Res))]
    public void ReceivePortVieReceiveReward(Packet pak)
    {
        GS2C_PortContend_Receive_Reward_Res res = (GS2C_PortContend_Receive_Reward_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVieEnd>().ShowReceiveRewardDialog(res);
        }
    }
	
	/// <summary>
	/// A successful start switches the battle button to its stop state.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_START_BATTLE_RES, typeof(GS2C_PortContend_Start_Battle_Res))]
    public void ReceivePortVieStartBattle(Packet pak)
    {
        GS2C_PortContend_Start_Battle_Res res = (GS2C_PortContend_Start_Battle_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>().SetBtnBattleState(GUIPortVie.EButtonType.btnStopBattle);
        }
    }

	/// <summary>
	/// A successful stop switches the battle button back to its join state.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.PORT_CONTEND_STOP_BATTLE_RES, typeof(GS2C_PortContend_Stop_Battle_Res))]
    public void ReceivePortVieStopBattle(Packet pak)
    {
        GS2C_PortContend_Stop_Battle_Res res = (GS2C_PortContend_Stop_Battle_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            Globals.Instance.MGUIManager.GetGUIWindow<GUIPortVie>().SetBtnBattleState(GUIPortVie.EButtonType.btnInsertBattle);
        }
    }
    #endregion
    #region 玩家组件部分
    /// <summary>
    /// PK结算消息,对方将自己作为目标
    /// </summary>
    [PacketHandlerAttribute(PacketOpcode.GS2C_Pk_Result_Res, typeof(GS2C_Pk_Result_Res))]
    public void ReceivePkResult(Packet pak)
    {
        // Nothing is stored unless the result succeeded.
        GS2C_Pk_Result_Res res = (GS2C_Pk_Result_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // Only a result whose attacked role id matches the player's own id is stored in
            // GUIPlayerDock.data and queued as a PkHintMsg.
            int myRoleId = Globals.Instance.MGameDataManager.MActorData.PlayerID;
            if (res.Attacked_RoleId == myRoleId)
            {
                GUIPlayerDock.data = res;
                PkHintMsg hintMessage = new PkHintMsg(res);
                Globals.Instance.MGUIDataManager.HintMsgMgr.AddHintMsg(hintMessage);
            }
            // The hint notice and the timestamp run for every successful result, including ones
            // where another role was attacked.
            _mRewardPublisher.NotifyHintMsg(res.errorCode);

            // Local time as year-month-day and 24-hour hours:minutes:seconds.
            GUIPlayerDock.TEMPTIME = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
	
	/// <summary>
	/// On success, the cooldown shown by an open dock window is set from PK_CD. Two error codes get
	/// their own handling.
	/// </summary>
	[PacketHandlerAttribute(PacketOpcode.C2GS_Pk_Begin_Req, typeof(GS2C_Pk_Begin_Res))]
    public void ReceivePkBegin(Packet pak)
    {
        GS2C_Pk_Begin_Res res = (GS2C_Pk_Begin_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            GUIPlayerDock gui = Globals.Instance.MGUIManager.GetGUIWindow<GUIPlayerDock>();
            if (gui != null)
            {
                // PK_CD is cast to int before it is passed on.
                gui.UpDateCdTime((int)res.PK_CD);
            }

        }
        else if (res.errorCode == (int)EEvent_Message_Code.ECM_PK_POINT_ENOUGH_ERROR)
        {
            // For the PK point error, dock info is requested again. For the radar error,
            // GUIRadarScan is hidden. Any other code does nothing.
            NetSender.Instance.RequestPlayerDockInfo();
        }
        else if (res.errorCode == (int)EEvent_Message_Code.ECM_PK_RADAR_NOT_ENOUGH_ERROR)
        {
            GUIRadarScan.Hide();
        }
        
    }

	[PacketHandlerAttribute(PacketOpcode.C2GS_Pk_Clear_CD_Req, typeof(GS2C_Pk_Clear_CD_Res))]
    public void ReceivePkClearCD(Packet pak)
    {
        GS2C_Pk_Clear_CD_Res res = (GS2C_Pk_Clear_CD_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            // costIngot is only logged; the open dock window's cooldown is set to 0.
            Debug.Log("---------------costIngot = " + res.costIngot);
            GUIPlayerDock gui = Globals.Instance.MGUIManager.GetGUIWindow<GUIPlayerDock>();
            if (gui != null)
            {
                gui.UpDateCdTime(0);
            }
        }
    }

	[PacketHandlerAttribute(PacketOpcode.C2GS_Player_Dock_Info_Req, typeof(GS2C_Player_Dock_Res))]
    public void ReceivePlayerDock(Packet pak)
    {
        GS2C_Player_Dock_Res res = (GS2C_Player_Dock_Res)pak.m_object;
        if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
        {
            
        }
    }    
    #endregion
	
	#region VipStore
	
	[PacketHandlerAttribute(PacketOpcode.VIP_GET_INFO_LIST_REQ, typeof(GS2C_Vip_Get_List_Res))]
    public void ReceiveVipInfoList(Packet pak)
    {
		GS2C_Vip_Get_List_Res res = (GS2C_Vip_Get_List_Res)pak.m_object;
        if(res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{
		}
    }
	
	[PacketHandlerAttribute(PacketOpcode.VIP_GET_INFO_REQ, typeof(GS2C_Vip_Get_Info_Res))]
    public void ReceiveVipInfo(Packet pak)
	{
		GS2C_Vip_Get_Info_Res res = (GS2C_Vip_Get_Info_Res) pak.m_object;
		if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{
		}
    }
	
	[PacketHandlerAttribute(PacketOpcode.VIP_GET_PLAYER_INFO_REQ, typeof(GS2C_Vip_Get_Player_Res))]
    public void ReceivePlayerVipInfo(Packet pak)
	{
		GS2C_Vip_Get_Player_Res res = (GS2C_Vip_Get_Player_Res) pak.m_object;
		if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{
			// Copies VIP level, recharge amount and next-level amount into the player's VipData,
			// then refreshes an open store window.
			PlayerData myData = Globals.Instance.MGameDataManager.MActorData;
			myData.VipData.Level = res.level;
			myData.VipData.RechargeVal = res.amount;
			myData.VipData.NextLevelRechargeVal = res.nextLevelAmount;

            GUIVipStore gui = Globals.Instance.MGUIManager.GetGUIWindow<GUIVipStore>();
            if (null != gui)
            {
                gui.UpdateRoleVipInfo();
            }
		}
    }
	
	[PacketHandlerAttribute(PacketOpcode.ITEMMALL_GET_GOODS_REQ, typeof(GS2C_ItemMall_Get_Goods_Res))]
	public void ReceiveVipStoreGameItems(Packet pak)
	{
		GS2C_ItemMall_Get_Goods_Res res = (GS2C_ItemMall_Get_Goods_Res) pak.m_object;
		if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{
            // Both in-game categories are cleared before refilling, so goods missing from this
            // response do not stay listed.
            GUIVipStore.ClearCommodityDatas(CommodityType.GameInner);
            GUIVipStore.ClearCommodityDatas(CommodityType.GameVipInner);

			foreach (GS2C_ItemMall_Get_Goods_Res.BuyGoodsInfo goodsInfo in res.goods)
			{
				CommodityData commodityData = new CommodityData();
				// Each server entry becomes a new CommodityData through UpdateFromServerData and
				// is passed to the store's static data.
				commodityData.UpdateFromServerData(goodsInfo);
				
				GUIVipStore.UpdateCommodityData(commodityData);
			}
			
            // The store window is shown and refreshed only after all goods are loaded.
            Globals.Instance.MGUIManager.CreateWindow<GUIVipStore>(delegate(GUIVipStore gui)
			{
                gui.UpdateData();
			});
		}
    }
	
	[PacketHandlerAttribute(PacketOpcode.ITEMMALL_BUY_REQ, typeof(GS2C_ItemMall_Buy_Res))]
	public void ReceiveVipStoreBuyGameItem(Packet pak)
	{
		GS2C_ItemMall_Buy_Res res = (GS2C_ItemMall_Buy_Res) pak.m_object;
		if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{
            // Shows the purchase text in green for three seconds and plays the sell sound.
            string sBuySuccess = Globals.Instance.MDataTableManager.GetWordText(20900003);
            Globals.Instance.MGUIManager.ShowSimpleCenterTips(GUIFontColor.PureGreen + sBuySuccess, 3.0f);
			Globals.Instance.MSoundManager.PlaySoundEffect("Sounds/UISounds/Sell");
		}
	}
	
	[PacketHandlerAttribute(PacketOpcode.PAY_GET_GOODS_REQ, typeof(GS2C_Pay_Get_Goods_Res))]
	public void ReceiveVipStoreRechargeInfo(Packet pak)
	{
		GS2C_Pay_Get_Goods_Res res = (GS2C_Pay_Get_Goods_Res) pak.m_object;
		if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{
            // The goods list is reversed in place before numbering. Server order A, B, C becomes
            // C, B, A, so C gets listID 1, B gets 2 and A gets 3.
            res.goods.Reverse();

            // Only the recharge category is cleared here, and no window is opened.
            GUIVipStore.ClearCommodityDatas(CommodityType.Recharge);		

			int listID = 1;
			foreach (GS2C_Pay_Get_Goods_Res.PayGoodInfo goodsInfo in res.goods)
			{
				CommodityData commodityData = new CommodityData();
				commodityData.listID = listID++;
                commodityData.UpdateFromServerData(goodsInfo);
				
				GUIVipStore.UpdateCommodityData(commodityData);
			}
		}
    }	
	
	[PacketHandlerAttribute(PacketOpcode.PAY_ADD_ORDER_REQ, typeof(GS2C_Pay_Add_Order_Res))]
	public void ReceivePayAddOrder(Packet pak)
	{
		GS2C_Pay_Add_Order_Res res = (GS2C_Pay_Add_Order_Res)pak.m_object;
		if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{
			// The order id is added to the pending list and stamped onto
			// GUIVipStore.PayCommodityData. Payment then goes through ThirdPartyPlatform with
			// whatever commodity that field holds when this response arrives.
			Debug.Log("[GUIVipStore]: ReceivePayAddOrder orderId " + res.orderId);	
			
			GUIVipStore.AddPendingOrderId(res.orderId);
			
			GUIVipStore.PayCommodityData.orderId = res.orderId;
			ThirdPartyPlatform.PayForCommodity(GUIVipStore.PayCommodityData);		
		}
    }	
	
	[PacketHandlerAttribute(PacketOpcode.PAY_CONFIRM_NOTIFY_REQ, typeof(GS2C_Pay_Confirm_Notify_Res))]
	public void ReceiveConfirmOrderNotify(Packet pak)
	{
		GS2C_Pay_Confirm_Notify_Res res = (GS2C_Pay_Confirm_Notify_Res)pak.m_object;
		if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{
			// A confirmed order is only logged with its id.
			Debug.Log("[GUIVipStore]: ReceiveConfirmOrderNotify orderId " + res.orderId);	
        }
    }	
	
	[PacketHandlerAttribute(PacketOpcode.PAY_GET_ORDER_REQ, typeof(GS2C_Pay_Get_Order_Res))]
	public void ReceiveGetOrderInfo(Packet pak)
	{
		GS2C_Pay_Get_Order_Res res = (GS2C_Pay_Get_Order_Res)pak.m_object;
		if (res.errorCode == (int)EEvent_Message_Code.EMC_COMMON_SUCCESS)
		{									
		}
    }
	
    #endregion
}
