/*
 * Turns incoming byte streams into Packet objects and sends them to handlers found by reflection,
 * keyed by opcode. At construction it registers handlers from NetReceiver, sequenced opcodes from
 * NetSender, and a TypeModel for every type each generated serializer can read. HandlePacketStream
 * deserializes a stream into the type registered for its opcode, hides the radar scan for some
 * opcodes, and reports any errorCode other than 10000. Requests for sequenced opcodes wait in a
 * queue and their replies in a list, and Update releases one matching reply per call in request
 * order. Other replies go straight to HandlePacket.
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using ProtoBuf;
using ProtoBuf.Meta;

public class PacketManager : Singleton<PacketManager>
{
    /// <summary>
    /// Exposes the live handler map itself, so changes made through it affect dispatch.
    /// </summary>
    public  System.Collections.Generic.Dictionary<PacketOpcode, PacketHandler> Handlers {
        get{
            return _mPacketHandlers;
        }
    }

    public PacketHandler this[PacketOpcode id]
    {
        // Throws KeyNotFoundException for an opcode with no handler, unlike HandlePacket, which
        // only logs.
        get { return _mPacketHandlers[id]; }
        set { _mPacketHandlers[id] = value; }
    }

    /// <summary>
    /// Opcodes whose replies show error tips to the player when errorCode is not 10000; other
    /// opcodes only log the code and raise the teaching event. Only membership is tested, so an
    /// entry listed twice does no harm.
    /// </summary>
    private static readonly PacketOpcode[]   ShowErrorOpcode = 
    {    
        //进港保卫
        PacketOpcode.C2GS_ENTER_PORT_REQ,
            //变更版队长
         PacketOpcode.C2GS_WARSHIP_CHANGE_EQUIPMENT_REQ,//更换船舶的装备 1993
         PacketOpcode.C2GS_WARSHIP_CHANGE_GENERAL_REQ,  //更换船舶的将领 1994
        //ItemProto
        PacketOpcode.C2GS_BUY_ITEM,//购买道具 1795
        PacketOpcode.C2GS_USE_ITEM,//使用道具 1798
        //Pharmacy
        PacketOpcode.GENERAL_USE_PHARMACY_REQ,//使用制药 2815 

        //BagInfo
        PacketOpcode.C2GS_EXTEND_BAG_GRID, //扩充背包大小 1798

        //普通武将
         PacketOpcode.C2GS_CHANGE_GENERAL_EQUIP_REQ,//更换将领装备（打开界面需要返回结果） 2050     
         PacketOpcode.GENERAL_OPEN_EQUIPMENT_PACK_REQ, //请求将领装备背包 2051
        //临时背包
         PacketOpcode.C2GS_PICK_ITEM_TEMP_BAG,//临时背包拾取 1731
          //GeneralInfo
         PacketOpcode.GENERAL_RECRUIT_REQ,//招募武将 2305
        PacketOpcode.GENERAL_RECALL_REQ,  //召回武将 2307
         PacketOpcode.GENERAL_LEAVE_REQ, //请求离开 2327
          //ArenaInfo
         PacketOpcode.C2GS_ARENA_INFO_REQ, //打开战场 3588
        PacketOpcode.C2GS_ARENA_ADD_BATTLE_NUM_REQ,//购买战场次数 3586
        PacketOpcode.C2GS_ARENA_RANKING_TOP_REQ,//查看排行榜 3595
        PacketOpcode.C2GS_ARENA_BATTLE_LOG_REQ, //打开战报 3593

        PacketOpcode.C2GS_ARENA_REDUCE_CD_REQ,//减少战场CD 3587
        PacketOpcode.C2GS_ARENA_RANKING_REWARD_REQ,//查看排名奖励 3607
        //基建
        PacketOpcode.C2GS_TECHNOLOGY_GETTECHNOLOGY_REQ, //打开基建界面 2572

        //强化
        PacketOpcode.C2GS_EQUIPMENT_REINFORCE_REQ, PacketOpcode.EQUIPMENT_REINFORCE_CD_TIME, //强化装备 2555

        //上衣服
        PacketOpcode.C2GS_RECEIVE_INGOT_PACKAGE_REQ, //领取元宝2579
        //新服启航礼包
         PacketOpcode.GS2C_RANK_PACKAGE_SEND_RES, //2607

        //连续登陆
        PacketOpcode.C2GS_LOGIN_PACKAGE_LIST_REQ,//请求所有连续登陆礼包数据 2684
        PacketOpcode.C2GS_RECEIVE_LOGIN_PACKAGE_REQ, //领取连续登陆礼包 2581
        PacketOpcode.C2GS_RECEIVE_RANK_PACKAGE_REQ, //领取新服启航礼包 2612 
       //每日任务
         PacketOpcode.C2GS_TASKDAILY_ACCELERATE_REQ,//2722日常任务加速
        PacketOpcode.GS2C_TASKDAILY_COMPLETE_RES, // 2721日常任务加速结果
         PacketOpcode.C2GS_TASKDAILY_GETLIST_REQ, //2731日常任务列表
         PacketOpcode.C2GS_TASKDAILY_GETRANDOM_REQ,//2729随机日常任务
         PacketOpcode.C2GS_TASKDAILY_QUIT_REQ,//2719日常任务退出
         PacketOpcode.GS2C_TASKDAILY_CANCOMPLETE_RES, //2735日常任务能否刷新回复
        //加工作坊
         PacketOpcode.C2GS_FOSTER_START_REQ,//请求开始生产 3074

        //好友系统
         PacketOpcode.C2GS_Friend_Chat_Req,
        PacketOpcode.C2GS_NOTIFY_ADD_REQ,
         PacketOpcode.C2GS_INGOT_EXCHANGE_EXCHANGE_REQ,
        PacketOpcode.C2GS_INGOT_EXCHANGE_GET_EXCHANGE_INFO_REQ,
        //pk系统
          PacketOpcode.GS2C_Pk_Result_Res, //1417
         PacketOpcode.C2GS_Pk_Begin_Req,  //1423
         PacketOpcode.C2GS_Pk_Clear_CD_Req,
         PacketOpcode.C2GS_Player_Dock_Info_Req,
        ////挑战菌娟
         PacketOpcode.VIP_GET_INFO_LIST_REQ,
        PacketOpcode.VIP_GET_INFO_REQ,
        ////玩家信息
         PacketOpcode.VIP_GET_PLAYER_INFO_REQ,


        ////请求商城物品信息
         PacketOpcode.ITEMMALL_GET_GOODS_REQ,
        ////请求购买物品
         PacketOpcode.ITEMMALL_BUY_REQ,

        ////*** 支付相关
        //获取可支付物品列表
         PacketOpcode.PAY_GET_GOODS_REQ,

        //添加订单请求
         PacketOpcode.PAY_ADD_ORDER_REQ,//消息类型-3322
        //确认通知请求
         PacketOpcode.PAY_CONFIRM_NOTIFY_REQ, //消息类型-3324
        //获取订单请求
         PacketOpcode.PAY_GET_ORDER_REQ, //消息类型-3326
        //获取订单状态请求
         PacketOpcode.PAY_GET_STATUS_REQ, //消息类型-3328
        //获取丰游充值挡位
         PacketOpcode.PAY_GET_GFAN_STATUS_REQ,


        PacketOpcode.Ship_Blueprint_Engineer_Draw_Req,//战舰打造
        PacketOpcode.Ship_Blueprint_Engineer_Get_Cd_Time_Req,//战舰打造 CD时间请求
        PacketOpcode.Pack_General_Change_ArmySoul_Req, //请求修改武将战法

        //夺宝奇兵
          PacketOpcode.CS2G_OPEN_TREASURE_MAP_REQ,
        PacketOpcode.C2GS_TECHNOLOGY_OPERATE_REQ,
        PacketOpcode.C2GS_TECHNOLOGY_ACCELERATE_REQ,
        PacketOpcode.C2GS_ARENA_ADD_BATTLE_NUM_REQ,
        PacketOpcode.C2GS_ARENA_REDUCE_CD_REQ,
        PacketOpcode.CS2G_JUNHUN_GRUB_REQ, //掠夺

        ////////////////好友系统
        PacketOpcode.C2GS_Add_Friend_Req, //1425
        PacketOpcode.C2GS_Friend_List_Req,
        PacketOpcode.C2GS_Delete_Friend_Req,
        PacketOpcode.C2GS_Friend_Chat_Req,
        PacketOpcode.C2GS_Nearby_Friend_List_Req,
        ///////////////商店
        PacketOpcode.C2GS_BUY_OIL_INGOT,
        PacketOpcode.CS2G_BUY_TREASURE_MAP_REQ,

        //精英副本
         PacketOpcode.ELITE_COPY_REFRESH,

        //合金坊
         PacketOpcode.C2GS_FOSTER_MOD_REQ,
        //阵型
         PacketOpcode.C2GS_FORMATION_START_USING_REQ,
        PacketOpcode.C2GS_FORMATION_CHANGE_WARSHIP_REQ,
        
        //港口相关 
       PacketOpcode.PORT_CONTEND_BUY_COMMAND_RES,
        
        //日常任务
         PacketOpcode.C2GS_TASK_ACCEPT_REQ,
        PacketOpcode.C2GS_TASK_GETCOMPLETE_REQ,

        //玩家船坞信息 
         PacketOpcode.Player_Dock_Req,
        //船坞信箱
         PacketOpcode.Player_Dock_Chest_Get_Req,
        //获取船坞信箱数量
         PacketOpcode.Player_Dock_Chest_Num_Req,

        //保卫海防
         PacketOpcode.PORT_DEFENSE_GET_PORTS_RES,
        //护航相关开始

        //护航列表请求
         PacketOpcode.Protect_List_Req,
        //护航加膘
         PacketOpcode.Protect_Promote_Req,
         //护航举报
         PacketOpcode.Protect_Report_Req,
        //护航开始
         PacketOpcode.Protect_Start_Req,
        //护航结束
         PacketOpcode.Protect_End_Req,
        //自己护航状态
         PacketOpcode.Protect_OwnStatus_Req,
        //拦截护航
         PacketOpcode.Protect_Rob_Req,
        //护航界面拿奖励
         PacketOpcode.Protect_Reward_Req,
        //护航经费请求
         PacketOpcode.Protect_Promote_Money_Req,
        //护航查看
         PacketOpcode.Protect_Check_Req,
        ////护航相关结束

        //珍宝岛需要返回数据
         PacketOpcode.C2GS_TreasureIsland_Lottery_Req,

        //幻影怪船
         PacketOpcode.C2GS_ArmySoul_Create_Advanced_Map_Req,

        //装备批量强化
         PacketOpcode.EQUIPMENT_BATCH_REINFORCE_REQ,

        //请求打开邮箱
         PacketOpcode.MAIL_GET_LIST_REQ,   //请求邮件列表
         PacketOpcode.MAIL_GET_CONTENT_REQ,   //请求邮件详情
         PacketOpcode.MAIL_RECEIVE_GIFT_REQ,  //请求领取奖品

        //兑换码需要返回结果
         PacketOpcode.C2GS_Code_Exchange,
    };

    /// <summary>
    /// Raw opcode values compared as int; a reply with any of these opcodes hides GUIRadarScan once
    /// it deserializes to a non-null object.
    /// </summary>
    public static readonly int [] ShowHideRadarOpcode = 
    {
        5122,
        4102,
        4098,
        4866,
        4868,
        4870,
        4872,
        4871,
        8705,
        6145,
        5125,
        6913,
        11525,
        11527,
        10753,
        11528,
        13060,
        13061,
        13063,
        13059,
        13057,
        14082,
    };

    //PacketHandler
    protected Dictionary<PacketOpcode, PacketHandler>           _mPacketHandlers;
    /// <summary>
    /// Opcode to payload type, filled from PacketHandlerAttribute.HandlerType; a null entry means
    /// the opcode has no payload to deserialize.
    /// </summary>
    protected Dictionary<PacketOpcode, System.Type>             _mPacketReflections;

    //Seqenuce
    protected Queue<Packet>                                     _mRequestQueues;
    /// <summary>
    /// Replies for sequenced opcodes held until the matching request reaches the front of
    /// _mRequestQueues.
    /// </summary>
    protected List<Packet>                                      _mReceivePackets;
    /// <summary>
    /// Holds only opcodes marked sequenced, since RegisterPacketSequence adds just IsSequence
    /// entries; every value stored here is true.
    /// </summary>
    protected Dictionary<PacketOpcode, bool>                    _mSequencePackets;
	
	//Serializer Types
	protected Dictionary<System.Type, TypeModel> 		        dictSerializerReflections = new Dictionary<System.Type, TypeModel>();

    /// <summary>
    /// Handlers are registered before sequences and serializers, and these registrations are the
    /// only places the maps are filled at construction.
    /// </summary>
    public PacketManager()
    {
        _mRequestQueues = new Queue<Packet>();
        _mReceivePackets = new List<Packet>();
        _mSequencePackets = new Dictionary<PacketOpcode, bool>();

        _mPacketHandlers = new Dictionary<PacketOpcode, PacketHandler>();
        _mPacketReflections = new Dictionary<PacketOpcode, System.Type>();

        //注册PacketHandler
        RegisterPacketHandler(Singleton<NetReceiver>.Instance);

        //注册PacketSequence
        RegisterPacketSequence(NetSender.Instance);


        // Each generated serializer is created by reflection, so each needs a public parameterless
        // constructor and must derive from TypeModel or the cast yields null.
        TypeModel TmSerilaize1 = Activator.CreateInstance(typeof(MySerialize1)) as TypeModel;
        TypeModel TmSerilaize2 = Activator.CreateInstance(typeof(MySerialize2)) as TypeModel;
        TypeModel TmSerilaize3 = Activator.CreateInstance(typeof(MySerialize3)) as TypeModel;
        TypeModel TmSerilaize4 = Activator.CreateInstance(typeof(MySerialize4)) as TypeModel;
        TypeModel TmSerilaize5 = Activator.CreateInstance(typeof(MySerialize5)) as TypeModel;
        TypeModel TmSerilaize6 = Activator.CreateInstance(typeof(MySerialize6)) as TypeModel;
        TypeModel TmSerilaize7 = Activator.CreateInstance(typeof(MySerialize7)) as TypeModel;
        TypeModel TmSerilaize8 = Activator.CreateInstance(typeof(MySerialize8)) as TypeModel;
       
        // The order matters: when two serializers read the same type, the one registered first
        // keeps it.
        ReflectSerializerType(typeof(MySerialize1), TmSerilaize1);
        ReflectSerializerType(typeof(MySerialize2), TmSerilaize2);
        ReflectSerializerType(typeof(MySerialize3), TmSerilaize3);
        ReflectSerializerType(typeof(MySerialize4), TmSerilaize4);
        ReflectSerializerType(typeof(MySerialize5), TmSerilaize5);
        ReflectSerializerType(typeof(MySerialize6), TmSerilaize6);
        ReflectSerializerType(typeof(MySerialize7), TmSerilaize7);
        ReflectSerializerType(typeof(MySerialize8), TmSerilaize8);
	}

    public Packet HandlePacketStream(PacketOpcode opcode, Stream stm)
    {
        Type t = null;
        // There are three ways to get null: an opcode never registered, a registered opcode with
        // no payload type, or a payload type that no serializer reads.
        if (_mPacketReflections.TryGetValue(opcode,out t))
        {
            if (t == null)
                return null;
            else
            {
                TypeModel tm = GetSerializerType(t);
                object inst = null;
                   
                if (tm != null)
                {
                    try
                    {
                        inst = tm.Deserialize(stm, null, t);             
                    }
                    catch(System.Exception e)
                    {
                        // A deserialize failure is logged and not rethrown, so the method still
                        // returns a Packet whose payload is null.
                        Debug.LogError("Deserialize Error", e.ToString(), e.StackTrace);
                    }
                        
                    if(inst != null)
                    {  
                        if (Array.IndexOf(PacketManager.ShowHideRadarOpcode, (int)opcode) != -1)
                        {
                            GUIRadarScan.Hide();
                        }
                        // The errorCode property is found by reflection, so any payload type with
                        // a property of that name takes part; it must be an int, or the unboxing
                        // cast below throws.
                        PropertyInfo errorCodePropInfo = inst.GetType().GetProperty("errorCode");
                        if (errorCodePropInfo != null)
                        {
                            object value = null;
                            if ((value = errorCodePropInfo.GetValue(inst, null)) != null)
                            {
                                int errorCode = (int)value;

                                // 10000 is the only value not reported; any other code is logged,
                                // sent to the teaching manager, and shown as a tip only for
                                // opcodes in ShowErrorOpcode.
                                if (errorCode != 10000)
                                {
                                    Debug.LogWarning("ErrorCode:" + errorCode + " In Opcode:" + opcode);
                                    Singleton<Globals>.Instance.MTeachManager.NewErrorCodeEvent(errorCode);
                                    if (Array.IndexOf<PacketOpcode>(PacketManager.ShowErrorOpcode, opcode) != -1)
                                    {
                                        Singleton<Globals>.Instance.MGUIManager.ShowErrorTips(errorCode);
                                    }
                                }
                            }
                        }
                    }
                    return new Packet(opcode, inst);
                }
                else
                { 
                    return null;
                }
            }
        }
        else
        {
           return null;
        }
    }

    /// <summary>
    /// Calls the handler registered for the packet's opcode; an opcode with no handler is logged
    /// and dropped.
    /// </summary>
    public void HandlePacket(Packet packet)
    {
        PacketOpcode opcode = packet.m_packetType;

        PacketHandler handler = null;
        if (_mPacketHandlers.TryGetValue(opcode, out handler))
            handler.Handler(packet);
        else
            Debug.Log ("Do you forget add [PacketHandlerAttribute(id)], and the id is " + opcode);
    }


    /// <summary>
    /// Queues a request only if its opcode is sequenced and this same packet is not already queued;
    /// other requests are ignored here.
    /// </summary>
    public void RequestPacket(Packet packet)
    {
        bool sequence = false;
        if (_mSequencePackets.TryGetValue(packet.m_packetType, out sequence))
        {
            if (sequence && !_mRequestQueues.Contains(packet))
            {
                _mRequestQueues.Enqueue(packet);
            }
        }
    }

    /// <summary>
    /// A reply with a sequenced opcode waits in _mReceivePackets for Update, and every other reply
    /// is handled at once.
    /// </summary>
    public void ReceivePacket(Packet packet)
    {
        bool sequence = false;
        if (_mSequencePackets.TryGetValue(packet.m_packetType, out sequence)){
            if (sequence)
                _mReceivePackets.Add(packet);
            else
                HandlePacket(packet);
        }
        else
            HandlePacket(packet);
    }

    /// <summary>
    /// Copies the queue to an array and clears it before sending, so requests go out in order and
    /// the queue is empty afterwards, even if a send throws.
    /// </summary>
    public void SendCacheRequestQueue()
    {
        Packet[] packets = new Packet[_mRequestQueues.Count];
        _mRequestQueues.CopyTo(packets, 0);
        _mRequestQueues.Clear();
        foreach (Packet packet in packets)
        {
            Singleton<Globals>.Instance.MGSNetManager.Send(packet);
        }
    }

    /// <summary>
    /// Meant to be called repeatedly; each call looks only at the oldest queued request and handles
    /// at most one reply. For a queue [X, Y] with only Y's reply received, nothing happens until
    /// X's reply arrives.
    /// </summary>
    public void Update()
    {
        if (_mRequestQueues.Count == 0)
        {
            return;
        }
        Packet front = null;
        Packet requestPacket = _mRequestQueues.Peek();
        foreach (Packet p in _mReceivePackets)
        {
            if (p.m_packetType == requestPacket.m_packetType)
            {
                _mRequestQueues.Dequeue();
                front = p;
                // The break right after this removal is required, because changing the list ends
                // the foreach enumeration.
                _mReceivePackets.Remove(p);
                break;
            }
        }
        if (front != null)
        {
            HandlePacket(front);
        }
    }

    protected void AddReflectionsOfAsm( Assembly asm )
    {
    }
    
	/// <summary>
	/// Indexes every non-public static method with "Read" in its name by return type, so the
	/// serializer can later be found by payload type; the first model registered for a type keeps
	/// it.
	/// </summary>
	protected void ReflectSerializerType(Type type, TypeModel typeModel)
	{
		
		MethodInfo[] methods = type.GetMethods ( BindingFlags.NonPublic | BindingFlags.Static );
		foreach( MethodInfo mInfo in methods )
		{
			if(mInfo.Name.Contains("Read"))
			{
				System.Type returnType = mInfo.ReturnType;
				if( !dictSerializerReflections.ContainsKey(returnType))
				{
					dictSerializerReflections.Add(returnType,typeModel);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Returns null for a type that no registered serializer reads.
	/// </summary>
	public TypeModel GetSerializerType(System.Type type)
	{
		TypeModel typeModel = null;
		if (dictSerializerReflections.TryGetValue(type, out typeModel)){
			return typeModel;
		}
		return null;
	}
	/// <summary>
	/// Looks up the runtime type of obj, so a null argument throws before any lookup.
	/// </summary>
	public TypeModel GetSerializerType(System.Object obj)
	{
		return GetSerializerType(obj.GetType());
	}
	
    /// <summary>
    /// Records opcodes from PacketSequenceAttribute on public instance methods of obj. Only
    /// attributes with IsSequence true are added, and a duplicate opcode makes Add throw, which is
    /// rethrown with the method name.
    /// </summary>
    protected void RegisterPacketSequence(object obj)
    {
        MethodInfo[] methods = obj.GetType().GetMethods( BindingFlags.Public | BindingFlags.Instance );

        foreach ( MethodInfo mInfo in methods )
        {
            object[] objAttributes = mInfo.GetCustomAttributes(typeof(PacketSequenceAttribute), false);
            PacketSequenceAttribute[] attributes = objAttributes as PacketSequenceAttribute[];

            if ( attributes.Length == 0 )
            {
                continue;
            }

            try
            {
                foreach( PacketSequenceAttribute a in attributes )
                {
                    if( a.IsSequence )
                    _mSequencePackets.Add(a.PacketOpcodeID, a.IsSequence);
                }
            }
            catch (System.Exception ex)
            {
                string handler = obj.GetType().FullName + "." + mInfo.Name;

                throw new System.Exception("Unable to register sequence packet " + handler + ".\n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// Binds each public instance method of obj that carries PacketHandlerAttribute to a
    /// HandlePacketDelegate and registers it for every opcode on its attributes.
    /// </summary>
    protected void RegisterPacketHandler( object obj )
    {
        MethodInfo[] methods = obj.GetType().GetMethods( BindingFlags.Public | BindingFlags.Instance );

        foreach ( MethodInfo mInfo in methods )
        {
            object[] objAttributes = mInfo.GetCustomAttributes(typeof(PacketHandlerAttribute), false);
            PacketHandlerAttribute[] attributes = objAttributes as PacketHandlerAttribute[];

            if ( attributes.Length == 0 )
            {
                continue;
            }

            try
            {
                // Throws if the method's signature does not match HandlePacketDelegate; the catch
                // rethrows with the type and method name.
                HandlePacketDelegate fun = (HandlePacketDelegate)Delegate.CreateDelegate(typeof(HandlePacketDelegate), obj, mInfo);
                foreach (PacketHandlerAttribute a in attributes)
                {
                    if( a.PacketOpcodeID == PacketOpcode.C2GS_CHAT_CAMP_REQ ||
                    	a.PacketOpcodeID == PacketOpcode.C2GS_CHAT_FACTION_REQ )
                    {
                    	Debug.Log("it is mine want" );
                    }
                    // Register keeps an existing handler, but the Add below throws on a duplicate
                    // opcode, so an opcode can be claimed only once across all handler methods.
                    Register(a.PacketOpcodeID, fun);
                    _mPacketReflections.Add(a.PacketOpcodeID, a.HandlerType);
                }
            }
            catch (System.Exception ex)
            {
                string handler = obj.GetType().FullName + "." + mInfo.Name;

                throw new System.Exception("Unable to register PacketHandler " + handler + ".\n" + ex.Message);
            }
        }
    }

    /// <summary>
    /// The first non-null handler for an opcode wins, and later calls for it are ignored. A null
    /// delegate stores a null entry, which a later non-null delegate can still replace.
    /// </summary>
    private void Register(PacketOpcode id, HandlePacketDelegate fun)
    {
        if (_mPacketHandlers.ContainsKey(id) &&
        	_mPacketHandlers[id] != null)
        {
            return;
        }

        if ( fun != null )
        {
            _mPacketHandlers[id] = new PacketHandler(fun);
        }
        else
        {
            _mPacketHandlers[id] = null;
        }
    }
}
