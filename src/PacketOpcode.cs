/// <summary>
/// Maps the names of protocol messages to the integer opcodes exchanged between client and servers,
/// and a request and its reply usually share one value: LOGIN_PROOF_REQ and LOGIN_PROOF_RES are
/// both 2. C# allows several names per value, so an int read off the wire and cast to PacketOpcode
/// compares equal to every name that shares it. Enum.ToString on such a value may return any of
/// those names. A switch can hold only one case label per value. Every value is explicit, so the
/// order of members has no effect. Most groups start at a multiple of 256 plus one, as 4353 = 17 ×
/// 256 + 1, and count up from there.
/// </summary>
public enum PacketOpcode
{
	///Protocol_Client2LoginServer	[范围算法:OPCODE=CODE] 64

	///引用CS_Login	0
	///[dir:C→GS]
	LOGIN_CHALLENGE_REQ = 1,
	///[dir:GS→C]
	LOGIN_CHALLENGE_RES = 1,
	///[dir:C→GS]
	LOGIN_PROOF_REQ = 2,
	///[dir:GS→C]
	LOGIN_PROOF_RES = 2,
	///[dir:C→GS]
	CONFORM_SERVER_REQ = 3,
	///[dir:GS→C]
	CONFORM_SERVER_RES = 3,
	///[dir:C→GS]
	USER_BINDING_REQ = 4,
	///[dir:GS→C]
	USER_BINDING_RES = 4,
	///[dir:C→GS]
	USER_UNBINDING_REQ = 5,
	///[dir:GS→C]
	USER_UNBINDING_RES = 5,
	///[dir:C→GS]
	CHANNEL_AND_VERSION_REQ = 6,
	///[dir:GS→C]
	CHANNEL_AND_VERSION_RES = 6,
	///[dir:GS→C]
	VERIFY_SESSION_REQ = 7,
	///[dir:C→GS]
	VERIFY_SESSION_RES = 7,

	///Protocol_Client2GameServer	[范围算法:OPCODE=CODE] 3328

	///引用CS_CreatePlayer	3
	Check_Player_Name_Res = 4104,
	/// <summary>
	/// Check_Player_Name_Res and Check_Player_Name_Req are both 4104, so equality tests cannot tell
	/// them apart. 4104 = 4096 + 8, which sits past the login-game-server values 4098 to 4103 even
	/// though it is listed before the create-role pair at 4097.
	/// </summary>
	Check_Player_Name_Req = 4104,
	///C-->GS
	C2GS_CREATE_ROLE_REQ = 4097,
	///GS<--C
	GS2C_CREATE_ROLE_RES = 4097,

	///引用CS_LoginGameServer	4
	///C-->GS
	C2GS_LOGIN_GAME_SERVER_REQ = 4098,
	///GS<--C
	GS2C_LOGIN_GAME_SERVER_RES = 4098,
	///GS-->C
	GS2C_MULTIPLE_LOGIN = 4099,
	///GS2C
	GS2C_MANAGER_KICK_OUT = 4100,
	///C-->GS
	C2GS_RECONNECT_REQ = 4102,
	///GS2C
	GS2C_RECONNECT_RES = 4102,
	///C-->GS
	C2GS_HEARTBEAT_REQ = 4103,
	///GS2C
	GS2C_HEARTBEAT_RES = 4103,
	/// <summary>
	/// 257 is far below the 4097-based values around it. Because every member has an explicit
	/// value, its place in the list does not affect its number. It has no paired request name.
	/// </summary>
	GS2C_TEST_PALYER_INFO = 257,

	///引用CS_PlayerAttr	17
	///C-->GS
	C2GS_GENERAL_INFO_REQ = 4353,
	///GS<--C
	GS2C_GENERAL_INFO_RES = 4353,
	///C-->GS
	C2GS_RANK_INFO_REQ = 4354,
	///GS<--C
	GS2C_RANK_INFO_RES = 4354,
	///C-->GS
	C2GS_SKILL_CHANGE_INFO_REQ = 4355,
	///GS<--C
	GS2C_SKILL_CHANGE_INFO_RES = 4355,
	///C-->GS
	C2GS_CHANGE_GENERAL_EQUIP_REQ = 4356,
	///GS<--C
	GS2C_CHANGE_GENERAL_EQUIP_RES = 4356,
	/// <summary>
	/// 4357 has only this response name, so no request shares its value in this enum.
	/// </summary>
	GS2C_PLAYER_INFO_CHANGE_RES = 4357,
	/// <summary>
	/// Both GENERAL_OPEN_EQUIPMENT_PACK names are 4358, so a switch over PacketOpcode may list only
	/// one of them as a case label.
	/// </summary>
	GENERAL_OPEN_EQUIPMENT_PACK_REQ = 4358,
	GENERAL_OPEN_EQUIPMENT_PACK_RES = 4358,

	///引用CS_WarShip	34
	///C-->GS
	C2GS_WARSHIP_INFO_REQ = 4609,
	///GS<--C
	GS2C_WARSHIP_INFO_RES = 4609,
	///C-->GS
	C2GS_WARSHIP_EQUIPMENTS_REQ = 4610,
	///GS2C
	GS2C_WARSHIP_EQUIPMENTS_RES = 4610,
	///C-->GS
	C2GS_WARSHIP_CHANGE_EQUIPMENT_REQ = 4611,
	///GS2C
	GS2C_WARSHIP_CHANGE_EQUIPMENT_RES = 4611,
	///C-->GS
	C2GS_WARSHIP_CHANGE_GENERAL_REQ = 4612,
	///GS2C
	GS2C_WARSHIP_CHANGE_GENERAL_RES = 4612,
	/// <summary>
	/// SELL_ROLE_WARSHIP_REQ and _RES share 4613, the next value after the four warship pairs at
	/// 4609 to 4612.
	/// </summary>
	SELL_ROLE_WARSHIP_REQ = 4613,
	SELL_ROLE_WARSHIP_RES = 4613,

	///引用CS_FleetName	1
	///C-->GS
	C2GS_UPDATE_FLEET_NAME_REQ = 4101,
	///GS<--C
	GS2C_UPDATE_FLEET_NAME_RES = 4101,

	///引用CS_Shop	1
	///C-->GS
	C2GS_GET_SHOP_INFO = 4865,
	///GS<--C
	GS2C_GET_SHOP_INFO = 4865,

	///引用CS_ShopBuyItem	1
	///C-->GS
	C2GS_BUY_ITEM = 4866,
	///GS2C
	GS2C_BUY_ITEM = 4866,

	///引用CS_Bag	6
	///C-->GS
	C2GS_GET_BAG_INFO = 4867,
	///GS2C
	GS2C_GET_BAG_INFO = 4867,
	///C-->GS
	C2GS_SELL_ITEM = 4868,
	/// <summary>
	/// This name shares 4868 with C2GS_SELL_ITEM. Casting 4868 read from a packet gives one value
	/// that equals both names.
	/// </summary>
	GS2C_SELL_ITEM = 4868,
	///C-->GS
	C2GS_EXTEND_BAG_GRID = 4869,
	///GS2C
	GS2C_EXTEND_BAG_GRID = 4869,
	///C-->GS
	C2GS_USE_ITEM = 4870,
	///GS2C
	GS2C_USE_ITEM = 4870,
	///C-->GS
	C2GS_PICK_ITEM_TEMP_BAG = 4871,
	///GS2C
	GS2C_PICK_ITEM_TEMP_BAG = 4871,
	/// <summary>
	/// 4872 follows 4871 directly. No member in this enum has 4873 or 4874, so the clean-up-bag
	/// pair jumps to 4875.
	/// </summary>
	GENERAL_USE_PHARMACY_REQ = 4872,
	GENERAL_USE_PHARMACY_RES = 4872,
	///C-->GS
	C2GS_CLEAN_UP_BAG_REQ = 4875,
	///GS<--C
	GS2C_CLEAN_UP_BAG_RES = 4875,
	/// <summary>
	/// C2GS_BUY_OIL_INGOT and GS2C_BUY_OIL_INGOT share 4876. BUY_OIL_PRICE, two lines down, is the
	/// only name for 4877.
	/// </summary>
	C2GS_BUY_OIL_INGOT = 4876,
	GS2C_BUY_OIL_INGOT = 4876,
	BUY_OIL_PRICE = 4877,

	///引用CS_WarShipNormal	6
	///C-->GS
	C2GS_DOCTRINE_BATCH_REFRESH_REQ = 5123,
	///GS<--C
	GS2C_DOCTRINE_BATCH_REFRESH_RES = 5123,
	///C-->GS
	C2GS_DOCTRINE_REFRESH_REQ = 5124,
	///GS2C
	GS2C_DOCTRINE_REFRESH_RES = 5124,
	///C-->GS
	C2GS_DOCTRINE_REINFORCE_REQ = 5125,
	///GS2C
	GS2C_DOCTRINE_REINFORCE_RES = 5125,
	///C-->GS
	C2GS_WARSHIP_DOCTRINE_CHANGE_REQ = 5126,
	///GS2C
	GS2C_WARSHIP_DOCTRINE_CHANGE_RES = 5126,


	//引用CS_Equip	4
	///C-->GS
	C2GS_EQUIPMENT_REINFORCE_REQ = 5378,
	///GS<--C
	GS2C_EQUIPMENT_REINFORCE_RES = 5378,
	/// <summary>
	/// 5377 is lower than the 5378 pair listed just before it, which explicit values allow. With
	/// the batch values 5379 and 5380 near the end of the enum, 5377 to 5380 form one run.
	/// </summary>
	EQUIPMENT_REINFORCE_CD_TIME = 5377,


	///引用CS_AwardPackage	5
	///C-->GS
	C2GS_PACKAGE_LOGIN_CHECK_REQ = 5633,
	///GS<--C
	GS2C_PACKAGE_LOGIN_CHECK_RES = 5633,
	///C-->GS
	C2GS_RECEIVE_INGOT_PACKAGE_REQ = 5634,
	///GS2C
	GS2C_RECEIVE_INGOT_PACKAGE_RES = 5634,
	///C-->GS
	C2GS_LOGIN_PACKAGE_LIST_REQ = 5635,
	///GS2C
	GS2C_LOGIN_PACKAGE_LIST_RES = 5635,
	///C-->GS
	C2GS_RECEIVE_LOGIN_PACKAGE_REQ = 5636,
	///GS<--C
	GS2C_RECEIVE_LOGIN_PACKAGE_RES = 5636,
	///C-->GS
	C2GS_RECEIVE_RANK_PACKAGE_REQ = 5637,
	///GS<--C
	GS2C_RECEIVE_RANK_PACKAGE_RES = 5637,
	///GS2C
	GS2C_RANK_PACKAGE_SEND_RES = 5638,
	/// <summary>
	/// The gift names continue the award-package run after 5638. Each request/response pair shares
	/// 5639 or 5640, and GIFT_HAVE_NEW_RES alone holds 5641.
	/// </summary>
	GIFT_IS_HAS_REQ = 5639,
	GIFT_IS_HAS_RES = 5639,
	GIFT_RECEIVE_REQ = 5640,
	GIFT_RECEIVE_RES = 5640,
	GIFT_HAVE_NEW_RES = 5641,

	///引用CS_Grant	8
	///C-->GS
	C2GS_GRANT_GET_MONEY_REQ = 5889,
	///GS<--C
	GS2C_GRANT_GET_MONEY_RES = 5889,
	///C-->GS
	C2GS_GRANT_GET_OIL_REQ = 5890,
	///GS2C
	GS2C_GRANT_GET_OIL_RES = 5890,
	///C-->GS
	C2GS_GRANT_RECEIVE_MONEY_REQ = 5891,
	///GS2C
	GS2C_GRANT_RECEIVE_MONEY_RES = 5891,
	///C-->GS
	C2GS_GRANT_RECEIVE_OIL_REQ = 5892,
	///GS2C
	GS2C_GRANT_RECEIVE_OIL_RES = 5892,
	/// <summary>
	/// 5893 and 5894 exist only as GS2C names; no C2GS member shares either value.
	/// </summary>
	GS2C_GRANT_SEND_RES = 5893,
	GS2C_OFTEN_ADD_OIL_RES = 5894,

	///引用CS_Port	5
	///C-->GS
	C2GS_MAP_PORT_INFO_REQ = 6145,
	///GS<--C
	GS2C_MAP_PORT_INFO_RES = 6145,
	///C-->GS
	C2GS_FIGHT_PORT_INFO_REQ = 6146,
	///GS2C
	GS2C_FIGHT_PORT_INFO_RES = 6146,
	///C-->GS
	C2GS_PORT_INVERT_INFO_REQ = 6147,
	///GS2C
	GS2C_PORT_INVERT_INFO_RES = 6147,
	///C-->GS
	C2GS_PORT_INVERT_REQ = 6148,
	///GS2C
	GS2C_PORT_INVERT_RES = 6148,
	///C-->GS
	C2GS_ENTER_PORT_REQ = 6149,
	///GS2C
	GS2C_ENTER_PORT_RES = 6149,

	///引用CS_Copy	13
	///C-->GS
	C2GS_GET_COPY_LIST_REQ = 6401,
	///GS<--C
	GS2C_GET_COPY_LIST_RES = 6401,
	/// <summary>
	/// 6408 is listed between 6401 and 6402 but keeps its explicit value. That makes it the highest
	/// value in the copy group, above the drop response at 6407.
	/// </summary>
	ELITE_COPY_REFRESH = 6408,
	///C-->GS
	C2GS_ENTER_COPY_REQ = 6402,
	///GS2C
	GS2C_ENTER_COPY_RES = 6402,
	///C-->GS
	C2GS_FORCE_QUIT_COPY_REQ = 6403,
	/// <summary>
	/// 6403 has three names: C2GS_FORCE_QUIT_COPY_REQ, C2GS_QUIT_COPY_RES and GS2C_QUIT_COPY_RES.
	/// Enum.ToString on 6403 may return any of them, so a log or lookup keyed by name cannot show
	/// which one was meant.
	/// </summary>
	C2GS_QUIT_COPY_RES = 6403,
	GS2C_QUIT_COPY_RES = 6403,
	///C-->GS
	C2GS_RANDOM_COPY_CHEST_RES = 6404,
	/// <summary>
	/// Both names for 6404 end in _RES, including the one marked client to server above it. Only
	/// the value counts when a packet is matched.
	/// </summary>
	GS2C_RANDOM_COPY_CHEST_RES = 6404,
	///C-->GS
	C2GS_GET_SHIP_BLOOD_REQ = 6405,
	/// <summary>
	/// 6405 and 6406 each pair one C2GS request with one GS2C response.
	/// </summary>
	GS2C_GET_SHIP_BLOOD_RES = 6405,
	///C-->GS
	C2GS_ADD_SHIP_BLOOD_REQ = 6406,
	GS2C_ADD_SHIP_BLOOD_RES = 6406,
	/// <summary>
	/// The copy drop pair at 6407 has one name: RequestCopyDraps sends its request under it.
	/// </summary>
	GS2C_COPY_DROP_RES = 6407,

	///引用CS_Battle	1
	///C-->GS 
	C2GS_ENTER_BATTLE_REQ = 6657,
	///GS2C
	GS2C_ENTER_BATTLE_RES = 6657,

	///引用CS_Raid	5
	///C-->GS
	C2GS_RAID_ACCELERATE_REQ = 6913,
	///GS2C
	GS2C_RAID_ACCELERATE_RES = 6913,
	///C-->GS
	C2GS_RAID_GETRAID_REQ = 6914,
	///GS2C
	GS2C_RAID_GETRAID_RES = 6914,
	///C-->GS
	C2GS_RAID_ISSHOW_REQ = 6915,
	///GS2C
	GS2C_RAID_ISSHOW_RES = 6915,
	///C-->GS
	C2GS_RAID_START_REQ = 6916,
	///GS2C
	GS2C_RAID_START_RES = 6916,
	///C-->GS
	C2GS_RAID_STOP_REQ = 6917,
	///GS2C
	GS2C_RAID_STOP_RES = 6917,
	/// <summary>
	/// 6918 is the only name for its value. Unlike the raid pairs at 6913 to 6917, it has no GS2C
	/// partner.
	/// </summary>
	RAID_IMMEDIATELY_REQ = 6918,

	///引用CS_Task	7
	///C-->GS
	C2GS_TASK_ACCEPT_REQ = 7169,
	///GS2C
	GS2C_TASK_ACCEPT_RES = 7169,
	///C-->GS
	C2GS_TASK_GETCOMPLETE_REQ = 7170,
	///GS2C
	GS2C_TASK_GETCOMPLETE_RES = 7170,
	///C-->GS
	C2GS_TASK_GETCOMPLETED_REQ = 7171,
	///GS2C
	GS2C_TASK_GETCOMPLETED_RES = 7171,
	///C-->GS
	C2GS_TASK_GETRUNNING_REQ = 7172,
	///GS2C
	GS2C_TASK_GETRUNNING_RES = 7172,
	///C-->GS
	C2GS_TASK_GETACCEPT_REQ = 7173,
	///GS<--C
	GS2C_TASK_GETACCEPT_RES = 7173,
	/// <summary>
	/// 7174 and 7175 have only server-to-client names; no request name shares them.
	/// </summary>
	GS2C_TASK_KILL_NPC_NUMBER_RES = 7174,
	GS2C_Task_PASS_COPY_RES = 7175,

	///引用CS_Task_Daily	8	
	///C-->GS
	C2GS_TASKDAILY_ACCELERATE_REQ = 7425,
	///GS<--C
	GS2C_TASKDAILY_ACCELERATE_RES = 7425,
	///GS<--C
	GS2C_TASKDAILY_COMPLETE_RES = 7426,
	///C-->GS
	C2GS_TASKDAILY_COMPLETE_REQ = 7426,
	///C-->GS
	C2GS_TASKDAILY_GETLIST_REQ = 7427,
	///GS2C
	GS2C_TASKDAILY_GETLIST_RES = 7427,
	///C-->GS
	C2GS_TASKDAILY_GETRANDOM_REQ = 7428,
	///GS2C
	GS2C_TASKDAILY_GETRANDOM_RES = 7428,
	///C-->GS
	C2GS_TASKDAILY_GETRUNNING_REQ = 7429,
	///GS2C
	GS2C_TASKDAILY_GETRUNNING_RES = 7429,
	///C-->GS
	C2GS_TASKDAILY_QUIT_REQ = 7430,
	///GS<--C
	GS2C_TASKDAILY_QUIT_RES = 7430,
	/// <summary>
	/// 7431 has a single response name, while 7432 is shared by the C2GS and GS2C flush names on
	/// the next two lines.
	/// </summary>
	GS2C_TASKDAILY_CANCOMPLETE_RES = 7431,
	C2GS_TaskDaily_Flush_CanComplete_Req = 7432,
	GS2C_TaskDaily_Flush_CanComplete_Res = 7432,

	///引用CS_Technology	6
	///C-->GS
	C2GS_TECHNOLOGY_ACCELERATE_REQ = 7681,
	///GS<--C
	GS2C_TECHNOLOGY_ACCELERATE_RES = 7681,
	///C-->GS
	C2GS_TECHNOLOGY_GETTECHNOLOGY_REQ = 7682,
	///GS<--C
	GS2C_TECHNOLOGY_GETTECHNOLOGY_RES = 7682,
	///C-->GS
	C2GS_TECHNOLOGY_OPERATE_REQ = 7683,
	///GS<--C
	GS2C_TECHNOLOGY_OPERATE_RES = 7683,
	///C-->GS
	C2GS_TECHNOLOGY_RECOUNT_REQ = 7684,
	///GS2C
	GS2C_TECHNOLOGY_RECOUNT_RES = 7684,

	///引用CS_Formation	15
	///C-->GS
	C2GS_FORMATION_GETROLEFORMATIONLIST_REQ = 7937,
	///GS2C
	GS2C_FORMATION_GETROLEFORMATIONLIST_RES = 7937,
	///C-->GS
	C2GS_FORMATION_START_USING_REQ = 7938,
	///GS2C
	GS2C_FORMATION_START_USING_RES = 7938,
	///C-->GS
	C2GS_FORMATION_CHANGE_WARSHIP_REQ = 7939,
	///GS2C
	GS2C_FORMATION_CHANGE_WARSHIP_RES = 7939,
	/// <summary>
	/// 7940 is a response-only value that follows the three formation pairs at 7937 to 7939.
	/// </summary>
	GS2C_FORMATION_UPDATE_RES = 7940,

	///引用CS_HarborGeneral	6
	///C-->GS
	GENERAL_GET_HARBOR_GENERAL_REQ = 8193,
	///GS2C
	GENERAL_GET_HARBOR_GENERAL_RES = 8193,
	///C-->GS
	GENERAL_GET_RECUITED_REQ = 8194,
	///GS2C
	GENERAL_GET_RECUITED_RES = 8194,
	///C-->GS
	GENERAL_RECRUIT_REQ = 8195,
	///GS2C
	GENERAL_RECRUIT_RES = 8195,
	///C-->GS
	GENERAL_RECALL_REQ = 8196,
	///GS2C
	GENERAL_RECALL_RES = 8196,
	///C-->GS
	GENERAL_LEAVE_REQ = 8197,
	///GS2C
	GENERAL_LEAVE_RES = 8197,

	///引用CS_Foster	3
	///C-->GS
	C2GS_FOSTER_START_REQ = 8449,
	///GS<--C
	GS2C_FOSTER_CUR_ATTIBUTE_RES = 8449,
	///C-->GS
	C2GS_FOSTER_MOD_REQ = 8450,
	///GS<--C
	GS2C_FOSTER_NEXT_ATTIBUTE_RES = 8450,
	///C-->GS
	C2GS_FOSTER_SAVE_REQ = 8451,
	///GS<--C
	GS2C_FOSTER_RESULT_RES = 8451,

	///引用CS_Arena	13
	///C-->GS
	C2GS_ARENA_INFO_REQ = 8705,
	///GS2C
	GS2C_ARENA_INFO_RES = 8705,
	///C-->GS
	C2GS_ARENA_ADD_BATTLE_NUM_REQ = 8706,
	///GS2C
	GS2C_ARENA_ADD_BATTLE_NUM_RES = 8706,
	///C-->GS
	C2GS_ARENA_RANKING_TOP_REQ = 8707,
	///GS2C
	GS2C_ARENA_RANKING_TOP_RES = 8707,
	///C-->GS
	C2GS_ARENA_BATTLE_LOG_REQ = 8708,
	///GS2C
	GS2C_ARENA_BATTLE_LOG_RES = 8708,
	///C-->GS
	C2GS_ARENA_REDUCE_CD_REQ = 8709,
	///GS2C
	GS2C_ARENA_REDUCE_CD_RES = 8709,
	///C-->GS
	C2GS_ARENA_RANKING_REWARD_REQ = 8710,
	///GS2C
	GS2C_ARENA_RANKING_REWARD_RES = 8710,
	///C-->GS
	C2GS_ARENA_REWARD_RECEIVE_CHECK_REQ = 8711,
	///GS2C
	GS2C_ARENA_REWARD_RECEIVE_CHECK_RES = 8711,
	///GS<--C
	GS2C_Arena_Attacked_Log_Res = 8712,//被攻击记录
	///C-->GS
	ARENA_BATTLE_LOG_VIEW_REQ = 8713,//查看战报信息
	///GS2C
	ARENA_BATTLE_LOG_VIEW_RES = 8713,//查看战报信息

	///引用CS_Beginners	2
	///C-->GS
	C2GS_PLAYER_BEGINNERS_REQ = 8961,
	///GS<--C
	GS2C_PLAYER_BEGINNERS_RES = 8961,
	///C-->GS
	C2GS_PLAYER_BEGINNER_FINISH_REQ = 8962,
	///GS<--C
	GS2C_PLAYER_BEGINNER_FINISH_RES = 8962,
	///C-->GS
	C2GS_Battle_Log_View_All_Req = 8964,
	///GS2C
	GS2C_Battle_Log_View_All_Res = 8964,

	///引用CS_Repeate	3
	GS2C_REQUEST_REPEATE_RES = 9217,

	///引用CS_Recharge	2
	///C-->GS
	C2GS_RECHARGE_ADD_REQ = 9473,
	///GS2C
	GS2C_RECHARGE_ADD_RES = 9473,
	///C-->GS
	C2GS_RECHARGE_UPDATE_STATE_REQ = 9474,
	///GS2C
	GS2C_RECHARGE_UPDATE_STATE_RES = 9474,

	///引用CS_CrashInfo	2
	///C-->GS
	C2GS_STATISTICS_CLIENT_REQ = 9729,
	///GS2C
	GS2C_STATISTICS_CLIENT_RES = 9729,
	///C-->GS
	C2GS_PLAYER_FEED_BACK_REQ = 9730,
	///GS2C
	GS2C_PLAYER_FEED_BACK_RES = 9730,

	///引用CS_Notify	2
	///C-->GS
	C2GS_NOTIFY_ADD_REQ = 9985,
	///GS2C
	GS2C_NOTIFY_ADD_RES = 9985,
	///GS2C
	GS2C_NOTIFY_SEND_RES = 9986,
	///GS<--C
	GS2C_Notify_System_Send_Res = 9987,
	///C-->GS
	C2GS_CHAT_CAMP_REQ = 9988,
	///GS<--C
	GS2C_CHAT_CAMP_RES = 9988,
	///C-->GS
	C2GS_CHAT_FACTION_REQ = 9989,
	///GS2C
	GS2C_CHAT_FACTION_RES = 9989,
	/// <summary>
	/// 9990 has only this name. 9991 below has two names that both end in _STATUS_RES, one of them
	/// with the C2GS prefix.
	/// </summary>
	GS2C_CHAT_CAMP_STATUS_RES = 9990,
	///C-->GS
	C2GS_CHAT_FACTION_STATUS_RES = 9991,
	///GS2C
	GS2C_CHAT_FACTION_STATUS_RES = 9991,

	///引用CS_PortDefence	16
	PORT_DEFENSE_BATTLE_TEAM_RES = 10247,
	/// <summary>
	/// Every port-defense value from 10247 to 10263 has only a _RES name. Code that sends one of
	/// these opcodes through this enum has to use that same _RES name.
	/// </summary>
	PORT_DEFENSE_BUY_INSPIRE_RES = 10248,
	PORT_DEFENSE_CREATE_TEAM_RES = 10249,
	PORT_DEFENSE_DELETE_MEMBER_RES = 10250,
	PORT_DEFENSE_ENTER_RES = 10251,
	PORT_DEFENSE_ENTER_TEAM_RES = 10252,
	PORT_DEFENSE_EXIT_RES = 10253,
	PORT_DEFENSE_EXIT_TEAM_RES = 10254,
	PORT_DEFENSE_GET_PORTS_RES = 10255,
	PORT_DEFENSE_GET_TEAMS_RES = 10256,
	PORT_DEFENSE_ISBEGIN_RES = 10257,
	PORT_DEFENSE_NOTIFY_BATTLE_RESULT_RES = 10258,
	PORT_DEFENSE_NOTIFY_CLOSE_RES = 10259,
	PORT_DEFENSE_NOTIFY_MEMBER_STATUS_RES = 10260,
	PORT_DEFENSE_NOTIFY_OPEN_RES = 10261,
	PORT_DEFENSE_NOTIFY_TEAM_STATUS_RES = 10262,
	PORT_DEFENSE_NOTIFY_BATTLE_OPEN_RES = 10263,

	///引用CS_Treasure	10(预先分配20)
	///C-->GS
	CS2G_BUY_TREASURE_MAP_REQ = 10497,
	///GS2C
	GS2C_BUY_TREASURE_MAP_RES = 10497,
	/// <summary>
	/// The treasure group prefixes its requests with CS2G_. CS2G_JUNHUN_ONEKEY_SWALLOW_REQ shares
	/// 10498 with the GS2C response below it.
	/// </summary>
	CS2G_JUNHUN_ONEKEY_SWALLOW_REQ = 10498,
	///GS2C
	GS2C_JUNHUN_ONEKEY_SWALLOW_RES = 10498,
	///C-->GS
	CS2G_OPEN_TREASURE_MAP_REQ = 10499,
	///GS2C
	GS2C_OPEN_TREASURE_MAP_RES = 10499,
	/// <summary>
	/// Both Pack_General_Change_ArmySoul names are 10500, placed between the open-treasure-map pair
	/// at 10499 and the bag-info pair at 10501.
	/// </summary>
	Pack_General_Change_ArmySoul_Req = 10500,
	Pack_General_Change_ArmySoul_Res = 10500,
	///C-->GS
	CS2G_JUNHUN_GET_BAG_INFO_REQ = 10501,
	///GS<--C
	GS2C_JUNHUN_GET_BAG_INFO_RES = 10501,
	///C-->GS
	CS2G_JUNHUN_GET_GENERAL_INFO_REQ = 10502,
	///GS2C
	GS2C_JUNHUN_GET_GENERAL_INFO_RES = 10502,
	///C-->GS
	CS2G_JUNHUN_GET_SYSTEM_PROMPT_REQ = 10503,
	///GS2C
	GS2C_JUNHUN_GET_SYSTEM_PROMPT_RES = 10503,
	///C-->GS
	CS2G_JUNHUN_GET_OPERATE_DATA_REQ = 10504,
	///GS2C
	GS2C_JUNHUN_GET_OPERATE_DATA_RES = 10504,
	///C-->GS
	CS2G_JUNHUN_GRUB_REQ = 10505,
	///GS2C
	GS2C_JUNHUN_GRUB_RES = 10505,
	///C-->GS
	CS2G_JUNHUN_SWALLOW_REQ = 10506,
	///GS2C
	GS2C_JUNHUN_SWALLOW_RES = 10506,
	///C-->GS
	CS2G_JUNHUN_UNINSTALL_EQUIP_REQ = 10507,
	///GS2C
	GS2C_JUNHUN_UNINSTALL_EQUIP_RES = 10507,
	/// <summary>
	/// 10507 already belongs to the JUNHUN_UNINSTALL_EQUIP pair above, so four names share it. A
	/// switch over PacketOpcode can hold only one case for 10507, and a handler keyed by value
	/// receives the packets of both features under the same opcode.
	/// </summary>
	C2GS_ArmySoul_Batch_Grub_Req = 10507,
	GS2C_ArmySoul_Batch_Grub_Res = 10507,
	/// <summary>
	/// 10508 and 10509 each carry one C2GS name and one GS2C name, extending the run past 10507
	/// with no further shared values.
	/// </summary>
	C2GS_ArmySoul_Create_Advanced_Map_Req = 10508,
	GS2C_ArmySoul_Create_Advanced_Map_Res = 10508,
	C2GS_ArmySoul_Get_Batch_Grub_Info_Req = 10509,
	GS2C_ArmySoul_Get_Batch_Grub_Info_Res = 10509,

	///引用CS_Vip	3
	VIP_GET_INFO_REQ = 11777,
	/// <summary>
	/// The VIP names pair up on 11777 to 11779, one request and one response per value, without
	/// direction prefixes.
	/// </summary>
	VIP_GET_INFO_RES = 11777,
	VIP_GET_PLAYER_INFO_REQ = 11778,
	VIP_GET_PLAYER_INFO_RES = 11778,
	VIP_GET_INFO_LIST_REQ = 11779,
	VIP_GET_INFO_LIST_RES = 11779,

	///引用CS_Pay	8
	PAY_ADD_ORDER_REQ = 12289,
	/// <summary>
	/// Each pay pair from 12289 to 12294 shares a single value.
	/// </summary>
	PAY_ADD_ORDER_RES = 12289,
	PAY_CONFIRM_NOTIFY_REQ = 12290,
	PAY_CONFIRM_NOTIFY_RES = 12290,
	PAY_GET_GOODS_REQ = 12291,
	PAY_GET_GOODS_RES = 12291,
	PAY_GET_ORDER_REQ = 12292,
	PAY_GET_ORDER_RES = 12292,
	PAY_GET_STATUS_REQ = 12293,
	PAY_GET_STATUS_RES = 12293,
	PAY_GET_GFAN_STATUS_REQ = 12294,
	PAY_GET_GFAN_STATUS_RES = 12294,
	/// <summary>
	/// 12296 is listed before 12295. Each of these two values has a single name, so neither has a
	/// paired request or response in this enum.
	/// </summary>
	PAY_COMFIRM_ORDER_REQ = 12296,
	PAY_ND_SEND_STATUS_RES = 12295,

	///引用CS_Mall	2
    ITEMMALL_GET_GOODS_REQ = 12545,
    /// <summary>
    /// The mall request and response names share 12545 and 12546 in turn.
    /// </summary>
    ITEMMALL_GET_GOODS_RES = 12545,
    ITEMMALL_BUY_REQ = 12546,
    ITEMMALL_BUY_RES = 12546,

	///引用CS_Gm	6
	GS2C_GM_GENERAL_MODIFY_VALUE = 16641,
	/// <summary>
	/// The GM values 16641 to 16646 have only GS2C names and no request partners.
	/// </summary>
	GS2C_GM_PLAYER_MODIFY_VALUE = 16642,
	GS2C_GM_ITEM_ADD = 16643,
	GS2C_GM_ITEM_DELETE = 16644,
	GS2C_GM_TASK_COMPLETE = 16645,
	GS2C_GM_TECHNOLOGY_COMPLETE = 16646,

	///引用CS_Friend	6
	C2GS_Add_Friend_Req = 10753,
	/// <summary>
	/// The friend values 10753 to 10758 come after the GM block even though they are lower, which
	/// explicit values permit. Only 10758 has a single name.
	/// </summary>
	GS2C_Add_Friend_Res = 10753,
	C2GS_Friend_List_Req = 10754,
	GS2C_Friend_List_Res = 10754,
	C2GS_Delete_Friend_Req = 10755,
	GS2C_Delete_Friend_Res = 10755,
	C2GS_Friend_Chat_Req = 10756,
	GS2C_Friend_Chat_Res = 10756,
	C2GS_Nearby_Friend_List_Req = 10757,
	GS2C_Nearby_Friend_List_Res = 10757,
	GS2C_Friend_Chat_Notify_Res = 10758,


	///引用SC_Faction	35
	///C-->GS
	FACTION_GET_ALL_FACTION_REQ = 13825,
	///GS2C
	FACTION_GET_ALL_FACTION_RES = 13825,
	///C-->GS
	FACTION_CREATE_REQ = 13826,
	///GS2C
	FACTION_CREATE_RES = 13826,
	///C-->GS
	FACTION_DISMISS_REQ = 13827,
	///GS2C
	FACTION_DISMISS_RES = 13827,
	///C-->GS
	FACTION_MEMBER_INFO_REQ = 13828,
	///GS2C
	FACTION_MEMBER_INFO_RES = 13828,
	///C-->GS
	FACTION_GET_ALL_MEMBER_REQ = 13829,
	///GS2C
	FACTION_GET_ALL_MEMBER_RES = 13829,
	///C-->GS
	FACTION_TRANSFER_PRESIDENT_REQ = 13830,
	///GS2C
	FACTION_TRANSFER_PRESIDENT_RES = 13830,
	///C-->GS
	FACTION_EXPEL_MEMBER_REQ = 13831,
	///GS2C
	FACTION_EXPEL_MEMBER_RES = 13831,
	///C-->GS
	FACTION_GET_ALL_APPLY_REQ = 13832,
	///GS2C
	FACTION_GET_ALL_APPLY_RES = 13832,
	///C-->GS
	FACTION_IS_APPROVE_REQ = 13833,
	///GS2C
	FACTION_IS_APPROVE_RES = 13833,
	///C-->GS
	FACTION_WRITE_BULLETIN_REQ = 13834,
	///GS2C
	FACTION_WRITE_BULLETIN_RES = 13834,
	///C-->GS
	FACTION_VIEW_BULLETIN_REQ = 13835,
	///GS2C
	FACTION_VIEW_BULLETIN_RES = 13835,
	///C-->GS
	FACTION_APPLY_ADD_REQ = 13836,
	/// <summary>
	/// The faction pairs run without a gap from 13825 to 13843, and each value carries one _REQ
	/// name and one _RES name.
	/// </summary>
	FACTION_APPLY_ADD_RES = 13836,
	///C-->GS
	FACTION_QUIT_REQ = 13837,
	FACTION_QUIT_RES = 13837,
	///C-->GS
	FACTION_VIEW_CONTRIBUTION_LOGS_REQ = 13838,
	///GS2C
	FACTION_VIEW_CONTRIBUTION_LOGS_RES = 13838,
	///C-->GS
	FACTION_DONATE_DAILY_INFO_REQ = 13839,
	///GS2C
	FACTION_DONATE_DAILY_INFO_RES = 13839,
	///C-->GS
	FACTION_DONATE_REQ = 13840,
	///GS2C
	FACTION_DONATE_RES = 13840,
	///C-->GS
	FACTION_CASTING_GUNS_DAILY_INFO_REQ = 13841,
	///GS2C
	FACTION_CASTING_GUNS_DAILY_INFO_RES = 13841,
	///C-->GS
	FACTION_CASTING_GUNS_REQ = 13842,
	///GS2C
	FACTION_CASTING_GUNS_RES = 13842,
	///C-->GS
	FACTION_CASTING_GUNS_RESULT_REQ = 13843,
	///GS2C
	FACTION_CASTING_GUNS_RESULT_RES = 13843,

	///引用CS_PartyBattle	2
	///C-->GS
	DRINK_BEER_INITIAL_REQ = 14083,
	///C-->GS
	DRINK_BEER_REQ = 14084,
	///GS2C
	DRINK_BEER_INITIAL_RES = 14083,
	///GS2C
	DRINK_BEER_RES = 14084,

	///引用CS_Boss	12
	BOSS_BATTLE_CONTEND_RES = 14593,
	/// <summary>
	/// In the boss group each _RES name comes before its _REQ. Both carry the same value, so the
	/// order changes nothing when matching.
	/// </summary>
	BOSS_BATTLE_CONTEND_REQ = 14593,
	BOSS_BATTLE_CLEAR_CD_RES = 14594,
	BOSS_BATTLE_CLEAR_CD_REQ = 14594,
	BOSS_BATTLE_GET_HISTORY_PLAYER_TOP_RES = 14595,
	BOSS_BATTLE_GET_HISTORY_PLAYER_TOP_REQ = 14595,
	BOSS_BATTLE_GET_PLAYER_TOP_RES = 14596,
	BOSS_BATTLE_GET_PLAYER_TOP_REQ = 14596,
	BOSS_BATTLE_GET_REWARD_RES = 14597,
	BOSS_BATTLE_GET_REWARD_REQ = 14597,
	BOSS_BATTLE_INFO_RES = 14598,
	BOSS_BATTLE_INFO_REQ = 14598,
	BOSS_BATTLE_RECEIVE_REWARD_RES = 14599,
	BOSS_BATTLE_RECEIVE_REWARD_REQ = 14599,
	BOSS_BATTLE_DESCRIPTION_RES = 14600,
	BOSS_BATTLE_DESCRIPTION_REQ = 14600,
	BOSS_BATTLE_GET_FIGHTING_RES = 14601,
	BOSS_BATTLE_GET_FIGHTING_REQ = 14601,
	BOSS_BATTLE_QUIT_FIGHTING_RES = 14602,
	BOSS_BATTLE_QUIT_FIGHTING_REQ = 14602,
	//偷袭主动和偷袭通知，pk求败相同
	BOSS_BATTLE_NOTIFY_START_RES = 14603,
	/// <summary>
	/// 14603 to 14605 are notify values with response names only and no requests.
	/// </summary>
	BOSS_BATTLE_NOTIFY_END_RES = 14604,
	BOSS_BATTLE_NOTIFY_FIGHTING_RES = 14605,

	///引用CS_Ingot_Exchange	3
	///C-->GS
	C2GS_INGOT_EXCHANGE_IS_EXCHANGE_REQ = 11009,
	///GS2C
	GS2C_INGOT_EXCHANGE_IS_EXCHANGE_Res = 11009,
	///C-->GS
	C2GS_INGOT_EXCHANGE_GET_EXCHANGE_INFO_REQ = 11010,
	///GS2C
	GS2C_INGOT_EXCHANGE_GET_EXCHANGE_INFO_RRS = 11010,
	///C-->GS
	C2GS_INGOT_EXCHANGE_EXCHANGE_REQ = 11011,
	///GS2C
	GS2C_INGOT_EXCHANGE_EXCHANGE_RES = 11011,

	///引用CS_PortContend	12
	PORT_CONTEND_BUY_COMMAND_RES = 11265,
	/// <summary>
	/// As with port defense, the port-contend values 11265 to 11277 exist only as _RES names.
	/// </summary>
	PORT_CONTEND_BUY_INSPIRE_RES = 11266,
	PORT_CONTEND_ENTER_RES = 11267,
	PORT_CONTEND_EXIT_RES = 11268,
	PORT_CONTEND_GET_CONTEND_REWARD_RES = 11269,
	PORT_CONTEND_ISBEGIN_RES = 11270,
	PORT_CONTEND_RECEIVE_REWARD_RES = 11271,
	PORT_CONTEND_START_BATTLE_RES = 11272,
	PORT_CONTEND_STOP_BATTLE_RES = 11273,
	PORT_CONTEND_OPEN_NOTIFY_RES = 11274,
	PORT_CONTEND_BATTLE_NOTIFY_RES = 11275,
	PORT_CONTEND_CONTEND_NOTIFY_RES = 11276,
	PORT_CONTEND_CONTEND_REWARD_NOTIFY_RES = 11277,

	///引用CS_RankList	2
	///C-->GS
	C2GS_Rank_List_Req = 12033,
	///GS<--C
	GS2C_Rank_List_Res = 12033,
	///C-->GS
	C2GS_Information_Req = 12034,
	///GS2C
	GS2C_Information_Res = 12034,

	///引用CS_Pk	4
	///C-->GS
	C2GS_Player_Dock_Info_Req = 11521,
	///GS<--C
	GS2C_Player_Dock_Res = 11521,
	///C-->GS
	C2GS_Pk_Begin_Req = 11522,
	///GS2C
	GS2C_Pk_Begin_Res = 11522,
	///C-->GS
	C2GS_Pk_Clear_CD_Req = 11523,
	///GS2C
	GS2C_Pk_Clear_CD_Res = 11523,
	/// <summary>
	/// 11524 has only a GS2C name; the Player_Dock pairs later in the enum resume at 11525.
	/// </summary>
	GS2C_Pk_Result_Res = 11524,

	///引用Server_CrossMsg	6
	G2CS_SEND_ITEM_PACK = 16897,
	/// <summary>
	/// The G2CS values 16897 to 16900 each have a single name. Send_Show_Item_Info at 16902 sits
	/// near them further down, and no member holds 16901.
	/// </summary>
	G2CS_SEND_PLAYER_ROLE = 16898,
	G2CS_SEND_ROLE_GENERAL = 16899,
	G2CS_SEND_ROLE_WARSHIP = 16900,
	/// 客户端请求领取蓝图工程师兑换 服务器返回信息为 GS2C_Ship_Blueprint_Engineer_Draw_Res
	Ship_Blueprint_Engineer_Draw_Req = 5122,
	///服务器返回 用于告诉客户端 领取蓝图的结果
	Ship_Blueprint_Engineer_Draw_Res = 5122,
	///客户端请求可以兑换的蓝图CD时间 服务器返回信息为 GS2C_Ship_Blueprint_Engineer_Get_Cd_Time_Res
	Ship_Blueprint_Engineer_Get_Cd_Time_Req = 5121,
	///服务器返回 用于 发送可以兑换的蓝图数据
	Ship_Blueprint_Engineer_Get_Cd_Time_Res = 5121,
	/// <summary>
	/// The Player_Dock pairs continue the Pk run from 11525 to 11528, each value shared by a _Req
	/// name and a _Res name.
	/// </summary>
	Player_Dock_Req = 11525,
	Player_Dock_Res = 11525,
	Player_Dock_Chest_Num_Req = 11526,
	Player_Dock_Chest_Num_Res = 11526,
	Player_Dock_Chest_Get_Req = 11527,
	Player_Dock_Chest_Get_Res = 11527,
	Player_Short_Info_Req = 11528,
	Player_Short_Info_Res = 11528,
	/// 客户端请求佣兵导师栏内容列表
	C2GS_BulletinBoard_Get_List_Req = 12801,
	/// 服务器返回佣兵导师栏内容列表
	GS2C_BulletinBoard_Get_List_Res = 12801,

	/// 武魂保护面板
	Protect_List_Req = 13057,
	/// <summary>
	/// The Protect pairs take 13057 to 13065 in turn, one _Req name and one _Res name per value.
	/// </summary>
	Protect_List_Res = 13057,
	Protect_Promote_Req = 13058,
	Protect_Promote_Res = 13058,
	Protect_Report_Req = 13059,
	Protect_Report_Res = 13059,
	Protect_Start_Req = 13060,
	Protect_Start_Res = 13060,
	Protect_End_Req = 13061,
	Protect_End_Res = 13061,
	Protect_OwnStatus_Req = 13062,
	Protect_OwnStatus_Res = 13062,
	Protect_Rob_Req = 13063,
	Protect_Rob_Res = 13063,
	Protect_Reward_Req = 13064,
	Protect_Reward_Res = 13064,
	Protect_Promote_Money_Req = 13065,
	Protect_Promote_Money_Res = 13065,
    /// <summary>
    /// Protect_Check jumps to 13072; no member in this enum has 13066 to 13071.
    /// </summary>
    Protect_Check_Req = 13072,
    Protect_Check_Res = 13072,

	/// 探险任务开始
	Explore_Start_Req = 13313,
	/// 探险任务手动
	Explore_Manual_Req = 13314,
	/// 探险任务自动
	Explore_Auto_Req = 13315,
	/// 探险任务跳过
	Explore_Skip_Req = 13316,
	/// 刷新炼金石
	Explore_Refresh_Req = 13317,
	/// <summary>
	/// 13318 follows the commented explore requests at 13313 to 13317. The explore group has no
	/// response names at all.
	/// </summary>
	Explore_Skip_Cost_Req = 13318,

	/// <summary>
	/// The union-battle values 14337 to 14356 have only _RES names, with no gaps.
	/// </summary>
	UNION_BATTLE_CONTEND_RES = 14337,
	UNION_BATTLE_GET_HISTORY_PLAYER_TOP_RES = 14338,
	UNION_BATTLE_GET_HISTORY_UNION_TOP_RES = 14339,
	UNION_BATTLE_GET_REWARD_RES = 14340,
	UNION_BATTLE_GET_SEAS_LIST_RES = 14341,
	UNION_BATTLE_GET_SEAS__RES = 14342,
	UNION_BATTLE_GET_UNION_TOP_RES = 14343,
	UNION_BATTLE_INFO_RES = 14344,
	UNION_BATTLE_KNOCKOUT_GET_AGAINST_RES = 14345,
	UNION_BATTLE_KNOCKOUT_GET_FIGHTING_RES = 14346,
	UNION_BATTLE_QUIT_RES = 14347,
	UNION_BATTLE_RECEIVE_REWARD_RES = 14348,
	///淘汰赛期间发送竞拍消息
	UNION_BATTLE_KNOCKOUT_CONTEND_RES = 14349,
	UNION_BATTLE_NOTIFY_END_RES = 14350,
	UNION_BATTLE_NOTIFY_KNOCKOUT_END_RES = 14351,
	UNION_BATTLE_NOTIFY_KNOCKOUT_FIGHTING_RES = 14352,
	UNION_BATTLE_NOTIFY_KNOCKOUT_SEATS_CHANGE_RES = 14353,
	UNION_BATTLE_NOTIFY_KNOCKOUT_START_RES = 14354,
	///海域人数改变消息
	UNION_BATTLE_NOTIFY_SEAS_CHANGE_RES = 14355,
	///公会战开始但未今日淘汰赛开始消息
	UNION_BATTLE_NOTIFY_START_RES = 14356,

	/// 藏宝图
	///C-->GS
	C2GS_TreasureIsland_Initial_Req = 14081, /// 初始化藏宝图
	///GS -> C
	GS2C_TreasureIsland_Initial_Res = 14081, /// 初始化藏宝图
	///C-->GS
	C2GS_TreasureIsland_Lottery_Req = 14082, ///抽取藏宝图
	///GS -> C
	GS2C_TreasureIsland_Lottery_Res = 14082, ///抽取藏宝图

	/// <summary>
	/// 16902 has a single name with no request or response suffix.
	/// </summary>
	Send_Show_Item_Info = 16902,

	/// <summary>
	/// REGISTER_REQ and LOGIN_REQ continue the low login values after VERIFY_SESSION at 7. Neither
	/// has a response name, and both are far below the 4097-based game-server values.
	/// </summary>
	REGISTER_REQ = 8,
	LOGIN_REQ = 9,


	/// <summary>
	/// 5379 and 5380 extend the equipment group that holds 5377 and 5378, and they have request
	/// names only.
	/// </summary>
	EQUIPMENT_BATCH_REINFORCE_INFO_REQ = 5379,
	EQUIPMENT_BATCH_REINFORCE_REQ = 5380,

	///C-->GS
	MAIL_GET_LIST_REQ = 14849,
	///C-->GS 
	MAIL_GET_CONTENT_REQ = 14850,
	///C--GS
	MAIL_RECEIVE_GIFT_REQ = 14851,

	/// <summary>
	/// 15105 is a single request name with no response sharing its value. The activity values that
	/// follow start at 15361.
	/// </summary>
	C2GS_Code_Exchange = 15105,

	/// 服务器向客户端发送活动的信息
	ACTIVITY_GET_LIST_RES = 15361,
	/// 服务器向客户端发送活动的具体信息
	ACTIVITY_GET_CONTENT_RES = 15362,
	/// 客户端发送领取活动请求
	ACTIVITY_REVEIVE_RES = 15363,
	/// 服务器向客户端发送活动配置发生改变的通知
	ACTIVITY_NOTIFY_REVEIVE_RES = 15364,
}
