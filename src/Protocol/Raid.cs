using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_Raid_Accelerate_Req
    {
        [ProtoMember(1)] public int copyId;
    }

    [ProtoContract]
    public class C2GS_Raid_GetRaid_Req
    {
        [ProtoMember(1)] public int copyId;
    }

    [ProtoContract]
    public class C2GS_Raid_Immediately_Req
    {
        [ProtoMember(1)] public int copyId;
        [ProtoMember(2)] public int raidNumber;
        [ProtoMember(3)] public bool isSaleItem;
    }

    [ProtoContract]
    public class C2GS_Raid_IsShow_Req
    {
    }

    [ProtoContract]
    public class C2GS_Raid_Start_Req
    {
        [ProtoMember(1)] public int copyId;
        [ProtoMember(2)] public int raidNumber;
        [ProtoMember(3)] public bool isSaleItem;
    }

    [ProtoContract]
    public class C2GS_Raid_Stop_Req
    {
        [ProtoMember(1)] public int copyId;
    }

    [ProtoContract]
    public class Raid_Base_Info
    {
        [ProtoMember(1)] public int basicExp;
        [ProtoMember(2)] public int basicMoney;
        [ProtoMember(3)] public int basicContribution;
        [ProtoMember(4)] public int technology;
    }

    [ProtoContract]
    public class Raid_Item
    {
        [ProtoMember(1)] public int itemId;
        [ProtoMember(2)] public int amount;
        [ProtoMember(3)] public int packType;
        [ProtoMember(4)] public int serialNumber;
        [ProtoMember(5)] public bool isSale;
    }

    [ProtoContract]
    public class Raid_Npc_Fall
    {
        [ProtoMember(1)] public int npcNO;
        [ProtoMember(2)] public Raid_Base_Info baseInfo;
        [ProtoMember(3)] public List<Raid_Item> items = new List<Raid_Item>();
    }

    [ProtoContract]
    public class Raid_Copy_Fall
    {
        [ProtoMember(1)] public int raidNO;
        [ProtoMember(2)] public bool isFinished;
        [ProtoMember(3)] public Raid_Base_Info baseInfo;
        [ProtoMember(4)] public List<Raid_Npc_Fall> npcFalls = new List<Raid_Npc_Fall>();
    }

    [ProtoContract]
    public class GS2C_Raid_Accelerate_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int copyId;
        [ProtoMember(3)] public int alreadyNumber;
        [ProtoMember(4)] public long beginTime;
        [ProtoMember(5)] public int overageSecond;
        [ProtoMember(6)] public bool isFinished;
        [ProtoMember(7)] public int consumeIngot;
        [ProtoMember(8)] public List<Raid_Copy_Fall> copyFalls = new List<Raid_Copy_Fall>();
    }

    [ProtoContract]
    public class GS2C_Raid_GetRaid_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int copyId;
        [ProtoMember(3)] public int status;
        [ProtoMember(4)] public int alreadyNumber;
        [ProtoMember(5)] public int overageSecond;
        [ProtoMember(6)] public bool isFinished;
        [ProtoMember(7)] public List<Raid_Copy_Fall> copyFalls = new List<Raid_Copy_Fall>();
    }

    [ProtoContract]
    public class GS2C_Raid_Immediately_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int copyId;
        [ProtoMember(3)] public List<Raid_Copy_Fall> copyFalls = new List<Raid_Copy_Fall>();
    }

    [ProtoContract]
    public class GS2C_Raid_IsShow_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int copyId;
        [ProtoMember(3)] public bool isShow;
    }

    [ProtoContract]
    public class GS2C_Raid_Start_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int copyId;
        [ProtoMember(3)] public int overageSecond;
        [ProtoMember(4)] public long beginTime;
    }

    [ProtoContract]
    public class GS2C_Raid_Stop_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int copyId;
        [ProtoMember(3)] public int alreadyNumber;
        [ProtoMember(4)] public long beginTime;
        [ProtoMember(5)] public int overageSecond;
        [ProtoMember(6)] public bool isFinished;
        [ProtoMember(7)] public List<Raid_Copy_Fall> copyFalls = new List<Raid_Copy_Fall>();
    }
}
