/*
 * Handles login-server and game-server responses. Each public handler carries a PacketHandler
 * attribute that pairs a request opcode with a response type, and the handler casts pak.m_object
 * to that type. Login-server handlers mostly pass the packet to MLSNetManager, and the binding
 * handlers clear the stored login name and password. Game-server handlers test errorCode against
 * 10000 and act through the Globals singleton. On entering the game or creating a role they
 * refresh MActorData, send a batch of NetSender requests, switch the loading window toward the
 * port, record a login profile and report the player to the platform agent that
 * GameDefines.OutputVerDefs selects.
 */
using sg;
using System.Timers;
using UnityEngine;

public partial class NetReceiver : Singleton<NetReceiver>
{
    //--------------------------------------------------
    // when log in game server confirm, the respond packet that player info changed
    public Packet        PlayerInfoChangePacket = null;
    private NetReceiverPublisher _mPublisher = null;
    private NetRewardPackagePublisher _mRewardPublisher = null;


    /// <summary>
    /// Builds both publisher fields when the singleton is constructed, so neither is null
    /// afterwards.
    /// </summary>
    public NetReceiver()
    {
        _mPublisher = new NetReceiverPublisher();
        _mRewardPublisher = new NetRewardPackagePublisher();
    }

    //*************************************************************
    // Login Server
    //*************************************************************
    [PacketHandler(PacketOpcode.CHANNEL_AND_VERSION_REQ, typeof(LS2C_Channel_And_Version_Res))]
    public void ReceiveCheckChannelAndVersion(Packet pak)
    {
        // Forwards the packet unchanged. The attribute ties this opcode to
        // LS2C_Channel_And_Version_Res, which is the type MLSNetManager finds in pak.m_object.
        Singleton<Globals>.Instance.MLSNetManager.ReceiveCheckChannelAndVersion(pak);
    }

    /// <summary>
    /// Same forwarding pattern as the channel check: only the opcode and response type differ, and
    /// parsing stays in MLSNetManager.
    /// </summary>
    [PacketHandler(PacketOpcode.VERIFY_SESSION_REQ, typeof(LS2C_Verify_Session_Res))]
    public void ReceiveTh3PlatformVerifySession(Packet pak)
    {
        Singleton<Globals>.Instance.MLSNetManager.ReceiveTh3PlatformVerifySession(pak);
    }

    [PacketHandler(PacketOpcode.LOGIN_CHALLENGE_REQ, typeof(LS2C_Login_Challenge_Res))]
    public void ReceiveLoginChallenge(Packet pak)
    {
        Singleton<Globals>.Instance.MLSNetManager.ReceiveLoginChallenge(pak);
    }

    [PacketHandler(PacketOpcode.LOGIN_PROOF_REQ, typeof(LS2C_Login_Proof_Res))]
    public void ReceiveLoginProof(Packet pak)
    {
        Singleton<Globals>.Instance.MLSNetManager.ReceiveLoginProof(pak);
    }

    [PacketHandler(PacketOpcode.CONFORM_SERVER_REQ, typeof(LS2C_Confirm_Server_Res))]
    public void ReceiveLoginConfirmGameServer(Packet pak)
    {
        Singleton<Globals>.Instance.MLSNetManager.ReceiveLoginConfirmGameServer(pak);
    }

    [PacketHandler(PacketOpcode.USER_BINDING_REQ, typeof(LS2C_Account_Bind_Res))]
    public void ReceiveUserBinding(Packet pak)
    {
        // The cast requires m_object to hold the type named in the attribute; any other type
        // throws InvalidCastException here.
        LS2C_Account_Bind_Res rsp = (LS2C_Account_Bind_Res)pak.m_object;
        // The success branch is empty, so stored credentials survive only when the bind returns
        // 10000. Any other code, for example 10001, wipes both settings below.
        if (10000 == rsp.errorCode)
        {
        }
        else
        {
            GameDefines.Setting_LoginName = string.Empty;
            GameDefines.Setting_LoginPass = string.Empty;
        }
    }

    [PacketHandler(PacketOpcode.USER_UNBINDING_REQ, typeof(LS2C_Account_Unbind_Res))]
    public void ReceiveUserUnbinding(Packet pak)
    {
        // The logic is the reverse of binding: credentials are cleared only when the unbind
        // returns 10000, and any other code leaves them in place.
        LS2C_Account_Unbind_Res rsp = (LS2C_Account_Unbind_Res)pak.m_object;
        if (10000 == rsp.errorCode)
        {
            GameDefines.Setting_LoginName = string.Empty;
            GameDefines.Setting_LoginPass = string.Empty;
        }
    }	

	//*************************************************************
	// Game Server

    [PacketHandler(PacketOpcode.C2GS_HEARTBEAT_REQ, typeof(GS2C_Heartbeat_Res))]
    public void ReceiveHeartBeat(Packet pak)
    {
        GS2C_Heartbeat_Res rsp = (GS2C_Heartbeat_Res)pak.m_object;
        // Any errorCode other than 10000 is dropped silently, so the game-server manager is not
        // told about that heartbeat.
        if (rsp.errorCode == 10000)
        {
            Debug.Log("Receive the heart beat successful.");
            // MGSNetManager is tested for truth before use, so a heartbeat that arrives when no
            // manager is present does nothing beyond the log.
            if (Singleton<Globals>.Instance.MGSNetManager)
            {
                Singleton<Globals>.Instance.MGSNetManager.ReceiveHeartBeat();
            }
        }
    }

    [PacketHandler(PacketOpcode.Check_Player_Name_Res, typeof(Check_Player_Name_Res))]
    public void ReceiveCheckPlayerName(Packet pak)
    {
        // The raw errorCode goes to the login window, which decides what to show. GetGUIWindow is
        // not null-checked, so the login window must exist when this response arrives.
        Check_Player_Name_Res rsp = (Check_Player_Name_Res)pak.m_object;
        GUILogin mGUILogin = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILogin>();
        mGUILogin.RequestRandomResult(rsp.errorCode);
    }

    [PacketHandler(PacketOpcode.C2GS_RECONNECT_REQ, typeof(GS2C_Reconnection_Res))]
    public void ReceiveReConnectGameServer(Packet pak)
    {
        // The radar scan is hidden before the error check, so it closes whether or not the
        // reconnect succeeded.
        GUIRadarScan.Hide();
        GS2C_Reconnection_Res rsp = (GS2C_Reconnection_Res)pak.m_object;
        if (rsp.errorCode == 10000)
        {
            // Crypt is started before the cached queue is flushed. Requests held during the
            // disconnect are therefore sent only after StartCrypt has run.
            Singleton<Globals>.Instance.MGSNetManager.StartCrypt();
            Singleton<PacketManager>.Instance.SendCacheRequestQueue();
            Debug.Log("Reconnect the game server successful.");
        }
    }

    [PacketHandler(PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ, typeof(Enter_Game_Res))]
    public void ReceiveEnterGameServer(Packet pak)
    {
        // The login-server connection is closed, crypt is started and the wait and pre-login
        // windows are closed before errorCode is read. All of this happens even when the
        // enter-game response reports failure.
        Singleton<Globals>.Instance.MLSNetManager.Disconnect();
        Singleton<Globals>.Instance.MGSNetManager.StartCrypt();

        GUIRadarScan.Hide();

        GUIPreLogin GUIPreLogin = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIPreLogin>();
        if (null != GUIPreLogin)
        {
            GUIPreLogin.Close();
        }

        Enter_Game_Res rsp = (Enter_Game_Res)pak.m_object;

        if (rsp.errorCode == 10000)
        {

            // isFirst selects between role creation and loading an existing player. The loading
            // window is shown only for a returning player: isFirst true hides it, false shows it.
            bool isFirst = rsp.isFirst;
            GUILoading GUILoading = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
            if(GUILoading != null)
            {   
                GUILoading.SetVisible(!isFirst);
            }            

            Debug.Log("[NetReceiver]: Success In ReceiveEnterGameServer");

            PlayerData md = Singleton<Globals>.Instance.MGameDataManager.MActorData;

            // The camp is copied only when the response carries a role and the local player data
            // and its BasicData exist. The int campId is cast directly to CampType.
            if (rsp.playerRole != null && md != null && md.BasicData != null)
            {
                md.BasicData.CampID = (CampType)rsp.playerRole.playerRoleBase.campId;
            }

            // A first entry goes straight to the role-create state. The data requests, port entry
            // and platform report below are skipped, and ReceiverCreatePlayer runs them once the
            // role exists.
            if (isFirst)
            {
                Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_ROLE_CREATE);
            }
            else
            {
                // Tutorial path: when teaching is open and no enter-game packet has been stored
                // yet, this packet is kept on MTeachManager and beginner data is requested, and
                // the player data is not loaded here. A packet already stored, or teaching closed,
                // leads to the full load below.
                if(Singleton<Globals>.Instance.MTeachManager.m_bufferEnterGamePacket == null && Singleton<Globals>.Instance.MTeachManager.IsOpenTeach)
                {
                    Singleton<Globals>.Instance.MTeachManager.m_bufferEnterGamePacket = pak;
                    NetSender.Instance.RequestPlayerBeginners();
                }
                else
                {
                    // Without a role object, nothing can be loaded, and the handler returns before
                    // any request or platform report.
                    if(rsp.playerRole == null) return;

                    // MActorData is refreshed first, because the PlayerID and PortID read below
                    // come from it after this update.
                    Singleton<Globals>.Instance.MGameDataManager.MActorData.UpdateFromServerData(rsp.playerRole);
                    Debug.Log("[NetReceiver]:  Request this player necessary data 0.1");
                    // request necessary data

                    int playerID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                    // PlayerID is read once and used for every per-player request below and for
                    // RequestEnterPort.
                    NetSender.Instance.RequestGeneralInfoList(playerID);
                    NetSender.Instance.RequestWarshipInfoList(playerID);
                    NetSender.Instance.RequestPackInfo(12);
                    NetSender.Instance.RequestPackInfo(13);

                    NetSender.Instance.RequestPackInfo(12);
                    NetSender.Instance.RequestPackInfo(13);
                    NetSender.Instance.RequestPackInfo(14);
                    NetSender.Instance.RequestPackInfo(15);
                    NetSender.Instance.RequestPackInfo(16);
                    NetSender.Instance.RequestPackInfo(17);
                    NetSender.Instance.RequestPackInfo(18);

                    NetSender.Instance.RequestFormationList(playerID);
                    Globals.Instance.MTaskManager.InitTaskData();
                    int portAreaId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                    int cityID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PortID;

                    NetSender.Instance.RequestRaidIsShow();        // 2.2.4
                    NetSender.Instance.RequestGetMoney();          // 2.2.4
                    NetSender.Instance.RequestGetOil();            // 2.2.4
                    NetSender.Instance.ReqPortDefIsBegin();        // 2.2.4
                    NetSender.Instance.RequestPortVieGetReward();  // 2.2.4
                    NetSender.Instance.RequestPortVieIsBegin();    // 2.2.4
                    NetSender.Instance.RequestFriendList();        // 2.2.4
                    NetSender.Instance.RequestEquipmentReinForceCDTime();//2.2.4
                    NetSender.Instance.RequestTaskDailyFlushCanComplete();//2.2.4

                    Debug.Log("[NetReceiver]:  Request this player necessary data 0.4");

                    // The loading window is looked up again and switched to the port-entry flow,
                    // set to request a scene change. When the window is absent, this step is
                    // skipped without error.
                    GUILoading = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
                    if (null != GUILoading)
                    {
                        GUILoading.LoadingType = GUILoading.ELoadingType.ENTER_PORT;
                        GUILoading.MLoadingState = LoadingState.REQUEST_CHANGE_SCENE;
                    }

                    Debug.Log("[NetReceiver]:  Request this player necessary data 0.5");

                    GUIVipStore.ConfirmPendingOrderIds();

                    // The login profile is recorded from rsp.playerRole, which the check above
                    // guarantees is not null here.
                    this.TalkingDataLoginStat(rsp.playerRole);

                    // The port is entered with PlayerID and the PortID from the refreshed actor
                    // data. It is sent after the batch of data requests above.
                    NetSender.Instance.RequestEnterPort(playerID, cityID);

                    //struct Package Check
                    NetSender.Instance.RequestPackageLoginCheck(Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID);


                    // The ship-info window is created in advance and hidden in its creation
                    // callback, so it exists but stays invisible until something shows it.
                    Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIShipInfo>(
                        delegate(GUIShipInfo gui) { gui.SetVisible(false); }
                    );                   
                }

                Debug.Log("[NetReceiver]:  Request this player necessary data 0.6");

                // This code runs for both returning-player branches, the tutorial-buffer branch
                // and the full-load branch, and reads whatever MActorData holds at that moment.
                string uid    = ThirdPartyPlatform.UserUniqId;
                // Concatenating an int with string.Empty always gives a non-empty string: a
                // PlayerID of 42 becomes "42". In the check below, only uid and name can actually
                // be empty.
                string roleId = string.Empty + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                string lv     = string.Empty + Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Level;
                string name   = Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name;
                string serverId = string.Empty + Singleton<Globals>.Instance.MLSNetManager.CurrGameServer.id;
                Debug.LogError("-----------uid : " + uid);
                Debug.LogError("-----------roleid : " + roleId);
                Debug.LogError("-----------lv : " + lv);
                Debug.LogError("-----------roleName : " + name);
                Debug.LogError("-----------serverid : " + serverId);
                // Reporting is all or nothing: if any of the five values is null or empty, no
                // platform agent is called.
                if (string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(roleId) || string.IsNullOrEmpty(lv) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(serverId))
                {
                    Debug.LogError("-----------return : ");
                    return;
                }

                // Exactly one agent is called, chosen by OutputVerDefs, and each gets the same
                // five strings. When no listed value matches, nothing is reported.
                if (GameDefines.OutputVerDefs == OutputVersionDefs.FLAndroid)
                {
                    TankSDK.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.Nd91Android)
                {
                    NdSDKAgent.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.UCAndroid)
                {
                    UCSDKAgent.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                    // The UCAndroid branch is the only one that sends a second call, which adds
                    // the current game server's display name to the role data.
                    string serverName = Singleton<Globals>.Instance.MLSNetManager.CurrGameServer.name;
                    UCSDKAgent.SendUCData(roleId, lv, name, serverId, serverName);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.WDJAndroid)
                {
                    WDJSDK.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.AZAndroid)
                {
                    AZSDK.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if(GameDefines.OutputVerDefs == OutputVersionDefs.DLAndroid)
                {
                    DownJoyPlugin.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.MiAndroid)
                {
                    XiaomiSDKAgent.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.Duoku)
                {
                    DuokuAgent.Instance.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.Android360)
                {
                    SDK360.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.AndroidLenovo)
                {
                    LenovoSDK.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.ItoolsIOS)
                {
                    IOSItoolsAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.TBTIOS)
                {
                    IOSTBTAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.PPiPhone)
                {
                    IOSPPAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.HaimaIOS)
                {
                    IOSHaimaAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.KYIOS)
                {
                    IOSKYAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.FLIOS)
                {
                    IOSFLAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.Nd91iPhone)
                {
                    IOS91Agent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.AisiIOS)
                {
                    IOSAisiAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
            }
        }
    }

    /// <summary>
    /// Builds a profile with the role id as user id and the admiral name as account. admiralGender
    /// 1 maps to MALE and any other value, such as 0 or 2, maps to FEMALE. The login is then
    /// recorded under the current game server's name. playerRole and its playerRoleBase must be
    /// non-null.
    /// </summary>
    private void TalkingDataLoginStat(Player_Role playerRole)
    {
        TDGAUserProfile profile = new TDGAUserProfile();
        profile.setUserId(playerRole.roleId.ToString()).setAccount(playerRole.playerRoleBase.admiralName)
                      .setSex((playerRole.playerRoleBase.admiralGender == 1) ? TDGAGender.MALE : TDGAGender.FEMALE).setAccountType(TDGAAccountType.Default);
        TalkingDataGA.Login(profile, Singleton<Globals>.Instance.MLSNetManager.CurrGameServer.name);
    }


    [PacketHandler(PacketOpcode.C2GS_CREATE_ROLE_REQ, typeof(Create_Player_Res))]
    public void ReceiverCreatePlayer(Packet pak)
    {
        Create_Player_Res rsp = (Create_Player_Res)pak.m_object;
        // Only errorCode 10000 continues with loading. Every other code goes to the else branch,
        // which reopens the login form for another try.
        if (rsp.errorCode == 10000)
        {
            // The login window is closed only when it exists. The failure branch below reads it
            // without this check.
            if (Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILogin>())
            {
                Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILogin>().GUIClose();
            }

            // Actor data is refreshed before the tutorial decision, unlike the enter-game path, so
            // MActorData is up to date even when the packet is stored for the tutorial.
            Singleton<Globals>.Instance.MGameDataManager.MActorData.UpdateFromServerData(rsp.playerRole);



            // Same tutorial gate as on entering the game, with its own field. The first create
            // response while teaching is open is stored and beginner data is requested in place of
            // the full load.
            if (Singleton<Globals>.Instance.MTeachManager.m_bufferCreatePlayerPacket == null && Singleton<Globals>.Instance.MTeachManager.IsOpenTeach)
            {
                Singleton<Globals>.Instance.MTeachManager.m_bufferCreatePlayerPacket = pak;

                NetSender.Instance.RequestPlayerBeginners();
            }
            else
            {
                // request necessary data

                int playerID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                // The request batch matches the returning-player load, except that pack ids 12 to
                // 18 are each requested once and the friend list and daily task flush are not
                // requested.
                NetSender.Instance.RequestGeneralInfoList(playerID);
                NetSender.Instance.RequestWarshipInfoList(playerID);

                NetSender.Instance.RequestPackInfo(12);
                NetSender.Instance.RequestPackInfo(13);
                NetSender.Instance.RequestPackInfo(14);
                NetSender.Instance.RequestPackInfo(15);
                NetSender.Instance.RequestPackInfo(16);
                NetSender.Instance.RequestPackInfo(17);
                NetSender.Instance.RequestPackInfo(18);

                NetSender.Instance.RequestFormationList(playerID);
                Globals.Instance.MTaskManager.InitTaskData();
                int portAreaId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                int cityID = Singleton<Globals>.Instance.MGameDataManager.MActorData.PortID;

                NetSender.Instance.RequestRaidIsShow();        // 2.2.4
                NetSender.Instance.RequestGetMoney();          // 2.2.4
                NetSender.Instance.RequestGetOil();            // 2.2.4
                NetSender.Instance.ReqPortDefIsBegin();        // 2.2.4
                NetSender.Instance.RequestPortVieGetReward();  // 2.2.4
                NetSender.Instance.RequestPortVieIsBegin();    // 2.2.4
                NetSender.Instance.RequestEquipmentReinForceCDTime();// 2.2.4


                // Unlike the enter-game path, the loading window is made visible here, because the
                // role-create flow has no earlier step that shows it.
                GUILoading GUILoading = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILoading>();
                if (null != GUILoading)
                {
                    GUILoading.SetVisible(true);
                    GUILoading.LoadingType = GUILoading.ELoadingType.ENTER_PORT;
                    GUILoading.MLoadingState = LoadingState.REQUEST_CHANGE_SCENE;
                }

                // do statistics
                this.TalkingDataLoginStat(rsp.playerRole);

                // Port entry is sent after the analytics profile is recorded, using the PortID
                // that came with the new role.
                NetSender.Instance.RequestEnterPort(playerID, cityID);

                string uid = ThirdPartyPlatform.UserUniqId;
                // As on entering the game, roleId and lv are built from ints and are never empty,
                // so the guard below rejects only a missing uid, name or serverId.
                string roleId = string.Empty + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
                string lv = string.Empty + Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Level;
                string name = Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name;
                string serverId = string.Empty + Singleton<Globals>.Instance.MLSNetManager.CurrGameServer.id;
                
                Debug.LogError("-----ReceiverCreatePlayer------uid : " + uid);
                if (string.IsNullOrEmpty(uid) || string.IsNullOrEmpty(roleId) || string.IsNullOrEmpty(lv) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(serverId))
                {
                    Debug.LogError("----ReceiverCreatePlayer-------return : ");
                    return;
                }
                // This is the same single-agent dispatch as on entering the game, with the Duoku
                // branch placed earlier. Branch order does not matter, because each OutputVerDefs
                // value matches at most one branch.
                if (GameDefines.OutputVerDefs == OutputVersionDefs.FLAndroid)
                {
                    TankSDK.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.Nd91Android)
                {
                    NdSDKAgent.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.UCAndroid)
                {
                    UCSDKAgent.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                    string serverName = Singleton<Globals>.Instance.MLSNetManager.CurrGameServer.name;
                    UCSDKAgent.SendUCData(roleId, lv, name, serverId, serverName);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.Duoku)
                {
                    DuokuAgent.Instance.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.WDJAndroid)
                {
                    WDJSDK.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.AZAndroid)
                {
                    AZSDK.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.DLAndroid)
                {
                    DownJoyPlugin.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.MiAndroid)
                {
                    XiaomiSDKAgent.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.Android360)
                {
                    SDK360.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.AndroidLenovo)
                {
                    LenovoSDK.SendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.ItoolsIOS)
                {
                    IOSItoolsAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.TBTIOS)
                {
                    IOSTBTAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.PPiPhone)
                {
                    IOSPPAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.HaimaIOS)
                {
                    IOSHaimaAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.KYIOS)
                {
                    IOSKYAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.FLIOS)
                {
                    IOSFLAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.Nd91iPhone)
                {
                    IOS91Agent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
                else if (GameDefines.OutputVerDefs == OutputVersionDefs.AisiIOS)
                {
                    IOSAisiAgent.Instance.sendGamePlayerInfo(uid, roleId, lv, name, serverId);
                }
            }
        }
        else
        {
            // On failure the OK and Return buttons are re-enabled so the form accepts input again.
            // The prompt shows the error text looked up for rsp.errorCode, prefixed with the
            // NewColor8H color tag.
            Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILogin>().InputButtonOK.Enabled = true;
            Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILogin>().InputButtonReturn.Enabled = true;
            Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUILogin>().TextPrompt.Text = GUIFontColor.NewColor8H +
                Singleton<Globals>.Instance.MDataTableManager.GetErrorCodeText(rsp.errorCode);
        }
    }
}
