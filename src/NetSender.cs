/*
 * Turns client actions into request packets for the two server connections held by
 * Singleton<Globals>. The version check, session verify, login challenge and proof, server confirm
 * and the register/login pair at the end go to MLSNetManager; all other requests go to
 * MGSNetManager. Most methods follow one path: build a new Packet, fill a typed request body from
 * the arguments or from game state, set the matching opcode, then call Send. A few forward a
 * NetManager.RevCallBack through the two-argument Send, several raise a Statistics custom event
 * after sending, and four show GUIRadarScan first. The class is one shared instance, and
 * hasSendTechnology is the only state that decides whether a request goes out; no method here
 * waits for or reads a reply.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using sg;

/// <summary>
/// 网络消息请求发送者
/// </summary>
public class NetSender
{
    /// <summary>
    /// Created once when the type is initialized. Because it is static readonly the reference never
    /// changes, so every caller of Instance shares this object and its hasSendTechnology flag.
    /// </summary>
    private static readonly NetSender instance = new NetSender();
    public float NetSenderTime = 0;
    /// <summary>
    /// One-shot guard for RequestGetTechnology. While false, the next call sends and sets it true.
    /// Nothing in this class sets it back to false, so later RequestGetTechnology calls return
    /// without sending unless outside code resets this public field.
    /// </summary>
    public bool hasSendTechnology = false;
    #region Singleton
    /// <summary>
    /// Private, so the static field above holds the only instance; other code must go through
    /// Instance.
    /// </summary>
    private NetSender()
    {
    }

    /// <summary>
    /// Returns the instance built by the static initializer. There is no lazy creation or locking,
    /// because the field is set before the property can first be read.
    /// </summary>
    public static NetSender Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion

    #region Const Login
    /// <summary>
    /// 版本号、渠道号检查请求
    /// </summary>
    [PacketSequence(PacketOpcode.CHANNEL_AND_VERSION_REQ, true, false)]
    public void RequestCheckChannelAndVersion(string channelId, string versionNum)
    {
        // The shape every request method here repeats: a fresh Packet per call, a typed body in
        // m_object, the opcode in m_packetType, then Send. The body type and the opcode are set
        // side by side, so changing one without the other sends a body under a different opcode.
        Packet packet = new Packet();
        C2LS_Channel_And_Version_Req req = new C2LS_Channel_And_Version_Req();
        // channelId and versionNum are stored as passed; this method does not check for null or
        // empty strings before sending.
        req.channelId = channelId;
        req.versionNum = versionNum;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CHANNEL_AND_VERSION_REQ;
        // Goes through MLSNetManager, the connection used by the account and login requests in
        // this class, rather than MGSNetManager, which carries the game requests.
        Singleton<Globals>.Instance.MLSNetManager.Send(packet);
    }

    /// <summary>
    /// 三方平台会话校验请求
    /// </summary>
    [PacketSequence(PacketOpcode.VERIFY_SESSION_REQ, true, false)]
    public void RequestTh3PlatformVerifySession(string seesionId, string platform)
    {
        Packet packet = new Packet();
        C2LS_Verify_Session_Req req = new C2LS_Verify_Session_Req();
        // The parameter spelled seesionId fills sessionId, and platform becomes channelId on the
        // request; the names differ, so check the mapping when adding fields.
        req.sessionId = seesionId;
        req.channelId = platform;
       
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.VERIFY_SESSION_REQ;
        // Same MLSNetManager path as the version check; neither request needs actor data or any
        // other game state.
        Singleton<Globals>.Instance.MLSNetManager.Send(packet);
    }

    /// <summary>
    /// 向服务器申请登陆
    /// </summary>
    [PacketSequence(PacketOpcode.LOGIN_CHALLENGE_REQ, true, false)]
    public void RequestLoginChallenge(string account, string deviceUniqueId, string cooperateId)
    {
        Packet packet = new Packet();
        C2LS_Login_Challenge_Req req = new C2LS_Login_Challenge_Req();
        // Account name, device ID and cooperate ID are stored as passed; unlike
        // RequestUserBinding, this method does not look up the device identifier or choose a
        // cooperate ID itself.
        req.accountName = account;
        req.deviceUniqueID = deviceUniqueId;
        req.cooperateID = cooperateId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.LOGIN_CHALLENGE_REQ;
        Singleton<Globals>.Instance.MLSNetManager.Send(packet);
    }
#endregion

    #region Login
	/// <summary>
	///	登录
	/// </summary>
	/// <param name="a">客户端公钥</param>
	/// <param name="m1">客户端M1</param>
    [PacketSequence(PacketOpcode.LOGIN_PROOF_REQ, true, false)]
    public void RequestLoginProof(byte[] a, byte[] m1)
    {
        Packet packet = new Packet();
        C2LS_Login_Proof_Req req = new C2LS_Login_Proof_Req();
		// The two byte arrays are attached unchanged under LOGIN_PROOF_REQ; computing them is left
		// to the caller, and this method does not check their length or content.
		req.a = a;
		req.m1 = m1;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.LOGIN_PROOF_REQ;
        Singleton<Globals>.Instance.MLSNetManager.Send(packet);
    }
	
    /// <summary>
    /// Confirms the chosen server for an account. distributeChannelID is not a parameter: it is
    /// read from GameDefines.GameChannel when the request is built, so it follows whatever channel
    /// is configured at that moment.
    /// </summary>
    [PacketSequence(PacketOpcode.CONFORM_SERVER_REQ, true, false)]
    public void RequestLoginConfirmGameServer(int accountId, int serverId)
    {
        Packet packet = new Packet();
        C2LS_Confirm_Server_Req req = new C2LS_Confirm_Server_Req();
        req.accountID = accountId;
        req.serverID = serverId;
        req.distributeChannelID = GameDefines.GameChannel;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CONFORM_SERVER_REQ;
        Singleton<Globals>.Instance.MLSNetManager.Send(packet);
        // Raised after Send as the NewbieLogin step "CreateConfirm"; RequestCreatePlayer raises
        // step "CreateImpl" under the same event type, so both calls report under one newbie-login
        // event with different step values.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.NewbieLogin, "Step", "CreateConfirm");
    }

    /// <summary>
    /// 检查随机名称是否重复
    /// </summary>
    [PacketSequence(PacketOpcode.Check_Player_Name_Res, true, false)]
    public void RequestCheckRandomNameRepeat(string name)
    {
        Packet packet = new Packet();
        Check_Player_Name_Req req = new Check_Player_Name_Req();
        // The single argument becomes admiralName. This request goes through MGSNetManager, not
        // the MLSNetManager path the surrounding login requests use.
        req.admiralName = name;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Check_Player_Name_Res;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
	
	/// <summary>
    /// 用户绑定
    /// </summary>
    [PacketSequence(PacketOpcode.USER_BINDING_REQ, true, false)]
    public void RequestUserBinding(string account, string password)
    {
		//保存用户登录信息
        GameDefines.Setting_LoginName = account;
        GameDefines.Setting_LoginPass = password;
				
		string salt = "<ACCOUNT_PASSWORD_SALT>";
		string passwordmd5 = Cryptography.HashUtilities.CalculateMD5Hash(password + salt);
		
		// Device identity comes from Unity's SystemInfo.deviceUniqueIdentifier, read each time the
		// method runs.
		string deviceUniqueId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
        string cooperateId = "gfan";
        deviceUniqueId += "";
        // cooperateId keeps its initial value unless OutputVerDefs matches one of the two pairs
        // below, and each pair maps its Android and iPhone variants to the same string. For
        // example, a build whose OutputVerDefs is neither pair sends the initial string from
        // above.
        if (GameDefines.OutputVerDefs == OutputVersionDefs.GfanAndroid || GameDefines.OutputVerDefs == OutputVersionDefs.GfaniPhone)
        {
            cooperateId = "gfan";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.Nd91Android || GameDefines.OutputVerDefs == OutputVersionDefs.Nd91iPhone)
        {
            cooperateId = "91";
        }
        
        Packet packet = new Packet();
        C2LS_Account_Bind_Req req = new C2LS_Account_Bind_Req();
        req.accountName = account;
		// The salted digest computed above goes into req.password, not the password argument.
		req.password = passwordmd5;
        req.deviceUniqueID = deviceUniqueId;
        req.cooperateID = cooperateId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.USER_BINDING_REQ;
        // Binding goes through MGSNetManager, while RequestLoginChallenge, which also carries
        // account, device and cooperate fields, uses MLSNetManager.
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 用户解绑定(使用Gfan账户再次登入游戏与游客账户进入游戏)
    /// </summary>
    [PacketSequence(PacketOpcode.USER_UNBINDING_REQ, true, false)]
    public void RequestUserUnbinding(string account)
    {
		// The device identifier is fetched first because it may also be used as the account name
		// below.
		string deviceUniqueId = UnityEngine.SystemInfo.deviceUniqueIdentifier;
        string cooperateId = "gfan";
		
		// A null or empty account is replaced by the device identifier, so the request always
		// names an account. For example, account "" on a device whose identifier is D sends
		// accountName D and deviceUniqueID D.
		if (string.IsNullOrEmpty(account))
		{
			account = deviceUniqueId;
		}
		
        deviceUniqueId += "";
        // Same OutputVerDefs-to-cooperateId mapping as RequestUserBinding. The two copies must be
        // changed together, or binding and unbinding would send different cooperate IDs for the
        // same build.
        if (GameDefines.OutputVerDefs == OutputVersionDefs.GfanAndroid || GameDefines.OutputVerDefs == OutputVersionDefs.GfaniPhone)
        {
            cooperateId = "gfan";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.Nd91Android || GameDefines.OutputVerDefs == OutputVersionDefs.Nd91iPhone)
        {
            cooperateId = "91";
        }
        
        Packet packet = new Packet();
        C2LS_Account_Unbind_Req req = new C2LS_Account_Unbind_Req();
        req.accountName = account;
        req.deviceUniqueID = deviceUniqueId;
        req.cooperateID = cooperateId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.USER_UNBINDING_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
	
#endregion

    #region HeartBeat
    /// <summary>
    /// Takes no arguments and reads no game state. Each call sends one C2GS_HEARTBEAT_REQ packet on
    /// MGSNetManager, so how often heartbeats go out depends entirely on the caller.
    /// </summary>
    public void RequestHeartBeat()
    {
        Packet packet = new Packet();
        C2GS_Heartbeat_Req req = new C2GS_Heartbeat_Req();
        req.roleId = 6;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_HEARTBEAT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

    #region Chat
    /// <summary>
    /// 聊天世界
    /// </summary>
    /// <param name="_message"></param>
    [PacketSequence(PacketOpcode.C2GS_NOTIFY_ADD_REQ, true, false)]
    public void RequestChatWorld(string _message)
    {
        Packet packet = new Packet();
        C2GS_Notify_Add_Req req = new C2GS_Notify_Add_Req();
        req.message = _message;
        // roleName is not a parameter but is read from the loaded actor data. If MActorData or its
        // BasicData is still null, this line throws NullReferenceException and nothing is sent.
        req.roleName = Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_NOTIFY_ADD_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
	
    /// <summary>
    /// 聊天阵营
    /// </summary>
    /// <param name="_message"></param>
    [PacketSequence(PacketOpcode.C2GS_CHAT_CAMP_REQ, true, false)]
    public void RequestChatCamp(string _message)
    {
        Packet packet = new Packet();
        C2GS_Chat_Camp_Req req = new C2GS_Chat_Camp_Req();
        req.message = _message;
        // Same actor-name lookup as RequestChatWorld, with the same need for loaded actor data;
        // only the request type and opcode differ.
        req.roleName = Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_CHAT_CAMP_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
	
    /// <summary>
    /// 聊天军团
    /// </summary>
    /// <param name="_message"></param>
    [PacketSequence(PacketOpcode.C2GS_CHAT_FACTION_REQ, true, false)]
    public void RequestChatArmyGroup(string _message)
    {
        Packet packet = new Packet();
        C2GS_Chat_Faction_Req req = new C2GS_Chat_Faction_Req();
        req.message = _message;
        // The third chat variant; world, camp and faction chat share this body layout of message
        // plus sender name.
        req.roleName = Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_CHAT_FACTION_REQ;        
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

    #region Game Basic
    /// <summary>
    /// 玩家重连
    /// </summary>
    /// <param name="roleID"></param>
    [PacketSequence(PacketOpcode.C2GS_RECONNECT_REQ, true, false)]
    public void RequestReConnectGameServer(int roleID)
    {
        Packet packet = new Packet();
        C2GS_Reconnection_Req req = new C2GS_Reconnection_Req();
        // The roleID argument is the only field set; the reconnect goes through MGSNetManager like
        // the other game requests.
        req.roleId = roleID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RECONNECT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 进入游戏服务器
    /// </summary>
    /// <param name="roleID"></param>
    [PacketSequence(PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ, true, true)]
    public void RequestEnterGameServer(int roleID, string sessionKey)
    {
        // The Begin and End log lines bracket the Send call, so a Begin with no matching End in
        // the log means something between them threw.
        Debug.Log("[NetSender]: RequestEnterGameServer Begin send");
        Packet packet = new Packet();
        Enter_Game_Req req = new Enter_Game_Req();
        req.roleId = roleID;
        req.deviceModel = 0;
        Debug.Log("[NetSender]: RequestEnterGameServer req.deviceModel is " + req.deviceModel);
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
        Debug.Log("[NetSender]: RequestEnterGameServer End send");
    }

    /// <summary>
    /// 创建角色
    /// </summary>
    /// <param name="roleName"></param>
    /// <param name="countryID"></param>
    [PacketSequence(PacketOpcode.C2GS_CREATE_ROLE_REQ, true, true)]
    public void RequestCreatePlayer(string roleName, int gender, int countryID, string avatarName)
    {
        Packet packet = new Packet();
        // The parameter names differ from the wire fields: roleName goes to admiralName,
        // avatarName to admiralAvatar, gender to generalSex and countryID to countryId.
        Create_Player_Req req = new Create_Player_Req();
        req.admiralName = roleName;
        req.admiralAvatar = avatarName;
        req.generalSex = gender;
        req.countryId = countryID;
        req.deviceModel = 0;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_CREATE_ROLE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
        // Raised after Send as step "CreateImpl", the step that follows "CreateConfirm" from
        // RequestLoginConfirmGameServer in the NewbieLogin event.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.NewbieLogin, "Step", "CreateImpl");
    }
    #endregion

    #region Warship
    /// <summary>
    ///请求战舰信息列表
    /// </summary>
    [PacketSequence(PacketOpcode.C2GS_WARSHIP_INFO_REQ, true, true)]
    public void RequestWarshipInfoList(int roleID)
    {
        Packet packet = new Packet();
        WarShip_Info_Req req = new WarShip_Info_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_WARSHIP_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求战舰配件更换
    /// </summary>
    /// <param name="warShipId"></param>
    /// <param name="fromData"></param>
    /// <param name="toData"></param>
    public void RequestChangeWarshipEquipment(int warShipId, ItemSlotData fromData, ItemSlotData toData)
    {
        Packet packet = new Packet();
        Pack_Warship_Change_Equipment_Req req = new Pack_Warship_Change_Equipment_Req();
        req.roleWarshipId = warShipId;
        // Each side of the change is optional. A null fromData or toData skips that conversion and
        // leaves the matching item-pack field as the request constructor set it.
        if (fromData != null)
        {
            // InstantiateToServer turns the client slot data into the item-pack form the request
            // carries; it is called once for each non-null side.
            req.fromItemPack = fromData.InstantiateToServer();
        }
        if (toData != null)
        {
            req.toItemPack = toData.InstantiateToServer();
        }        
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_WARSHIP_CHANGE_EQUIPMENT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求战舰更换舰长
    /// </summary>
    /// <param name="warShipId"></param>
    /// <param name="Changed_General"></param>
    public void RequestChangeWarshipGeneral(int warShipId, int Changed_General)
    {
        Packet packet = new Packet();
        Warship_Change_General_Req req = new Warship_Change_General_Req();
        // Changed_General is a general list ID and is sent as generalListId, the same field name
        // the general-equipment and recall requests use.
        req.roleWarshipId = warShipId;
        req.generalListId = Changed_General;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_WARSHIP_CHANGE_GENERAL_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求舰只出售
    /// </summary>
    /// <param name="warShipId"></param>
    public void RequestSellWarship(int warShipId)
    {
        Packet packet = new Packet();
        Sell_Role_Warship_Req req = new Sell_Role_Warship_Req();
        // Selling names the ship only by its role warship ID; no price or confirmation value is
        // sent from here.
        req.roleWarshipId = warShipId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.SELL_ROLE_WARSHIP_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求战队名称修改
    /// </summary>
    /// <param name="fleetName"></param>
    public void RequestUpdateFleetName(string fleetName)
    {
        Packet packet = new Packet();
        C2GS_Update_Role_Fleet_Name_Req req = new C2GS_Update_Role_Fleet_Name_Req();
        // The name string is sent unchanged; length and content checks, if any, are not done in
        // this method.
        req.roleFleetName = fleetName;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_UPDATE_FLEET_NAME_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

    #region Battle
    /// <summary>
    /// Builds a battle request between two role IDs. battleType and sneakAttack use the nested
    /// enums of C2GS_Battle_Req, so callers must pass values from that type.
    /// </summary>
    public void RequestEnterBattle(int roleID_attacker, int roleID_attacked, C2GS_Battle_Req.BattleType _BattleType, C2GS_Battle_Req.SneakAttack sneakState)
    {
        Packet packet = new Packet();
        C2GS_Battle_Req req = new C2GS_Battle_Req();
        req.RoleID_Attacker = roleID_attacker;
        req.RoleID_Attacked = roleID_attacked;
        req.battleType = _BattleType;
        req.sneakAttack = sneakState;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_ENTER_BATTLE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

    #region Game Ocean
    /// <summary>
    /// 进入基地
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="seaID"></param>
    [PacketSequence(PacketOpcode.C2GS_ENTER_PORT_REQ, true, true)]
    public void RequestEnterPort(int roleID, int seaID)
    {
        Packet packet = new Packet();
        Enter_Port_Req req = new Enter_Port_Req();
        // Port entry is keyed on seaID in the request body.
        req.seaId = seaID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_ENTER_PORT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求母港信息刷新
    /// </summary>
    /// <param name="seaId"></param>
    public void RequestPortInfo(int seaId)
    {
        Packet packet = new Packet();
        C2GS_Fight_Port_Info_Req req = new C2GS_Fight_Port_Info_Req();
        // Same sea ID field as RequestEnterPort, but this asks only for the port's information
        // under C2GS_FIGHT_PORT_INFO_REQ.
        req.seaId = seaId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_FIGHT_PORT_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求母港投资信息刷新
    /// </summary>
    /// <param name="seaID"></param>
    public void RequestPortInvestInfo(int seaID)
    {
        Packet packet = new Packet();
        C2GS_Port_Invest_Info_Req req = new C2GS_Port_Invest_Info_Req();
        req.seaId = seaID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_PORT_INVERT_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求投资
    /// </summary>
    /// <param name="seaID"></param>
    /// <param name="money"></param>
    public void RequestPortInvest(int seaID, int money)
    {
        Packet packet = new Packet();
        C2GS_Port_Invest_Req req = new C2GS_Port_Invest_Req();
        req.seaId = seaID;
        // money is sent as an int exactly as passed; this method does not check it against the
        // player's funds.
        req.money = money;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_PORT_INVERT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send with the same seaID and money that were sent. It does not wait for the
        // server to accept the investment, so the event is recorded even if the investment is
        // later refused.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.PortInvest, "SeaID", seaID, "money", money);
    }

    /// <summary>
    /// 请求副本列表
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="seaID"></param>
    public void RequestCopyList(int roleID, int seaID)
    {
        // While the sweep manager reports an active sweep, no copy list is requested: the sweep
        // window is opened and the method returns, so the C2GS_GET_COPY_LIST_REQ packet below is
        // sent only when no sweep is running.
        if ( Singleton<Globals>.Instance.MCopySweepManager.IsSweeping ==  true)
        {
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUICopySweep>((gui) =>
            {
                
            });
            return;
        }

        Packet packet = new Packet();
        C2GS_Copy_List_Req req = new C2GS_Copy_List_Req();
        // Both roleID and seaID go into the body, unlike RequestEnterPort, which sends only the
        // sea.
        req.roleID = roleID;
        req.seaID = seaID;     
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GET_COPY_LIST_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 精英副本刷新
    /// </summary>
    public void RequestRefreshElitCopy(int seaID)
    {
        Packet packet = new Packet();
        Elite_Copy_Refresh_Req req = new Elite_Copy_Refresh_Req();
        req.seaId = seaID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.ELITE_COPY_REFRESH;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send, so the statistics event is recorded whether or not the refresh
        // succeeds.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.EliteCopy, "CopyID", seaID);
    }

    /// <summary>
    /// 请求进入指定副本
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="copyID"></param>
    public void RequestEnterCopy(int roleID, int copyID)
    {
        Packet packet = new Packet();
        C2GS_Enter_Copy_Req req = new C2GS_Enter_Copy_Req();
        req.roleID = roleID;
        // Both IDs are sent as passed; whether the copy is unlocked is not checked in this method.
        req.copyID = copyID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_ENTER_COPY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 玩家在副本战斗中，退出战斗
    /// </summary>
    /// <param name="roleID"></param>
    public void RequestQuitCopy(int roleID)
    {
        Packet packet = new Packet();
        C2GS_Quit_Copy_Req req = new C2GS_Quit_Copy_Req();
        // Sends only the role ID under C2GS_FORCE_QUIT_COPY_REQ.
        req.roleID = roleID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_FORCE_QUIT_COPY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 强行刷新战舰，等待战舰刷新内容
    /// </summary>
    /// <param name="roleID"></param>
    /// <param name="copyID"></param>
    public void RequestCopyDraps(int roleID, int copyID)
    {
        Packet packet = new Packet();
        C2GS_Copy_Fall_Req req = new C2GS_Copy_Fall_Req();
        req.roleId = roleID;
        req.copyId = copyID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GS2C_COPY_DROP_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

    #region General
    [PacketSequence(PacketOpcode.C2GS_GENERAL_INFO_REQ, true, true)]
    public void RequestGeneralInfoList(int roleId)
    {
        Packet packet = new Packet();
        General_Info_Req req = new General_Info_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GENERAL_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestRankInfo(int roleId)
    {
        Packet packet = new Packet();
        C2GS_Rank_Info_Req req = new C2GS_Rank_Info_Req();
        // roleId goes into the body, so the rank asked for is the one for that role ID, not
        // necessarily the local player's.
        req.roleId = roleId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RANK_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestSkillChange(int roleId, int skillId)
    {
        Packet packet = new Packet();
        C2GS_Skill_Change_Req req = new C2GS_Skill_Change_Req();
        req.roleId = roleId;
        // The skill ID is sent as passed, paired with the role ID.
        req.skillId = skillId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_SKILL_CHANGE_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion


    /// <summary>
    /// 请求阵型列表
    /// </summary>
    /// <param name="roleID"></param>
    public void RequestFormationList(int roleID)
    {
        Packet packet = new Packet();
        Formation_GetRoleFormationList_Req req = new Formation_GetRoleFormationList_Req();
        // Asks for the formation list of the given role under
        // C2GS_FORMATION_GETROLEFORMATIONLIST_REQ.
        req.roleId = roleID;        
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_FORMATION_GETROLEFORMATIONLIST_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }


    /// <summary>
    /// 请求修改阵型
    /// </summary>
    /// <param name="roleFormationId"></param>
    /// <param name="dictLocationShip"></param>
    public void RequestFormationChangeWarship(int roleFormationId, Dictionary<int,int> dictLocationShip)
    {
        Packet packet = new Packet();
        Formation_ChangeWarship_Req req = new Formation_ChangeWarship_Req();

        req.roleFormationId = roleFormationId;
        // Clearing first means the list holds only the entries built below. This call requires the
        // request constructor to have created the list; if it were null, Clear would throw
        // NullReferenceException.
        req.roleFormationLocationList.Clear();
        // One Role_Formation_Location per dictionary entry, key as location ID and value as
        // warship ID. For example, {1:101, 3:205} sends two entries, (1,101) and (3,205). The
        // order follows Dictionary enumeration, not key order. An empty dictionary sends an empty
        // list, and a null one throws before anything is sent.
        foreach (int locationID in dictLocationShip.Keys)
        {
            Role_Formation_Location rfl = new Role_Formation_Location();
            rfl.roleFormationLocationId = locationID;
            // The value is looked up again by key rather than taken from a key-value pair; the
            // result is the same, since the key came from this dictionary.
            rfl.roleWarShipId = dictLocationShip[locationID];
            req.roleFormationLocationList.Add(rfl);
        }


        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_FORMATION_CHANGE_WARSHIP_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求启用阵型
    /// </summary>
    /// <param name="roleFormationId"></param>
    public void RequestFormationStartUsing(int roleFormationId, Dictionary<int, int> dictLocationShip)
    {
        // Same list building as RequestFormationChangeWarship; only the request type and opcode
        // differ. Starting a formation therefore also carries the full location-to-warship map.
        Packet packet = new Packet();
        Formation_StartUsing_Req req = new Formation_StartUsing_Req();
        req.roleFormationId = roleFormationId;
        // Same precondition as above: the request constructor must create
        // roleFormationLocationList, or Clear throws.
        req.roleFormationLocationList.Clear();
        foreach (int locationID in dictLocationShip.Keys)
        {
            Role_Formation_Location rfl = new Role_Formation_Location();
            rfl.roleFormationLocationId = locationID;
            rfl.roleWarShipId = dictLocationShip[locationID];
            req.roleFormationLocationList.Add(rfl);
        }
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_FORMATION_START_USING_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求商店信息
    /// </summary>
    /// <param name="seaID"></param>
    /// <param name="buildingID"></param>
    public void RequestShopInfo(int seaID, int buildingID)
    {
        Packet packet = new Packet();

        Item_Store_Get_All_Req req = new Item_Store_Get_All_Req();
        // Only the sea ID is placed in Item_Store_Get_All_Req.
        req.seaId = seaID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GET_SHOP_INFO;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求包裹信息
    /// </summary>
    /// <param name="packType"></param>
    [PacketSequence(PacketOpcode.C2GS_GET_BAG_INFO, true, true)]
    public void RequestPackInfo(int packType)
    {
        Packet packet = new Packet();
        Pack_Get_All_Pack_Req req = new Pack_Get_All_Pack_Req();
        // packType selects which pack to fetch; the value is sent as passed.
        req.packType = packType;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GET_BAG_INFO;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 发送购买物品请求
    /// </summary>
    /// <param name="itemLogicID"></param>
    public void RequestBuyItem(int seaID, int itemLogicID, int count)
    {
        // Runs before the request is built and sent. The other methods here that call it are
        // RequestSellItem, RequestPickItemFromTempBag and RequestMapInfo.
        GUIRadarScan.Show();

        Packet packet = new Packet();
        Item_Store_Buy_Item_Req req = new Item_Store_Buy_Item_Req();
        req.seaId = seaID;
        req.itemId = itemLogicID;
        // count is sent as itemNum with no lower bound applied here; a count of 0 or below is
        // passed through unchanged.
        req.itemNum = count;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_BUY_ITEM;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 发送出售物品请求
    /// </summary>
    /// <param name="data"></param>
    public void RequestSellItem(ItemSlotData data)
    {
        // Same scan display as RequestBuyItem, called before the sell request is built.
        GUIRadarScan.Show();

        Packet packet = new   Packet();
        Pack_Sell_Item_Req req = new Pack_Sell_Item_Req();
        // A null data still sends the request, with itemPack left as the constructor set it.
        if (data != null)
        {
            req.itemPack = data.InstantiateToServer();            
        }
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_SELL_ITEM;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 发送使用背包物品请求
    /// </summary>
    /// <param name="generalID"></param>
    /// <param name="data"></param>
    public void RequestUseItem(int generalID, ItemSlotData data)
    {
        Packet packet = new Packet();
        Pack_Use_Item_Req req = new Pack_Use_Item_Req();
        // A negative generalID leaves generalId as the constructor set it, while 0 or above is
        // sent as given. For example, -1 sends no explicit general ID and 5 sends 5.
        if (generalID>=0)
            req.generalId = generalID;
        // As in RequestSellItem, a null slot skips the conversion but the request is still sent.
        if (data != null)
        {
            req.itemPack = data.InstantiateToServer();
        }

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_USE_ITEM;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 发送钻石使用药水请求
    /// </summary>
    /// <param name="generalID"></param>
    /// <param name="logicId"></param>
    public void RequestDiamondUseItem(int generalID, int logicId, string type, int price)
    {
        Packet packet = new Packet();
        General_Use_Pharmacy_Req req = new General_Use_Pharmacy_Req();
        // Same negative check as RequestUseItem, here on generalListId. type and price are not
        // part of the request; they feed only the statistics event below.
        if (generalID >= 0)
            req.generalListId = generalID;
        req.itemId = logicId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GENERAL_USE_PHARMACY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send with the potion type, its logic ID and the caller-supplied price.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.GeneralTrain, "PotionType", type, "LogicID", logicId, "price", price);
    }

    /// <summary>
    /// 发送交换物品星级等级请求
    /// </summary>
    public void RequestSwapItem(long formItemID, long toItemID, int fromLocationID, int toLocationID)
    {
    }

    /// <summary>
    /// 发送木材物品请求
    /// </summary>
    public void RequestMergeItem()
    {
    }

    /// <summary>
    /// 请求丢弃物品
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="locationID"></param>
    public void RequestDiscardItem(long itemID, int locationID)
    {
    }
    
    /// <summary>
    /// 请求整理背包
    /// </summary>
    /// <param name="packageType"></param>
    public void RequestTrimBag(int packageType)
    {
        Packet packet = new Packet();
        Pack_Arrange_Pack_Req req = new Pack_Arrange_Pack_Req();
        // packageType selects which pack the server should sort; nothing else is sent.
        req.packType = packageType;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_CLEAN_UP_BAG_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
	
	/// <summary>
    /// 请求扩充背包容量
    /// </summary>
    public void RequestExtendBagGrid(int packageType, int destLocationID, string type, int price)
    {   
        Packet packet = new Packet();
        Pack_Add_Pack_Req req = new Pack_Add_Pack_Req();
        req.packType = packageType;
        // destLocationID is sent as targetSerialNumber. type and price do not go into the request;
        // they are used only in the statistics event.
        req.targetSerialNumber = destLocationID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_EXTEND_BAG_GRID;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send, so it records the attempt, not a confirmed expansion.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.PackageGrid, "SlotType", type, "LocationID", destLocationID, "price", price);
    }
	
	/// <summary>
    /// 请求查询黑市物品信息
    /// </summary>
    public void RequestBlackMarketInfo(int seaID, int buildingID)
    {
    }
	
	/// <summary>
    /// 请求查询黑市物品刷新倒计时
    /// </summary>
    public void RequestBlackMarketFlushLeftTime(int seaID, int buildingID)
    {
    }

    /// <summary>
    /// 请求 舰长换装备
    /// </summary>
    /// <param name="generalID"></param>
    /// <param name="fromData"></param>
    /// <param name="toData"></param>
    public void RequestChangeGeneralEquip(int generalID, ItemSlotData fromData, ItemSlotData toData, NetManager.RevCallBack callBack = null)
    {
        // The optional callback goes to the two-argument Send overload; when the caller omits it,
        // null is passed.
        Packet packet = new Packet();
        Pack_General_Change_Equipment_Req req = new Pack_General_Change_Equipment_Req();
        // generalID fills generalListId, and the from and to slots follow the same optional rules
        // as RequestChangeWarshipEquipment.
        req.generalListId = generalID;
        if (fromData != null)
        {
            req.fromItemPack = fromData.InstantiateToServer();
        }
        if (toData != null)
        {
            req.toItemPack = toData.InstantiateToServer();
        }

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_CHANGE_GENERAL_EQUIP_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet, callBack);
    }

    /// <summary>
    /// 请求 舰长开装备栏
    /// </summary>
    /// <param name="generalID"></param>
    /// <param name="data"></param>
    public void RequestGLOpenEquipSlot(int generalID, ItemSlotData data)
    {
        Packet packet = new Packet();
        General_Open_Equipment_Pack_Req req = new General_Open_Equipment_Pack_Req();
        req.generalListId = generalID;
        // data must not be null: only its LocationID is sent, as serialNumber, and a null slot
        // throws NullReferenceException before anything is sent.
        req.serialNumber = data.LocationID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GENERAL_OPEN_EQUIPMENT_PACK_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 发送从临时背包中拾起指定物品请求 - used in GUITempBag
    /// </summary>
    /// <param name="data"></param>
    public void RequestPickItemFromTempBag(ItemSlotData data)
    {
        // Scan display first, as in the buy and sell requests.
        GUIRadarScan.Show();

        Packet packet = new Packet();
        Pack_From_Temp_To_Other_Req req = new Pack_From_Temp_To_Other_Req();
        // Unlike RequestSellItem, there is no null check here; a null data throws
        // NullReferenceException after the scan display has been shown and before any packet is
        // sent.
        req.itemPack = data.InstantiateToServer() ;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_PICK_ITEM_TEMP_BAG;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    #region Task
    /// <summary>
    /// 请求取得一个正在进行的任务
    /// </summary>
    public void RequestTaskGetRunning()
    {
        Packet packet = new Packet();
        C2GS_Task_GetRunning_Req req = new C2GS_Task_GetRunning_Req();
        // The body carries no fields; the opcode alone says what is asked for.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASK_GETRUNNING_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求取得已经完成任务
    /// </summary>
    public void RequestTaskGetCompleted()
    {
        Packet packet = new Packet();
        C2GS_Task_GetCompleted_Req req = new C2GS_Task_GetCompleted_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASK_GETCOMPLETED_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求完成任务
    /// </summary>
    /// <param name="taskId"></param>
    public void RequestTaskComplete(int taskId)
    {
        Packet packet = new Packet();
        C2GS_Task_Complete_Req req = new C2GS_Task_Complete_Req();
        // The task ID is the only field set on the completion request.
        req.taskId = taskId;       
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASK_GETCOMPLETE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求接受任务
    /// </summary>
    public void RequestTaskAccept(int taskId)
    {
        Packet packet = new Packet();
        C2GS_Task_Accept_Req req = new C2GS_Task_Accept_Req();
        // Accepting names a specific task, while RequestTaskGetAccept below sends an empty body.
        req.taskId = taskId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASK_ACCEPT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求主动接受任务
    /// </summary>
    public void RequestTaskGetAccept()
    {
        Packet packet = new Packet();
        C2GS_Task_GetAccept_Req req = new C2GS_Task_GetAccept_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASK_GETACCEPT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

    #region Radar
    /// <summary>
    /// 卡牌强化
    /// </summary>
    /// <param name="masterSerialNumber"></param>
    /// <param name="slaveSerialNumber"></param>
    /// <param name="useIngot"></param>
    /// <param name="reverseMainCard"></param>
    public void RequestCardReinforce(int masterSerialNumber, int slaveSerialNumber, bool useIngot, bool reverseMainCard){
        Packet packet = new Packet();
        // Card reinforcement uses the doctrine request types.
        C2GS_Doctrine_Reinforce_Req req = new C2GS_Doctrine_Reinforce_Req();
        req.masterDoctrineSerialNumber = masterSerialNumber;
        req.slaveDoctrineSerialNumber = slaveSerialNumber;        
        req.useIngot = useIngot;
        // reverseMainCard is sent as protectMasterDoctrine; the two serial numbers pick the master
        // and slave cards.
        req.protectMasterDoctrine = reverseMainCard;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_DOCTRINE_REINFORCE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send with the same two flags that were sent, so the event matches the
        // request.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.BlueprintCompose, "useIngot", useIngot, "protectMaster", reverseMainCard);
    }
    #endregion
	
#region General Hire
	/// <summary>
    /// 请求取得一个指定港口中的舰长
    /// </summary>
	public void RequestGeneralGetHarborGeneral(int seaID)
	{
        Packet packet = new Packet();
        General_GetHarborGeneral_Req req = new General_GetHarborGeneral_Req();
        // The harbor is picked by sea ID only.
        req.seaId = seaID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GENERAL_GET_HARBOR_GENERAL_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}
	
	/// <summary>
    /// 招募舰长请求
    /// </summary>
	public void RequestGeneralRecruit(int seaID, int generalLogicID)
	{
        Packet packet = new Packet();
        General_Recruit_Req req = new General_Recruit_Req();
        req.seaId = seaID;
        // generalLogicID is sent as generalId, a logic ID, while recall and leave below take
        // general list IDs.
        req.generalId = generalLogicID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GENERAL_RECRUIT_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}
	
	/// <summary>
    /// 召回舰长请求
    /// </summary>
	public void RequestGeneralRecall(int generalID)
	{
        Packet packet = new Packet();
        General_Recall_Req req = new General_Recall_Req();
        // Recall and leave both send the general list ID only; the opcode alone tells them apart.
        req.generalListId = generalID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GENERAL_RECALL_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}

	/// <summary>
    /// 解雇舰长请求
    /// </summary>
	public void RequestGeneralLeave(int generalID)
	{
        Packet packet = new Packet();
        General_Leave_Req req = new General_Leave_Req();
        req.generalListId = generalID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GENERAL_LEAVE_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}
	#endregion
	
	#region Map Channel
	public void RequestMapInfo(int roleID)
	{
        // Scan display first, as in the item requests; the map request itself carries only the
        // role ID.
        GUIRadarScan.Show();

        Packet packet = new Packet();
    	C2GS_Map_Port_Info_Req req = new C2GS_Map_Port_Info_Req();
    	req.roleId = roleID;
    	packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_MAP_PORT_INFO_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
	#endregion
	
	#region Technology
	/// <summary>
    /// 请求所有的科技
    /// </summary>
    public void RequestGetTechnology()
    {
        // Returns without sending once a technology request has gone out; see hasSendTechnology.
        if (hasSendTechnology)
        {
            return;
        }
        // Set before the packet is built and sent, so a second call made before any reply also
        // returns early. If Send throws, the flag stays true and this method will not try again.
        hasSendTechnology = true;
        Packet packet = new Packet();
        C2GS_Technology_GetTechnology_Req req = new C2GS_Technology_GetTechnology_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TECHNOLOGY_GETTECHNOLOGY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    
    /// <summary>
    /// 请求产品研发，取消或者升级
    /// </summary>
    /// <param name="technologyTypeId">TECHNOLOGY_TYPE_ID</param>
    /// <param name="operateType">0:取消产品开发，1：开始产品开发</param>
    public void RequestTechnologyOperate(int technologyTypeId, int operateType)
    {
        // Logs both arguments before sending; the operateType values are listed in the doc comment
        // above.
        Debug.Log(">>RequestTechnologyOperate type:"+technologyTypeId+"operate:"+ operateType);
        Packet packet = new Packet();
        C2GS_Technology_Operate_Req req = new C2GS_Technology_Operate_Req();
        req.technologyTypeId = technologyTypeId;
        req.operateType = operateType;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TECHNOLOGY_OPERATE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    
    /// <summary>
    /// 请求产品加速
    /// </summary>
    /// <param name="technologyTypeId">TECHNOLOGY_TYPE_ID</param>
    /// <param name="technologyDegree">用来确保是准确的</param>
    /// <param name="accelerateType">1：KEY = Technology_HighSpeedConditionIndex1，使用物品; 2：Key = Technology_HighSpeedConditionIndex2</param>
    /// <param name="consumeData">具体消耗多少动能</param>
    public void RequestTechnologyAccelerate(int technologyTypeId, int technologyDegree, int accelerateType, int consumeData)
    {
        // Logs all four arguments before building the request, and all four are then sent.
        Debug.Log(">>RequestTechnologyAccelerate type:"+technologyTypeId+"technologyDegree:"+technologyDegree+"accelerateType:"+accelerateType+"consumeData:"+consumeData);
        Packet packet = new Packet();
        C2GS_Technology_Accelerate_Req req = new C2GS_Technology_Accelerate_Req();
        req.technologyTypeId = technologyTypeId;
        req.technologyDegree = technologyDegree;
        req.accelerateType = accelerateType;
        req.consumeData = consumeData;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TECHNOLOGY_ACCELERATE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send; technologyDegree is sent but not included in the event.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.TechSpeedUp, "technologyTypeId", technologyTypeId, "accelerateType", accelerateType, "consumeData", consumeData);
    }
    
    /// <summary>
    /// 动能重新计算
    /// </summary>
    public void RequestTechnologyRecount()
    {
        Packet packet = new Packet();
        C2GS_Technology_Recount_Req req = new C2GS_Technology_Recount_Req();
        // No fields are set; the opcode alone asks for the recount.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TECHNOLOGY_RECOUNT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
	#endregion
	
	#region 竞技场 Arena
	/// <summary>
	/// 竞技场检查是否有奖励可领取
	/// </summary>
	public void RequestArenaRewardCheck()
	{
	    Packet packet = new Packet();
    	C2GS_Arena_Reward_Receive_Check_Req req = new C2GS_Arena_Reward_Receive_Check_Req();
    	// An empty body under the check opcode; the answer comes back through the normal receive
    	// path, not through this method.
    	packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_ARENA_REWARD_RECEIVE_CHECK_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}
	
	/// <summary>
	/// 竞技场请求排名奖励
	/// </summary>
	public void RequestRankingReward()
	{
        Packet packet = new Packet();
    	C2GS_Arena_Ranking_Reward_Req req = new C2GS_Arena_Ranking_Reward_Req();
    	packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_ARENA_RANKING_REWARD_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);        
	}
	
	/// <summary>
	/// 竞技场请求竞技场主信息
	/// </summary>
	public void RequestArenaInfo(int roleID, NetManager.RevCallBack callback = null )
	{
	    Packet packet = new Packet();
        C2GS_Arena_Info_Req req = new C2GS_Arena_Info_Req();
        req.roleId = roleID;
        packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_ARENA_INFO_REQ;
 	    // The optional callback is forwarded to Send together with the packet; when omitted, null
 	    // is passed.
 	    Singleton<Globals>.Instance.MGSNetManager.Send(packet, callback);
	}
	
	/// <summary>
	/// 竞技场请求增加使用竞技场次数
	/// </summary>
	public void RequestAddBattleNum(int roleID, int price)
	{
	    Packet packet = new Packet();
    	C2GS_Arena_Add_Battle_Num_Req req = new C2GS_Arena_Add_Battle_Num_Req();
    	// Only roleId is sent; price is used only for the statistics event below.
    	req.roleId = roleID;
    	packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_ARENA_ADD_BATTLE_NUM_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send, recording the caller-supplied price for the extra battle count.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.ArenaIncreaseTime, "price", price);
	}
	
	/// <summary>
	/// 竞技场请求清除CD时间
	/// </summary>
	public void RequestReduceBattleCD(int roleID, long reduceTime, int price)
	{
	    Packet packet = new Packet();
    	C2GS_Arena_Reduce_CD_Req req = new C2GS_Arena_Reduce_CD_Req();
    	req.roleId = roleID;
    	req.reduceTime = reduceTime; // 减少时间
    	packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_ARENA_REDUCE_CD_REQ;
     	Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Records the same reduceTime that was sent and the caller-supplied price.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.ArenaCleanup, "reduceTime", reduceTime, "price", price);
	}
	
	/// <summary>
	/// 请求竞技场排名前三的玩家
	/// </summary>
	public void RequestArenaRankingTop(int roleID)
	{
	    Packet packet = new Packet();
        C2GS_Arena_Ranking_Top_Req req = new C2GS_Arena_Ranking_Top_Req();
        // The role ID is sent with the request for the top rankings.
        req.roleId = roleID;
        packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_ARENA_RANKING_TOP_REQ;
 	    Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}
	
	/// <summary>
	/// 请求竞技场战斗记录
	/// </summary>
	public void RequestArenaBattleLog(int roleID) 
	{
	    Packet packet = new Packet();
        C2GS_Arena_Battle_Log_Req req = new C2GS_Arena_Battle_Log_Req();
        // The battle log is requested for the given role ID.
        req.roleId = roleID;
        packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_ARENA_BATTLE_LOG_REQ;
 	    Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}
	
	/// <summary>
	/// 获取某战报详情
	/// </summary>
	public void RequestArenaBattleLogView(int logId)
	{
	    Packet packet = new Packet();
        C2GS_Battle_Log_View_Req req = new C2GS_Battle_Log_View_Req();
        // logId is sent as battleLogID, picking one report.
        req.battleLogID = logId;
        packet.m_object = req;
    	packet.m_packetType = PacketOpcode.ARENA_BATTLE_LOG_VIEW_REQ;
 	    Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}
	
	/// <summary>
	/// 请求设置战报记录已读
	/// </summary>
	public void RequestArenaBattleLogViewAll()
	{
	    Packet packet = new Packet();
        C2GS_Battle_Log_View_All_Req req = new C2GS_Battle_Log_View_All_Req();
        // The body is empty, so marking all reports as read applies to whatever the server links
        // to the sender.
        packet.m_object = req;
    	packet.m_packetType = PacketOpcode.C2GS_Battle_Log_View_All_Req;
 	    Singleton<Globals>.Instance.MGSNetManager.Send(packet);
	}
	#endregion
	
#region Grant
	/// <summary>
    /// 请求产出金钱
    /// </summary>
    public void RequestGetMoney()
    {
        Packet packet = new Packet();
        C2GS_Grant_GetMoney_Req req = new C2GS_Grant_GetMoney_Req();
        // The grant requests in this region carry no fields; each one is told apart only by its
        // opcode (produce or receive, money or oil).
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GRANT_GET_MONEY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    
    /// <summary>
    /// 请求产出石油
    /// </summary>
    public void RequestGetOil()
    {
        Packet packet = new Packet();
        C2GS_Grant_GetOil_Req req = new C2GS_Grant_GetOil_Req();
        // Same empty-body pattern as RequestGetMoney, with the oil opcode.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GRANT_GET_OIL_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    
    /// <summary>
    /// 请求领取补助金钱
    /// </summary>
    public void RequestReceiveMoney()
    {
        Packet packet = new Packet();
        C2GS_Grant_ReceiveMoney_Req req = new C2GS_Grant_ReceiveMoney_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GRANT_RECEIVE_MONEY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    
    /// <summary>
    /// 请求领取补助石油
    /// </summary>
    public void RequestReceiveOil()
    {
        Packet packet = new Packet();
        C2GS_Grant_ReceiveOil_Req req = new C2GS_Grant_ReceiveOil_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GRANT_RECEIVE_OIL_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Copy Raid
	/// <summary>
    /// 开始立即扫荡
    /// </summary>
    public void RequestRaidImmediately(int copyID, bool sale, int raidNumber)
    {
        Packet packet = new Packet();
        C2GS_Raid_Immediately_Req req = new C2GS_Raid_Immediately_Req();
        // Carries the same three fields as RequestRaidStart (copy, sale flag, raid count) under
        // RAID_IMMEDIATELY_REQ. The parameter order differs: here sale comes before raidNumber,
        // while RequestRaidStart takes raidNumber before autoSaleItem.
        req.copyId = copyID;
        req.isSaleItem = sale;
        req.raidNumber = raidNumber;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.RAID_IMMEDIATELY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求获取系统扫荡
    /// </summary>
    /// <param name="copyID"></param>
    public void RequestGetRaid(int copyID )
    {
        Packet packet = new Packet();

        // Logged before the request body is built.
        Debug.Log("RequestGetRaid...");

        C2GS_Raid_GetRaid_Req req = new C2GS_Raid_GetRaid_Req();
        req.copyId = copyID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RAID_GETRAID_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 刷新扫荡
    /// </summary>
    public void RequestRaidAccelerate(int copyID,  int price)
    {
        Packet packet = new Packet();
        C2GS_Raid_Accelerate_Req req = new C2GS_Raid_Accelerate_Req();
        // Only copyId is sent; price feeds just the statistics event.
        req.copyId = copyID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RAID_ACCELERATE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send with the copy ID and the caller-supplied price.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.SweepSpeedUp, "copyID", copyID, "price", price);
    }

    /// <summary>
    /// 开始扫荡次数扫荡
    /// </summary>
    public void RequestRaidStart(int copyID, int raidNumber, bool autoSaleItem)
    {
        Packet packet = new Packet();
        C2GS_Raid_Start_Req req = new C2GS_Raid_Start_Req();
        req.copyId = copyID;
        // autoSaleItem is sent as isSaleItem, the same field RequestRaidImmediately fills from its
        // sale argument.
        req.isSaleItem = autoSaleItem;
        req.raidNumber = raidNumber;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RAID_START_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 结束次数扫荡
    /// </summary>
    public void RequestRaidEnd(int copyID)
    {
        Packet packet = new Packet();
        C2GS_Raid_Stop_Req req = new C2GS_Raid_Stop_Req();
        // Stopping names only the copy ID; no raid count is sent.
        req.copyId = copyID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RAID_STOP_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    
    /// <summary>
    /// 检测是否显示 扫荡
    /// </summary>
    [PacketSequence(PacketOpcode.C2GS_RAID_ISSHOW_REQ, true, true)]
    public void RequestRaidIsShow()
    {
        Packet packet = new Packet();
        C2GS_Raid_IsShow_Req req = new C2GS_Raid_IsShow_Req();
        // An empty body; the opcode alone asks whether raids should be shown.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RAID_ISSHOW_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Equipment Item
    /// <summary>
    /// 请求装备 强化
    /// </summary>
    /// <param name="item"></param>
    /// <param name="warshipId"></param>
    /// <param name="useIngot"></param>
    public void RequestEquipmentReinforce(ItemSlotData item, int warshipId, bool useIngot)
    {
        Packet packet = new Packet();
        Equipment_Reinforce_Req req = new Equipment_Reinforce_Req();
        // The item is named by container and position: packType is the numeric value of the slot's
        // ItemSlotType and serialNumber its LocationID. No item ID is sent. A null item throws
        // here, before sending.
        req.packType = (int)item.SlotType;
        req.serialNumber = item.LocationID;        
        req.roleWarShipId = warshipId;

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_EQUIPMENT_REINFORCE_REQ;

        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // The event is raised only when the item data, its basic data and its strengthen data are
        // all present. Otherwise the request has still been sent, but no statistics event is
        // recorded.
        if (item.MItemData != null && item.MItemData.BasicData != null && item.MItemData.StrengthenData != null)
        {
            Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.EquReinforce, "LogicID", item.MItemData.BasicData.LogicID, "price", item.MItemData.StrengthenData.CostPrice, "useIngot", useIngot);
        }
    }

    /// <summary>
    /// 装备 强化CD
    /// </summary>
    public void RequestEquipmentReinForceCDTime()
    {
        Packet packet = new Packet();
        // An empty body asking for the reinforce cooldown.
        Equipment_Get_Cooling_Req req = new Equipment_Get_Cooling_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.EQUIPMENT_REINFORCE_CD_TIME;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Chongzhi
    /// <summary>
    /// 请求首次充值礼包状态
    /// </summary>
    public void RequestPackageLoginCheck(int roleID)
    {
        Packet packet = new Packet();
        C2GS_Package_Login_Check_Req req = new C2GS_Package_Login_Check_Req();
        // roleId is the only field of the first-recharge package check.
        req.roleId = roleID;

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_PACKAGE_LOGIN_CHECK_REQ;

        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    public void RequestIngotPackage(int roleID)
    {
        Packet packet = new Packet();
        C2GS_Receive_Ingot_Package_Req req = new C2GS_Receive_Ingot_Package_Req();
        // Same single roleId field as the package check, under the receive opcode.
        req.roleId = roleID;		
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RECEIVE_INGOT_PACKAGE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Game Login
    /// <summary>
    /// 请求登陆礼包列表
    /// </summary>
    public void RequestLoginPackageList()
    {
        Packet packet = new Packet();
        C2GS_Login_Package_List_Req req = new C2GS_Login_Package_List_Req();

        // The login package list request carries no fields.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_LOGIN_PACKAGE_LIST_REQ;

        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 领取每日登陆礼包
    /// </summary>
    public void RequestReceiveLoginPackage(int loginDay)
    {
        Packet packet = new Packet();
        C2GS_Receive_Login_Package_Req req = new C2GS_Receive_Login_Package_Req();
        // loginDay picks which day's package to claim; it is sent as passed.
        req.loginDay = loginDay;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RECEIVE_LOGIN_PACKAGE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 领排名礼包
    /// </summary>
    public void RequestReceiveRankPackage()
    {
        Packet packet = new Packet();
        C2GS_Receive_Rank_Package_Req req = new C2GS_Receive_Rank_Package_Req();

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RECEIVE_RANK_PACKAGE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Gift Login
    /// <summary>
    /// 是否有礼包可领取
    /// </summary>
    [PacketSequence(PacketOpcode.GIFT_IS_HAS_REQ, true, true)]
    public void RequestHasGift(NetManager.RevCallBack callback = null)
    {
        Packet packet = new Packet();
        Gift_Is_Has_Req req = new Gift_Is_Has_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GIFT_IS_HAS_REQ;
        // The optional callback reaches Send; when omitted, null is passed, as in
        // RequestArenaInfo.
        Singleton<Globals>.Instance.MGSNetManager.Send(packet, callback);
    }
    /// <summary>
    /// 领取礼包
    /// </summary>
    [PacketSequence(PacketOpcode.GIFT_RECEIVE_REQ, true, true)]
    public void RequestReceiveGift(int id, string key = "")
    {
        Packet packet = new Packet();
        Gift_Receive_Req req = new Gift_Receive_Req();
        req.giftId = id;
        // key defaults to the empty string, so a caller that omits it sends an empty activation
        // code rather than null.
        req.activationCode = key;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GIFT_RECEIVE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

    #region Task Daily
    /// <summary>
    /// 立即完成任务
    /// </summary>
    public void RequestTaskDailyAccelerate(int taskId, int price)
    {
        Packet packet = new Packet();
        C2GS_TaskDaily_Accelerate_Req req = new C2GS_TaskDaily_Accelerate_Req();
        // Only taskId is sent; price is used only in the statistics event.
        req.taskId = taskId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASKDAILY_ACCELERATE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // The event records the task manager's current daily task ID, read after Send, not the
        // taskId argument; it also needs MTaskManager.mTaskDailyData to be non-null or it throws
        // after the packet has gone out.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.TaskDaily, "mCurDailyTaskId", Singleton<Globals>.Instance.MTaskManager.mTaskDailyData.mCurDailyTaskId, "price", price);
    }
    /// <summary>
    /// 完成有奖任务
    /// </summary>
    public void RequestTaskDailyComplete( int taskId )
    {
        Packet packet = new Packet();
        C2GS_TaskDaily_Complete_Req req = new C2GS_TaskDaily_Complete_Req();
        // taskId is the only field on the completion request.
        req.taskId = taskId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.GS2C_TASKDAILY_COMPLETE_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 获取任务列表
    /// </summary>
    public void RequestTaskDailyGetList()
    {
        Packet packet = new Packet();
        C2GS_TaskDaily_GetList_Req req = new C2GS_TaskDaily_GetList_Req();
        // The list, random, running and flush requests in this region all carry empty bodies.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASKDAILY_GETLIST_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 获取随机任务
    /// </summary>
    public void RequestTaskDailyGetRandom()
    {
        Packet packet = new Packet();
        C2GS_TaskDaily_GetRandom_Req req = new C2GS_TaskDaily_GetRandom_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASKDAILY_GETRANDOM_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 获取当前任务
    /// </summary>
    public void RequestTaskDailyGetRunning()
    {
        Packet packet = new Packet();
        C2GS_TaskDaily_GetRunning_Req req = new C2GS_TaskDaily_GetRunning_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASKDAILY_GETRUNNING_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 放弃任务
    /// </summary>
    public void RequestTaskDailyQuit(int taskId)
    {
        Packet packet = new Packet();
        C2GS_TaskDaily_Quit_Req req = new C2GS_TaskDaily_Quit_Req();
        // Quitting names the task by ID.
        req.taskId = taskId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TASKDAILY_QUIT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 刷新当前可完成任务
    /// </summary>
    public void RequestTaskDailyFlushCanComplete()
    {
        Packet packet = new Packet();
        C2GS_TaskDaily_Flush_CanComplete_Req req = new C2GS_TaskDaily_Flush_CanComplete_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TaskDaily_Flush_CanComplete_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

#region Foster
    public void RequestGeneralFosterModify(int roleId, int generalId, int type)
    {
        Packet packet = new Packet();
        C2GS_General_Foster_Modify_Req req = new C2GS_General_Foster_Modify_Req();
        req.roleId = roleId;
        req.generalId = generalId;
        // type is sent as passed next to the role and general IDs; its meaning is decided by the
        // receiver.
        req.type = type;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_FOSTER_MOD_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestGeneralFosterSave(int roleId, int generalId)
    {
        Packet packet = new Packet();
        C2GS_General_Foster_Save_Req req = new C2GS_General_Foster_Save_Req();
        req.roleId = roleId;
        // Save carries only roleId and generalId, without the type used by the modify request.
        req.generalId = generalId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_FOSTER_SAVE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region
    /// <summary>
    /// 打开随机宝箱
    /// </summary>
    /// <param name="chestID">version No.#110002</param>
    public void RequestRandomCopyChest(int chestID)
    {
        Packet packet = new Packet();
        C2GS_Random_Copy_Chest_Req req = new C2GS_Random_Copy_Chest_Req();
        // chestID is the only field set on the chest request.
        req.chestId = chestID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_RANDOM_COPY_CHEST_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Game Guide
    /// <summary>
    /// 请求新手引导信息
    /// </summary>
    public void RequestPlayerBeginners()
    {
        Packet packet = new Packet();
        C2GS_Player_Beginners_Req req = new C2GS_Player_Beginners_Req();
        // An empty body asking for the newbie guide state.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_PLAYER_BEGINNERS_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 发送新手引导步骤
    /// </summary>
    public void RequestPlayerBeginnerFinish(string key, int newVlaue)
    {
        Packet packet = new Packet();
        C2GS_Player_Beginner_Finish_Req req = new C2GS_Player_Beginner_Finish_Req();
        req.beginnerId = key;
        // key is sent as beginnerId (a string) and newVlaue as beginnerStatus; both pass through
        // unchanged.
        req.beginnerStatus = newVlaue;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_PLAYER_BEGINNER_FINISH_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Water Rediction 舰船水滴
    /// <summary>
    /// 请求舰船当前水滴数
    /// </summary>
    public void RequestGetShipBlood()
    {
        Packet packet = new Packet();
        C2GS_Add_Role_Current_Life_Use_Req req = new C2GS_Add_Role_Current_Life_Use_Req();
        // An empty body; note that the request type name differs from the opcode name.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_GET_SHIP_BLOOD_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 请求购买舰船水滴
    /// </summary>
    public void RequestAddShipBlood(int price)
    {
        Packet packet = new Packet();
        // The body carries no price; price goes only to the statistics event.
        C2GS_Add_Role_Current_Life_Req req = new C2GS_Add_Role_Current_Life_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_ADD_SHIP_BLOOD_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.AddShipBlood, "price", price);
    }

    public void RequestBuyOil(int cost)
    {
        Packet packet = new Packet();
        C2GS_Buy_Oil_Req req = new C2GS_Buy_Oil_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_BUY_OIL_INGOT;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Records cost under the key "price", matching the other purchase events.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.BuyOil, "price", cost);
    }

    public void RequestOilPrice()
    {
        Packet packet = new Packet();
        // An empty body asking for the current oil price.
        C2GS_Buy_Oil_How_Much_Req req = new C2GS_Buy_Oil_How_Much_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BUY_OIL_PRICE;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

#region Settings
    public void RequestPlayerFeedback(string feedback)
    {
        Packet packet = new Packet();
        C2GS_Player_Feed_Back_Req req = new C2GS_Player_Feed_Back_Req();
        // The feedback text is stored in the field spelled feddBack.
        req.feddBack = feedback;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_PLAYER_FEED_BACK_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Port Defense
    /// <summary>
    /// 获取必要信息包含每个团队成员信息列表
    /// </summary>
    public void ReqPortDefBattleTeam(int teamID)
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Battle_Team_Req req = new C2GS_PortDefense_Battle_Team_Req();
        // teamID is the only field sent for the team details.
        req.teamID = teamID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_BATTLE_TEAM_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 购买胜利 鼓舞
    /// </summary>
    public void ReqPortDefBuyInspire(int buyType)
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Buy_Inspire_Req req = new C2GS_PortDefense_Buy_Inspire_Req();
        req.buyType = buyType; // 1:银币;2:元宝
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_BUY_INSPIRE_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Derived from buyType: 2 means the ingot path and any other value the silver path. For
        // example, buyType 2 gives useIngot true and price 20, and buyType 1 gives false and 2000.
        bool useIngot = (buyType == 2);
        // The price in the event is chosen by this rule, not read from any server data or
        // argument.
        int price = useIngot ? 20 : 2000;
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.PortDefend, "useIngot", useIngot, "price", price);
    }
    /// <summary>
    /// 创建团队
    /// </summary>
    public void ReqPortDefCreateTeam(int portID)
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Create_Team_Req req = new C2GS_PortDefense_Create_Team_Req();
        // portID picks the port in which the team is created.
        req.portID = portID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_CREATE_TEAM_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 队长踢人
    /// </summary>
    public void ReqPortDefDeleteMember(int teamID, int memberID)
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Delete_Member_Req req = new C2GS_PortDefense_Delete_Member_Req();
        req.teamID = teamID;
        // Both the team and the member to remove are sent; whether the sender leads the team is
        // not checked here.
        req.memberID = memberID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_DELETE_MEMBER_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 进入1号港口 或 自己所属的港口
    /// </summary>
    public void ReqPortDefEnter()
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Enter_Req req = new C2GS_PortDefense_Enter_Req();
        // An empty body; entering and leaving the port both send no fields.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_ENTER_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 根据团队列表进入团队
    /// </summary>
    public void ReqPortDefEnterTeam(int teamID)
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Enter_Team_Req req = new C2GS_PortDefense_Enter_Team_Req();
        // The team to join is picked by teamID.
        req.teamID = teamID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_ENTER_TEAM_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 离开港口
    /// </summary>
    public void ReqPortDefExit()
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Exit_Req req = new C2GS_PortDefense_Exit_Req();
        packet.m_object = req;        
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_EXIT_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 离开团队
    /// </summary>
    public void ReqPortDefExitTeam(int teamID, int memberID)
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Exit_Team_Req req = new C2GS_PortDefense_Exit_Team_Req();
        req.teamID = teamID;
        // Same team and member pair as the kick request, under the exit-team opcode.
        req.memberID = memberID;
        packet.m_object = req;      
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_EXIT_TEAM_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 获取玩家当前所在的团队及团队成员，如果未创建团队或加入团队，则显示港口列表
    /// </summary>
    public void ReqPortDefGetPorts()
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Get_Ports_Req req = new C2GS_PortDefense_Get_Ports_Req();
        // An empty body asking for the ports or the current team.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_GET_PORTS_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 请求获取团队列表
    /// </summary>
    public void ReqPortDefGetTeams(int beginIndex, int upOrDown)
    {
        Packet packet = new Packet();
        C2GS_PortDefense_Get_Teams_Req req = new C2GS_PortDefense_Get_Teams_Req();
        // beginIndex and upOrDown are sent unchanged; this method does not check their ranges.
        req.beginIndex = beginIndex;
        req.upOrDown = upOrDown; // 1up 0down
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_GET_TEAMS_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 获取状态活动是否开始
    /// </summary>
    public void ReqPortDefIsBegin()
    {
        Packet packet = new Packet();
        C2GS_PortDefense_IsBegin_Req req = new C2GS_PortDefense_IsBegin_Req();
        // An empty body asking whether the event has started.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_DEFENSE_ISBEGIN_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

#region Jun Hun

    /// <summary>
    /// 购买宝图
    /// </summary>
    public void RequestBuyTreasureMap(int price)
    {
        Packet packet = new Packet();
        C2GS_ArmySoul_Buy_Map_Req req = new C2GS_ArmySoul_Buy_Map_Req();
        // An empty body; price is used only for the statistics event.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CS2G_BUY_TREASURE_MAP_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send with the caller-supplied price.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.BuyTreasureMap, "price", price);
    }

    /// <summary>
    /// 生成宝图
    /// </summary>
    public void RequestOpenTreasureMap()
    {
        Packet packet = new Packet();
        C2GS_ArmySoul_Create_Map_Req req = new C2GS_ArmySoul_Create_Map_Req();
        // Opening or creating the map sends no fields.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CS2G_OPEN_TREASURE_MAP_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求获取系统提示信息
    /// </summary>
    public void RequestJunHunGetSystemPrompt()
    {
        Packet packet = new Packet();
        C2GS_ArmySoul_Get_Grub_Top_Req req = new C2GS_ArmySoul_Get_Grub_Top_Req();
        // The system prompt and operate-data requests in this region also send empty bodies.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CS2G_JUNHUN_GET_SYSTEM_PROMPT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 获取当前操作数据
    /// </summary>
    public void RequestJunHunGetOperateData()
    {
        Packet packet = new Packet();
        C2GS_ArmySoul_Get_Map_Info_Req req = new C2GS_ArmySoul_Get_Map_Info_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CS2G_JUNHUN_GET_OPERATE_DATA_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求抓取
    /// </summary>
    public void RequestJunHunGrub(bool useGold, int gridID, int price)
    {
        Packet packet = new Packet();
        C2GS_ArmySoul_Grub_Req req = new C2GS_ArmySoul_Grub_Req();
        req.isBuy = useGold; // true 元宝抓取
        req.serialNumber = gridID; // 宝图地点
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CS2G_JUNHUN_GRUB_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Records the same useGold flag that was sent as isBuy, under the key "useIngot", plus the
        // caller price.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.BuyJunHunGrub, "useIngot", useGold, "price", price);
    }

    /// <summary>
    /// 请求给指定舰长装备军魂
    /// </summary>
    public void RequestJunHunSwallow(int generalId, int fromID, ItemSlotType fromType, int toID, ItemSlotType toType)
    {        
        // The item packs are built from IDs rather than from slot objects, unlike requests that
        // call InstantiateToServer.
        Packet packet = new Packet();
        Item_Pack fromItem = new Item_Pack();
        fromItem.serialNumber = fromID;
        // The ItemSlotType is sent as its numeric value, the same cast RequestEquipmentReinforce
        // applies to SlotType.
        fromItem.packType = (int)fromType;
        // playerItem is set to null, so each pack names its item only by packType and
        // serialNumber.
        fromItem.playerItem = null;

        Item_Pack toItem = new Item_Pack();
        toItem.serialNumber = toID;
        toItem.packType = (int)toType;
        toItem.playerItem = null;

        C2GS_ArmySoul_Swallow_Req req = new C2GS_ArmySoul_Swallow_Req();
        req.generalListId = generalId;
        // fromItemPack and toItemPack are filled from the two packs built above, in that order.
        req.fromItemPack = fromItem; // 舰长的军魂信息
        req.toItemPack = toItem; // 背包中的军魂信息

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CS2G_JUNHUN_SWALLOW_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    
    /// <summary>
    /// 请求卸载指定舰长装备军魂
    /// </summary>
    public void  RequestPackGeneralChangeArmySoul(int generalId, int fromID, ItemSlotType fromType, int toID, ItemSlotType toType)
    {
        // Builds the two packs the same way as RequestJunHunSwallow, then wraps them in a
        // different request type and opcode.
        Packet packet = new Packet();
        Item_Pack fromItem = new Item_Pack();
        fromItem.serialNumber = fromID;
        fromItem.packType = (int)fromType;
        // playerItem is nulled here too, so the swap is named only by slot type and serial number.
        fromItem.playerItem = null;

        Item_Pack toItem = new Item_Pack();
        toItem.serialNumber = toID;
        toItem.packType = (int)toType;
        toItem.playerItem = null;

        Pack_General_Change_ArmySoul_Req req = new Pack_General_Change_ArmySoul_Req();
        req.generalListId = generalId;
        req.fromItemPack = fromItem;
        req.toItemPack = toItem;

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Pack_General_Change_ArmySoul_Req;

        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    

    public void RequestJunHunOneKeySwallow()
    {
        // A one-key composite request with an empty body.
        Packet packet = new Packet();
        C2GS_ArmySoul_Composite_Req req = new C2GS_ArmySoul_Composite_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CS2G_JUNHUN_ONEKEY_SWALLOW_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// The method has the same name as the request type it builds. Inside the body, the name in the
    /// declaration and the new expression still refers to the type, because C# looks only for types
    /// in those positions.
    /// </summary>
    public void C2GS_ArmySoul_Batch_Grub_Req()
    {
        Packet packet = new Packet();
        C2GS_ArmySoul_Batch_Grub_Req req = new C2GS_ArmySoul_Batch_Grub_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.CS2G_JUNHUN_UNINSTALL_EQUIP_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// Same name sharing as the batch grub method; the body creates an empty request of the
    /// same-named type.
    /// </summary>
    public void C2GS_ArmySoul_Create_Advanced_Map_Req()
    {
        Packet packet = new Packet();
        C2GS_ArmySoul_Create_Advanced_Map_Req req = new C2GS_ArmySoul_Create_Advanced_Map_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_ArmySoul_Create_Advanced_Map_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// Also named after its request type; it sends an empty body under the opcode of the same name.
    /// </summary>
    public void C2GS_ArmySoul_Get_Batch_Grub_Info_Req()
    {
        Packet packet = new Packet();
        C2GS_ArmySoul_Get_Batch_Grub_Info_Req req = new C2GS_ArmySoul_Get_Batch_Grub_Info_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_ArmySoul_Get_Batch_Grub_Info_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Friend
    public void RequestFriendList()
    {
        // An empty body asking for the friend list.
        Packet packet = new Packet();
        C2GS_Friend_List_Req req = new C2GS_Friend_List_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Friend_List_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestAddFriend(string _playerName)
    {
        Packet packet = new Packet();
        C2GS_Add_Friend_Req req = new C2GS_Add_Friend_Req();
        // Friends are named by admiral name, not by role ID, in add, delete and chat requests.
        req.Admiral_Name = _playerName;
        packet.m_object = req;       
        packet.m_packetType = PacketOpcode.C2GS_Add_Friend_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 删除好友
    /// </summary>
    public void RequestDeleteFriend(string _playerName)
    {
        Packet packet = new Packet();
        C2GS_Delete_Friend_Req req = new C2GS_Delete_Friend_Req();
        // Deleting uses the same Admiral_Name field as adding.
        req.Admiral_Name = _playerName;       
        packet.m_object = req;      
        packet.m_packetType = PacketOpcode.C2GS_Delete_Friend_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 请求附近的人
    /// </summary>
    public void RequestNearbyList(int _startId)
    {
        Packet packet = new Packet();
        C2GS_Nearby_Friend_List_Req req = new C2GS_Nearby_Friend_List_Req();
        // _startId is sent as offset.
        req.offset = _startId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Nearby_Friend_List_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestFriendChat(string _friendName, string _message)
    {
        Packet packet = new Packet();
        C2GS_Friend_Chat_Req req = new C2GS_Friend_Chat_Req();
        // Friend chat carries both the target's admiral name and the text; the sender's name is
        // not added here, unlike the world, camp and faction chat requests.
        req.Admiral_Name = _friendName;
        req.Chat_Content = _message;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Friend_Chat_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求军团首页
    /// </summary>
    public void RequestFactionMemberInfo()
    {
        Packet packet = new Packet();
        Faction_Member_Info_Req req = new Faction_Member_Info_Req();
        // An empty body asking for the faction home page.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_MEMBER_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestFactionGetAllFaction(string factionName, int startRecordNo, int limitRecordNum)
    {
        Packet packet = new Packet();
        Faction_Get_All_Faction_Req req = new Faction_Get_All_Faction_Req();
        // The name string and the two record numbers are sent as startRecordNO and limitRecordNum;
        // this method does not check them.
        req.factionName = factionName;
        req.startRecordNO = startRecordNo;
        req.limitRecordNum = limitRecordNum;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_GET_ALL_FACTION_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求创建军团
    /// </summary>
    public void RequestFactionCreate(string factionName)
    {
        Packet packet = new Packet();
        Faction_Create_Req req = new Faction_Create_Req();
        // The faction name is sent unchanged.
        req.factionName = factionName;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_CREATE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求加入军团
    /// </summary>
    public void RequestFactionApplyAdd(int factionId)
    {
        Packet packet = new Packet();
        Faction_Apply_Add_Req req = new Faction_Apply_Add_Req();
        // Applying names the faction by numeric ID.
        req.factionId = factionId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_APPLY_ADD_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 军团捐献个人信息
    /// </summary>
    public void RequestFactionDonateDailyInfo()
    {
        Packet packet = new Packet();
        Faction_Donate_Daily_Info_Req req = new Faction_Donate_Daily_Info_Req();
        // The donate, casting and result requests that follow carry empty bodies.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_DONATE_DAILY_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求军团捐献
    /// </summary>
    public void RequestFactionDonate()
    {
        Packet packet = new Packet();
        Faction_Donate_Req req = new Faction_Donate_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_DONATE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 打造军团巨炮个人信息
    /// </summary>
    public void RequestFactionCastingGunsDailyInfo()
    {
        Packet packet = new Packet();
        Faction_Casting_Guns_Daily_Info_Req req = new Faction_Casting_Guns_Daily_Info_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_CASTING_GUNS_DAILY_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求打造军团巨炮
    /// </summary>
    public void RequestFactionCastingGuns()
    {
        Packet packet = new Packet();
        Faction_Casting_Guns_Req req = new Faction_Casting_Guns_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_CASTING_GUNS_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 军团巨炮打造个人结果
    /// </summary>
    public void RequestFactionCastingGunsResult()
    {
        Packet packet = new Packet();
        Faction_Casting_Guns_Result_Req req = new Faction_Casting_Guns_Result_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_CASTING_GUNS_RESULT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求军团所有成员
    /// </summary>
    public void RequestFactionGetAlllMember(int startRecordNo, int limitRecordNum)
    {
        Packet packet = new Packet();
        Faction_Get_All_Member_Req req = new Faction_Get_All_Member_Req();
        // Same startRecordNO and limitRecordNum pair as the faction list, here for members.
        req.startRecordNO = startRecordNo;
        req.limitRecordNum = limitRecordNum;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_GET_ALL_MEMBER_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求军团所有申请者
    /// </summary>
    public void RequestFactionGetAllApply(int startRecordNo, int limitRecordNum)
    {
        Packet packet = new Packet();
        Faction_Get_All_Apply_Req req = new Faction_Get_All_Apply_Req();
        // Same pair, used for the applicant list.
        req.startRecordNO = startRecordNo;
        req.limitRecordNum = limitRecordNum;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_GET_ALL_APPLY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 军团团长审核申请者
    /// </summary>
    public void RequestIsApprove(int roleId, bool isAgree)
    {
        Packet packet = new Packet();
        Faction_Is_Approve_Req req = new Faction_Is_Approve_Req();
        req.roleId = roleId;
        // isAgree is sent as passed: true approves the applicant named by roleId and false rejects
        // them.
        req.isAgree = isAgree;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_IS_APPROVE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 军团团长移交团长
    /// </summary>
    public void RequestFactionTransferPresident(int factionRoleId)
    {
        Packet packet = new Packet();
        Faction_Transfer_President_Req req = new Faction_Transfer_President_Req();
        // The new leader is named by faction role ID.
        req.factionRoleId = factionRoleId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_TRANSFER_PRESIDENT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 军团团长开除成员
    /// </summary>
    public void RequestFactionExpelMember(int expelRoleId)
    {
        Packet packet = new Packet();
        Faction_Expel_Member_Req req = new Faction_Expel_Member_Req();
        // The member to expel is named by role ID.
        req.expelRoleId = expelRoleId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_EXPEL_MEMBER_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 军团请求退出
    /// </summary>
    public void RequestFactionQuit()
    {
        Packet packet = new Packet();
        Faction_Quit_Req req = new Faction_Quit_Req();
        // Quitting sends no fields; the faction is not named in the request.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_QUIT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求军团捐献记录
    /// </summary>
    public void RequestFactionViewContributionLogs(int startRecordNo, int limitRecordNum)
    {
        Packet packet = new Packet();
        Faction_View_Contribution_Logs_Req req = new Faction_View_Contribution_Logs_Req();
        // Same record pair again, for the contribution logs.
        req.startRecordNO = startRecordNo;
        req.limitRecordNum = limitRecordNum;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_VIEW_CONTRIBUTION_LOGS_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 军团团长发布公告
    /// </summary>
    public void RequestFactionWriteBulletin(string bulletinInfo)
    {
        Packet packet = new Packet();
        Faction_Write_Bulletin_Req req = new Faction_Write_Bulletin_Req();
        // The bulletin text is sent unchanged.
        req.bulletinInfo = bulletinInfo;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_WRITE_BULLETIN_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 团长解散军团
    /// </summary>
    public void RequestFactionDismiss()
    {
        Packet packet = new Packet();
        Faction_Dismiss_Req req = new Faction_Dismiss_Req();
        // Dismissing sends no fields.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.FACTION_DISMISS_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Boss Battle
    /// <summary>
    /// 参加Boss
    /// </summary>
    public void RequestBossBattleContend()
    {
        Packet packet = new Packet();
        // The boss battle requests in this region all send empty bodies.
        C2GS_BossBattle_Contend_Req req = new C2GS_BossBattle_Contend_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_CONTEND_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// Boss战清除CD
    /// </summary>
    public void RequestBossBattleClearCD()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Clear_CD_Req req = new C2GS_BossBattle_Clear_CD_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_CLEAR_CD_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求历史Boss战排行榜 
    /// </summary>
    public void RequestBossBattleGetHistoryPlayerTop()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Get_History_Player_Top_Req req = new C2GS_BossBattle_Get_History_Player_Top_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_GET_HISTORY_PLAYER_TOP_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// Boss战获取排行
    /// </summary>
    public void RequestBossBattleGetPlayerTop()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Get_Player_Top_Req req = new C2GS_BossBattle_Get_Player_Top_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_GET_PLAYER_TOP_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 领取Boss战排名奖励
    /// </summary>
    public void RequestBossBattleGetReward()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Get_Reward_Req req = new C2GS_BossBattle_Get_Reward_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_GET_REWARD_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// Boss战信息
    /// </summary>
    public void RequestBossBattleInfo()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Info_Req req = new C2GS_BossBattle_Info_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_INFO_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

    }

    /// <summary>
    /// Boss战领取奖励
    /// </summary>
    public void RequestBossBattleReceiveReward()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Receive_Reward_Req req = new C2GS_BossBattle_Receive_Reward_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_RECEIVE_REWARD_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求Boss战描述
    /// </summary>
    public void RequestBossBattleDescription()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Description_Req req = new C2GS_BossBattle_Description_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_DESCRIPTION_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 获取正在战斗中的Boss
    /// </summary>
    public void RequestBossBattleGetFighting()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Get_Fighting_Req req = new C2GS_BossBattle_Get_Fighting_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_GET_FIGHTING_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 攻击Boss退出战斗
    /// </summary>
    public void RequestBossBattleQuitFighting()
    {
        Packet packet = new Packet();
        C2GS_BossBattle_Quit_Fighting_Req req = new C2GS_BossBattle_Quit_Fighting_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.BOSS_BATTLE_QUIT_FIGHTING_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Ingot Exchange Activity
    /// <summary>
    /// 请求查看玩家是否可以进行兑换
    /// </summary>
    public void RequestIngotExchangeIsExchange()
    {
        Packet packet = new Packet();
        // An empty body asking whether exchange is allowed.
        C2GS_Ingot_Exchange_Is_Exchange_Req req = new C2GS_Ingot_Exchange_Is_Exchange_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_INGOT_EXCHANGE_IS_EXCHANGE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求获取兑换信息
    /// </summary>
    /// <param name="exchangeNumber"></param>
    public void RequestIngotExchangeGetExchangeInfo(int exchangeNumber)
    {
        Packet packet = new Packet();
        C2GS_Ingot_Exchange_Get_Exchange_Info_Req req = new C2GS_Ingot_Exchange_Get_Exchange_Info_Req();
        // exchangeNumber picks the exchange entry whose information is wanted.
        req.exchangeNumber = exchangeNumber;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_INGOT_EXCHANGE_GET_EXCHANGE_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求兑换
    /// </summary>
    /// <param name="exchangeNumber"></param>
    public void RequestIngotExchangeExchange(int exchangeNumber)
    {
        Packet packet = new Packet();
        C2GS_Ingot_Exchange_Exchange_Req req = new C2GS_Ingot_Exchange_Exchange_Req();
        req.exchangeNumber = exchangeNumber;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_INGOT_EXCHANGE_EXCHANGE_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Raised after Send with the same exchangeNumber that was sent.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.IngotExchange, "exchangeNumber", exchangeNumber);
    }
#endregion

#region PortVie
    /// <summary>
    /// 购买指挥
    /// </summary>
    public void RequestPortVieCommand()
    {
        Packet packet = new Packet();
        C2GS_PortContend_Buy_Command_Req req = new C2GS_PortContend_Buy_Command_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_BUY_COMMAND_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // The price in this event is the fixed value 20, not taken from any argument or server
        // data.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.PortVieCommand, "price", 20);
    }

    /// <summary>
    /// 请求购买挺进令
    /// </summary>
    /// <param name="type"></param>
    public void RequestPortVieInspire(int type)
    {
        Packet packet = new Packet();
        C2GS_PortContend_Buy_Inspire_Req req = new C2GS_PortContend_Buy_Inspire_Req();
        // type is sent as buyType, the same field the port defense inspire request uses.
        req.buyType = type;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_BUY_INSPIRE_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Same rule as ReqPortDefBuyInspire: type 2 is the ingot path with price 20, and any other
        // type is the silver path with price 2000.
        bool useIngot = (type == 2);
        int price = useIngot ? 20 : 2000;
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.PortVieInspire, "useIngot", useIngot, "price", price);
    }

    /// <summary>
    /// 请求进入港口
    /// </summary>
    public void RequestPortVieEnter()
    {
        Packet packet = new Packet();
        // Entering and exiting the port contend event send empty bodies.
        C2GS_PortContend_Enter_Req req = new C2GS_PortContend_Enter_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_ENTER_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求退出港口
    /// </summary>
    public void RequestPortVieExit()
    {
        Packet packet = new Packet();
        C2GS_PortContend_Exit_Req req = new C2GS_PortContend_Exit_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_EXIT_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 可以领取奖励
    /// </summary>
    public void RequestPortVieGetReward()
    {
        Packet packet = new Packet();
        C2GS_PortContend_Get_Contend_Reward_Req req = new C2GS_PortContend_Get_Contend_Reward_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_GET_CONTEND_REWARD_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求状态
    /// </summary>
    public void RequestPortVieIsBegin()
    {
        Packet packet = new Packet();
        C2GS_PortContend_IsBegin_Req req = new C2GS_PortContend_IsBegin_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_ISBEGIN_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求领取
    /// </summary>
    public void RequestPortVieReceiveReward()
    {
        Packet packet = new Packet();
        C2GS_PortContend_Receive_Reward_Req req = new C2GS_PortContend_Receive_Reward_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_RECEIVE_REWARD_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 开始战斗
    /// </summary>
    public void RequestPortVieStartBattle()
    {
        Packet packet = new Packet();
        C2GS_PortContend_Start_Battle_Req req = new C2GS_PortContend_Start_Battle_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_START_BATTLE_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 停止战斗
    /// </summary>
    public void RequestPortVieStopBattle()
    {
        Packet packet = new Packet();
        C2GS_PortContend_Stop_Battle_Req req = new C2GS_PortContend_Stop_Battle_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PORT_CONTEND_STOP_BATTLE_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

#endregion

#region PK
    /// <summary>
    /// 请求PK开始
    /// </summary>
    public void RequestPkBegin(int attacked_RoleId)
    {
        Packet packet = new Packet();
        C2GS_Pk_Begin_Req req = new C2GS_Pk_Begin_Req();
        // The target of the PK is named by attacked_RoleId.
        req.Attacked_RoleId = attacked_RoleId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Pk_Begin_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// PK CD
    /// </summary>
    public void RequestPkClearCD(long clearTime, int price)
    {
        Packet packet = new Packet();
        C2GS_Pk_Clear_CD_Req req = new C2GS_Pk_Clear_CD_Req();
        // clearTime is sent as a long; price is used only for the statistics event.
        req.clearTime = clearTime;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Pk_Clear_CD_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Records the same clearTime that was sent, under the key "ClearTime", plus the caller
        // price.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.PKCleanup, "ClearTime", clearTime, "price", price);
    }


#endregion

#region PlayerDock
    public void RequestPlayerDockInfo()
    {
        Packet packet = new Packet();
        // An empty body asking for the player dock information.
        C2GS_Player_Dock_Info_Req req = new C2GS_Player_Dock_Info_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Player_Dock_Info_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 请求排行榜 RankType = ordinal + 1
    /// </summary>
    public void RequestSvrRank(int type)
    {
        Packet packet = new Packet();
        C2GS_Rank_List_Req req = new C2GS_Rank_List_Req();
        // The argument is an ordinal, so the wire value is one higher: type 0 sends rankType 1,
        // and type 3 sends 4.
        req.rankType = type + 1;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Rank_List_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
}
    /// <summary>
    /// 统计
    /// </summary>
    public void RequestServerStaticticsRank()
    {
        Packet packet = new Packet();
        // An empty information request under C2GS_Information_Req.
        C2GS_Information_Req req = new C2GS_Information_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Information_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region VipStore
    /// <summary>
    /// 请求vip列表
    /// </summary>
    public void RequestVipInfoList()
    {
        Packet packet = new Packet();
        // The VIP list request carries no fields.
        C2GS_Vip_Get_List_Req req = new C2GS_Vip_Get_List_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.VIP_GET_INFO_LIST_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求vip信息
    /// </summary>
    /// <param name="level"></param>
    public void RequestVipInfo(int level)
    {
        Packet packet = new Packet();
        C2GS_Vip_Get_Info_Req req = new C2GS_Vip_Get_Info_Req();
        // level picks which VIP level's details are asked for.
        req.level = level;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.VIP_GET_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestPlayerVipInfo()
    {
        Packet packet = new Packet();
        // Asks for the sender's own VIP state; no fields are set.
        C2GS_Vip_Get_Player_Req req = new C2GS_Vip_Get_Player_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.VIP_GET_PLAYER_INFO_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestVipStoreGameItems()
    {
        Packet packet = new Packet();
        // An empty body asking for the mall goods.
        C2GS_ItemMall_Get_Goods_Req req = new C2GS_ItemMall_Get_Goods_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.ITEMMALL_GET_GOODS_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestVipStoreBuyGameItem(CommodityData data)
    {
        Packet packet = new Packet();
        C2GS_ItemMall_Buy_Req req = new C2GS_ItemMall_Buy_Req();
        // The commodity is identified by its basic-data logic ID; a null data or BasicData throws
        // here, before sending.
        req.id = data.BasicData.LogicID;
        // Each call buys exactly one unit; buying more takes repeated calls.
        req.num = 1;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.ITEMMALL_BUY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // Records the commodity's current price from data.currPrice, not a caller-supplied price.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.ShangChengItem, "LogicID", data.BasicData.LogicID, "price", data.currPrice);
    }

    public void RequestVipStoreRechargeInfo()
    {
        Packet packet = new Packet();
        C2GS_Pay_Get_Goods_Req req = new C2GS_Pay_Get_Goods_Req();
		// payPoint depends on two settings: when the SDK is in use and OutputVerDefs is
		// ChinaMobile it is 10, and in every other case it is 1. For example, the SDK flag set
		// with any other OutputVerDefs still gives 1.
		if (GameDefines.Setting_IsUseSDK && GameDefines.OutputVerDefs == OutputVersionDefs.ChinaMobile)
		{
        	req.payPoint = 10;
		}
		else
		{
        	req.payPoint = 1;
		}
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PAY_GET_GOODS_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求下单
    /// </summary>
    /// <param name="data"></param>
    /// <param name="chnl">chinaMobile= 4</param>
    /// <param name="remark">fseeId</param>
    public void RequestPayAddOrder(CommodityData data, int chnl, string remark )
    {
        // Logs the channel and remark before the order is built.
        Debug.Log("[GUIVipStore]: RequestPayAddOrder chn[" + chnl + "] remark[" + remark + "]");

        Packet packet = new Packet();
        C2GS_Pay_Add_Order_Req req = new C2GS_Pay_Add_Order_Req();
        // goodId comes from data.ItemID while the count comes from data.BasicData.Count, so both
        // must be filled in on the commodity before ordering.
        req.goodId = data.ItemID;
        req.goodNumber = data.BasicData.Count;
		req.channel = chnl;
		req.remark = remark;
		// publishChannel is read from GameDefines.GameChannel, the same source
		// RequestLoginConfirmGameServer uses.
		req.publishChannel = GameDefines.GameChannel;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PAY_ADD_ORDER_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestConfirmOrderNotify(string orderId)
    {
        // Logs the order ID before sending the confirmation.
        Debug.Log("[GUIVipStore]: RequestConfirmOrderNotify orderId " + orderId);

        Packet packet = new Packet();
        C2GS_Pay_Confirm_Notify_Req req = new C2GS_Pay_Confirm_Notify_Req();
        req.orderId = orderId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PAY_CONFIRM_NOTIFY_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestGetOrderInfo(string orderSerialId)
    {
        Packet packet = new Packet();
        C2GS_Pay_Get_Order_Req req = new C2GS_Pay_Get_Order_Req();
        // The order is named by its serial ID; the info and status requests that follow use the
        // same orderId field.
        req.orderId = orderSerialId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PAY_GET_ORDER_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    public void RequestSearchOrderState(string orderSerialId)
    {
        Packet packet = new Packet();
        C2GS_Pay_Get_Status_Req req = new C2GS_Pay_Get_Status_Req();
        req.orderId = orderSerialId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PAY_GET_STATUS_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    public void RequestGfanSearchOrderState(string orderSerialId)
    {
        Packet packet = new Packet();
        C2GS_Pay_Get_Gfan_Status_Req req = new C2GS_Pay_Get_Gfan_Status_Req();
        // Same single orderId field as RequestSearchOrderState, under a separate status opcode.
        req.orderId = orderSerialId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PAY_GET_GFAN_STATUS_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void RequestPayNotifyState(string orderSerialId)
    {
        Packet packet = new Packet();
        C2GS_Pay_Notify_Status_Req req = new C2GS_Pay_Notify_Status_Req();
        req.orderId = orderSerialId;
        packet.m_object = req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

#region Blueprint
    /// <summary>
    /// 蓝图抽取
    /// </summary>
    /// <param name="shipBlueprintEngineerId"></param>
    /// <param name="data"></param>
    public void RequestShipBlueprintEngineerDraw(int shipBlueprintEngineerId, Ship_Blueprint_Engineer data)
    {
        Packet packet = new Packet();
        Ship_Blueprint_Engineer_Draw_Req req = new Ship_Blueprint_Engineer_Draw_Req();
        // Only the engineer ID is placed in the request.
        req.shipBlueprintEngineerId = shipBlueprintEngineerId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Ship_Blueprint_Engineer_Draw_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);

        // data feeds only this event, which runs after Send, so a null data throws
        // NullReferenceException after the packet has already gone out.
        Statistics.INSTANCE.CustomEventCall(Statistics.CustomEventType.BlueprintGain, "shipBlueprintEngineerId", data.shipBlueprintEngineerId, "hasFreeDraw", data.hasFreeDraw, "consumeIngot", data.consumeIngot);
    }

    /// <summary>
    /// 蓝图cd时间
    /// </summary>
    /// <param name="seaId"></param>
    public void RequestShipBlueprintEngineerGetCdTime(int seaId)
    {
        Packet packet = new Packet();
        Ship_Blueprint_Engineer_Get_Cd_Time_Req req = new Ship_Blueprint_Engineer_Get_Cd_Time_Req();
        // The cooldown is asked for per sea ID.
        req.seaId = seaId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Ship_Blueprint_Engineer_Get_Cd_Time_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region PlayerDock
    /// <summary>
    /// 获取玩家坞战舰队信息
    /// </summary>
    public void RequestPlayerDock()
    {
        Packet packet = new Packet();
        Player_Dock_Req req = new Player_Dock_Req();
        // An empty body asking for the player dock fleet.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Player_Dock_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 玩家坞 获取临时物品领取
    /// </summary>
    public void RequestPlayerDockPickChest()
    {
        Packet packet = new Packet();
        Player_Dock_Chest_Get_Req req = new Player_Dock_Chest_Get_Req();
        // Claiming the dock chest sends no fields.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Player_Dock_Chest_Get_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 玩家信息简化
    /// </summary>
    public void RequestPlayerShortInfo(int playerRoleId)
    {
        Packet packet = new Packet();
        Player_Short_Info_Req req = new Player_Short_Info_Req();
        // The player is named by role ID.
        req.playerRoleId = playerRoleId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Player_Short_Info_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Bulletin
    /// <summary>
    /// 获取公告板
    /// </summary>
    public void RequestSystemBulletin()
    {
        Packet packet = new Packet();
        C2GS_BulletinBoard_Get_List_Req req = new C2GS_BulletinBoard_Get_List_Req();
        // An empty body asking for the bulletin board list.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_BulletinBoard_Get_List_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Protect
    /// <summary>
    /// 获取保护信息列表
    /// </summary>
    public void  Protect_List_Req()
    {
        // As with the ArmySoul methods, these method names match their request type names, and the
        // type is found in the declarations inside them.
        Packet packet = new Packet();
        Protect_List_Req req = new Protect_List_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_List_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 舰队提升
    /// </summary>
    public void Protect_Promote_Req(int protectIdx)
    {
        Packet packet = new Packet();
        Protect_Promote_Req req = new Protect_Promote_Req();
        // protectIdx picks which escort option to promote.
        req.protectIdx = protectIdx;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_Promote_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 获取舰队提升的舰队
    /// </summary>
    public void  Protect_Report_Req()
    {
        Packet packet = new Packet();
        Protect_Report_Req req = new Protect_Report_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_Report_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 开始押送
    /// </summary>
    public void Protect_Start_Req(int protectIdx)
    {
        Packet packet = new Packet();
        Protect_Start_Req req = new Protect_Start_Req();
        // Starting an escort names the option by the same protectIdx.
        req.protectIdx = protectIdx;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_Start_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 结束押送
    /// </summary>
    public void Protect_End_Req()
    {
        Packet packet = new Packet();
        Protect_End_Req req = new Protect_End_Req();
        // Ending the escort, reading own status, claiming the reward and the ingot promote all
        // send empty bodies.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_End_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 自己的状态
    /// </summary>
    public void Protect_OwnStatus_Req()
    {
        Packet packet = new Packet();
        Protect_OwnStatus_Req req = new Protect_OwnStatus_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_OwnStatus_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 发送抢夺押送状态
    /// </summary>
    public void Protect_Rob_Req(int roleID)
    {
        Packet packet = new Packet();
        Protect_Rob_Req req = new Protect_Rob_Req();
        // The role ID argument becomes robRoleId, naming the escort to rob.
        req.robRoleId = roleID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_Rob_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 奖励领取
    /// </summary>
    public void Protect_Reward_Req()
    {
        Packet packet = new Packet();
        Protect_Reward_Req req = new Protect_Reward_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_Reward_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 舰队提升删除用元宝直接完成
    /// </summary>
    public void Protect_Promote_Money_Req()
    {
        Packet packet = new Packet();
        Protect_Promote_Money_Req req = new Protect_Promote_Money_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_Promote_Money_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 检查roleID是否在寇姆
    /// </summary>
    /// <param name="roleId"></param>
    public void Protect_Check_Req(int roleId)
    {
        Packet packet = new Packet();
        Protect_Check_Req req = new Protect_Check_Req();
        // The role to check is sent as roleId.
        req.roleId = roleId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Protect_Check_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region TreasueIsland
    /// <summary>
    /// 请求寻宝信息
    /// </summary>
    public void C2GS_TreasureIsland_Initial_Req()
    {
        Packet packet = new Packet();
        C2GS_TreasureIsland_Initial_Req req = new C2GS_TreasureIsland_Initial_Req();
        // An empty body asking for the treasure island state.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TreasureIsland_Initial_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    /// <summary>
    /// 请求寻宝lottery次数
    /// </summary>
    public void C2GS_TreasureIsland_Lottery_Req(int lotteryCount)
    {
        Packet packet = new Packet();
        C2GS_TreasureIsland_Lottery_Req req = new C2GS_TreasureIsland_Lottery_Req();
        // lotteryCount is sent as passed, with no range check in this method.
        req.lotteryCount = lotteryCount;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_TreasureIsland_Lottery_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    #endregion

#region GuiDrinkBeer
    [PacketSequence(PacketOpcode.DRINK_BEER_INITIAL_REQ,true,true)]
    public void RequestDrinkBeerInitial()
    {
        Packet packet = new Packet();
        C2GS_DrinkBeer_Initial_Req req = new C2GS_DrinkBeer_Initial_Req();
        // An empty body asking for the initial drink state.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.DRINK_BEER_INITIAL_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    [PacketSequence(PacketOpcode.DRINK_BEER_REQ, true, true)]
    public void RequestDrinkBeer(int playerid, int beercount)
    {
        Packet packet = new Packet();
        C2GS_DrinkBeer_Req req = new C2GS_DrinkBeer_Req();
        // playerid is sent as guestId, paired with beerCount.
        req.guestId = playerid;
        req.beerCount = beercount;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.DRINK_BEER_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region 中国移动支付请求
    public void RequestPayConfirmOrder(string orderId, int payStatus,int roleId, int virtualAmount)
    {
        Packet packet = new Packet();
        Pay_Confirm_Order_Req req = new Pay_Confirm_Order_Req();

        // Four values are copied into the confirmation: order ID, pay status, role ID and virtual
        // amount, all as passed.
        req.orderId = orderId;
        req.payStatus = payStatus;
        req.roleId = roleId;
        req.virtualAmount = virtualAmount;

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.PAY_COMFIRM_ORDER_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

#endregion

#region China Mobile
    /// <summary>
    /// 请求游戏注册
    /// </summary>
    public void RequestChinaMobileRegister(string name,string password)
    {
        Packet packet = new Packet();

        C2LS_Account_Register_Req req = new C2LS_Account_Register_Req();
        // Registration and the login below go through MLSNetManager, like the other account-level
        // requests at the top of this class.
        req.accountName = name;
        req.password = password;

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.REGISTER_REQ;
        Singleton<Globals>.Instance.MLSNetManager.Send(packet);
    }

    /// <summary>
    /// 请求游戏登陆
    /// </summary>
    public void RequestChinaMobileLogin(string name, string password)
    {
        Packet packet = new Packet();

        C2LS_Account_Login_Req req = new C2LS_Account_Login_Req();
        // Name and password are placed in the request as passed.
        req.accountName = name;
        req.password = password;

        packet.m_object = req;
        packet.m_packetType = PacketOpcode.LOGIN_REQ;
        Singleton<Globals>.Instance.MLSNetManager.Send(packet);
    }
#endregion

#region Batch
    /// <summary>
    /// 批量强化信息
    /// </summary>
    public void RequestBatchReinforceInfo(int packType, int roleWarShipId, int serialNumber, NetManager.RevCallBack callback )
    {
        Packet packet = new Packet();
        Equipment_Batch_Reinforce_Info_Req req = new Equipment_Batch_Reinforce_Info_Req();

        // The equipment is named by pack type, warship ID and serial number; the info request and
        // the reinforce request below take the same three values.
        req.packType = packType;
        req.roleWarShipId = roleWarShipId;
        req.serialNumber = serialNumber;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.EQUIPMENT_BATCH_REINFORCE_INFO_REQ;
        // The callback is required here, not optional, and goes to Send with the packet.
        Singleton<Globals>.Instance.MGSNetManager.Send(packet, callback);
    }

    /// <summary>
    /// 批量强化
    /// </summary>
    public void RequestBatchReinforce(int packType, int roleWarShipId, int serialNumber, NetManager.RevCallBack callback)
    {
        Packet packet = new Packet();
        Equipment_Batch_Reinforce_Req req = new Equipment_Batch_Reinforce_Req();

        req.packType = packType;
        req.roleWarShipId = roleWarShipId;
        req.serialNumber = serialNumber;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.EQUIPMENT_BATCH_REINFORCE_REQ;
        // Same three fields and the same required callback as the info request, under the
        // reinforce opcode.
        Singleton<Globals>.Instance.MGSNetManager.Send(packet, callback);
    }
#endregion

#region Mail 
    public void C2GS_Mail_Get_List_Req()
    {
        // An empty body asking for the mail list.
        Packet packet = new Packet();
        C2GS_Mail_Get_List_Req req = new C2GS_Mail_Get_List_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.MAIL_GET_LIST_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    public void C2GS_Mail_Get_Content_Req( int mailId)
    {
        Packet packet = new Packet();
        C2GS_Mail_Get_Content_Req req = new C2GS_Mail_Get_Content_Req();
        // The mail is named by mailId; reading content and claiming the gift both use this field.
        req.mailId = mailId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.MAIL_GET_CONTENT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    public void C2GS_Mail_Receive_Gift_Req(int mailId)
    {
        Packet packet = new Packet();
        C2GS_Mail_Receive_Gift_Req req = new C2GS_Mail_Receive_Gift_Req();
        req.mailId = mailId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.MAIL_RECEIVE_GIFT_REQ;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region Code Exchange
    public void C2GS_Code_Exchange_Req(string code)
    {
        Packet packet = new Packet();
        C2GS_Code_Exchange_Req req = new C2GS_Code_Exchange_Req();
        // The code string is sent unchanged under C2GS_Code_Exchange.
        req.code = code;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.C2GS_Code_Exchange;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

#endregion

#region Activities
    public void C2GS_Activity_Get_List_Req(NetManager.RevCallBack callback)
    {
        Packet packet = new Packet();
        C2GS_Activity_Get_List_Req req = new C2GS_Activity_Get_List_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.ACTIVITY_GET_LIST_RES;
        // The activity requests in this region all take a required callback and pass it to Send.
        Singleton<Globals>.Instance.MGSNetManager.Send(packet, callback);
    }
    public void C2GS_Activity_Get_Content_Req(int activityId, NetManager.RevCallBack callback)
    {
        Packet packet = new Packet();
        C2GS_Activity_Get_Content_Req req = new C2GS_Activity_Get_Content_Req();
        // activityId picks which activity's content is asked for.
        req.activityId = activityId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.ACTIVITY_GET_CONTENT_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet, callback);
    }
    public void C2GS_Activity_Receive_Req(int activityItemId, NetManager.RevCallBack callback)
    {
        Packet packet = new Packet();
        C2GS_Activity_Receive_Req req = new C2GS_Activity_Receive_Req();
        // activityItemId picks the activity item to claim.
        req.activityItemId = activityItemId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.ACTIVITY_REVEIVE_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet, callback);
    }
#endregion

#region Explore Quest 
    public void Explore_Start_Req()
    {
        Packet packet = new Packet();
        Explore_Start_Req req = new Explore_Start_Req();
        // Starting, manual, skip, skip-cost and refresh explore requests send empty bodies.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Explore_Start_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void Explore_Manual_Req()
    {
        Packet packet = new Packet();
        Explore_Manual_Req req = new Explore_Manual_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Explore_Manual_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void Explore_Auto_Req(int startExploreId, int endExploreId)
    {
        // Logs the explore ID range before the request is built.
        Debug.Log("AutoExploration : from " + startExploreId  + " to "+ endExploreId);
        Packet packet = new Packet();
        Explore_Auto_Req req = new Explore_Auto_Req();
        req.startExploreId = startExploreId;
        // Both bounds are sent as passed; this method does not check that startExploreId is below
        // endExploreId.
        req.endExploreId = endExploreId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Explore_Auto_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void Explore_Skip_Req()
    {
        Packet packet = new Packet();
        Explore_Skip_Req req = new Explore_Skip_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Explore_Skip_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    public void Explore_Skip_Cost_Req()
    {
        Packet packet = new Packet();
        Explore_Skip_Cost_Req req = new Explore_Skip_Cost_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Explore_Skip_Cost_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
    public void Explore_Refresh_Req()
    {
        Packet packet = new Packet();
        Explore_Refresh_Req req = new Explore_Refresh_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.Explore_Refresh_Req;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }
#endregion

#region 大联盟突袭
    /// <summary>
    /// 请求突袭副本
    /// </summary>
    public void C2GS_UnionBattle_Contend_Req(int seatID)
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Contend_Req req = new C2GS_UnionBattle_Contend_Req();
        // seatID is sent as seasId, the same field RequestUnionBattle get-seas uses.
        req.seasId = seatID;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_CONTEND_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 获取上次活动玩家排名信息
    /// </summary>
    public void C2GS_UnionBattle_Get_History_Player_Top_Req()
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Get_History_Player_Top_Req req = new C2GS_UnionBattle_Get_History_Player_Top_Req();
        // The history, reward, seas-list, union-top and info requests in this region carry no
        // fields.
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_GET_HISTORY_PLAYER_TOP_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 获取上次活动军团排名信息
    /// </summary>
    public void C2GS_UnionBattle_Get_History_Union_Top_Req()
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Get_History_Union_Top_Req req = new C2GS_UnionBattle_Get_History_Union_Top_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_GET_HISTORY_UNION_TOP_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

    /// <summary>
    /// 领取突袭奖励
    /// </summary>
    public void C2GS_UnionBattle_Get_Reward_Req()
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Get_Reward_Req req = new C2GS_UnionBattle_Get_Reward_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_GET_REWARD_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);  
    }

    /// <summary>
    /// 获取对战副本
    /// </summary>
    public void C2GS_UnionBattle_Get_Seas_List_Req()
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Get_Seas_List_Req req = new C2GS_UnionBattle_Get_Seas_List_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_GET_SEAS_LIST_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);  
    }

    /// <summary>
    /// 获取副本信息
    /// </summary>
    public void C2GS_UnionBattle_Get_Seas_Req(int seasId)
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Get_Seas_Req req = new C2GS_UnionBattle_Get_Seas_Req();
        // The seas entry is named by seasId.
        req.seasId = seasId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_GET_SEAS__RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);  
    }

    /// <summary>
    /// 获取本次突袭军团信息
    /// </summary>
    public void C2GS_UnionBattle_Get_Union_Top_Req()
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Get_Union_Top_Req req = new C2GS_UnionBattle_Get_Union_Top_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_GET_UNION_TOP_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);  
    }

    /// <summary>
    /// 大联盟信息
    /// </summary>
    public void C2GS_UnionBattle_Info_Req()
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Info_Req req = new C2GS_UnionBattle_Info_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_INFO_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);  
    }

    /// <summary>
    /// 突袭Boss开始战斗
    /// </summary>
    public void C2GS_UnionBattle_Knockout_Contend_Req(int seatID, int againstId)
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Knockout_Contend_Req req = new C2GS_UnionBattle_Knockout_Contend_Req();
        req.seatId = seatID;
        // The knockout fight sends seatId and againstId; note that seatId here and seasId in the
        // contend request are separate fields.
        req.againstId = againstId;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_KNOCKOUT_CONTEND_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);  
    }

    /// <summary>
    /// 挑战关卡内BOSS
    /// </summary>
    public void C2GS_UnionBattle_Knockout_Get_Against_Req()
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Knockout_Get_Against_Req req = new C2GS_UnionBattle_Knockout_Get_Against_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_KNOCKOUT_GET_AGAINST_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);  
    }

    /// <summary>
    /// 获取正在战斗的突袭Boss
    /// </summary>
    public void C2GS_UnionBattle_Knockout_Get_Fighting_Req()
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Knockout_Get_Fighting_Req req = new C2GS_UnionBattle_Knockout_Get_Fighting_Req();
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_KNOCKOUT_GET_FIGHTING_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);  
    }

    /// <summary>
    /// 突袭活动退出
    /// </summary>
    public void C2GS_UnionBattle_Quit_Req(int quitType)
    {
        Packet packet = new Packet();
        C2GS_UnionBattle_Quit_Req req = new C2GS_UnionBattle_Quit_Req();
        // quitType is sent as passed.
        req.quitType = quitType;
        packet.m_object = req;
        packet.m_packetType = PacketOpcode.UNION_BATTLE_QUIT_RES;
        Singleton<Globals>.Instance.MGSNetManager.Send(packet);
    }

   /// <summary>
   /// 突袭活动领取奖励
   /// </summary>
    public void C2GS_UnionBattle_Receive_Reward_Req()
   {
       Packet packet = new Packet();
       C2GS_UnionBattle_Receive_Reward_Req req = new C2GS_UnionBattle_Receive_Reward_Req();
       // Claiming the union battle reward sends an empty body.
       packet.m_object = req;
       packet.m_packetType = PacketOpcode.UNION_BATTLE_RECEIVE_REWARD_RES;
       Singleton<Globals>.Instance.MGSNetManager.Send(packet);
   }
#endregion
}
