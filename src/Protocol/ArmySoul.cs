using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BI_ArmySoul_Mes
    {
        [ProtoMember(1)] public bool isGrub;
        [ProtoMember(2)] public int soulExperience;
        [ProtoMember(3)] public int soulId;
        [ProtoMember(4)] public int soulLevel;
        [ProtoMember(5)] public int soulNextLevelExperience;
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Batch_Grub_Req
    {
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Buy_Map_Req
    {
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Composite_Req
    {
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Create_Advanced_Map_Req
    {
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Create_Map_Req
    {
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Get_Batch_Grub_Info_Req
    {
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Get_Grub_Top_Req
    {
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Get_Map_Info_Req
    {
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Grub_Req
    {
        [ProtoMember(1)] public bool isBuy;
        [ProtoMember(2)] public int serialNumber;
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Swallow_Req
    {
        [ProtoMember(1)] public Item_Pack fromItemPack;
        [ProtoMember(2)] public int generalListId;
        [ProtoMember(3)] public Item_Pack toItemPack;
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Batch_Grub_Res
    {
        [ProtoMember(1)] public int consumeIngot;
        [ProtoMember(2)] public ErrorCode errorCode;
        [ProtoMember(3)] public int freeRemainderNumber;
        [ProtoMember(4)] public List<GS2C_ArmySoul_Batch_Grub_Res.GrubInfo> grubInfos = new List<GS2C_ArmySoul_Batch_Grub_Res.GrubInfo>();
        [ProtoMember(5)] public int grubNumber;
        [ProtoMember(6)] public int nextBuyGrubConsumeIngot;

        [ProtoContract]
        public class GrubInfo
        {
            [ProtoMember(1)] public int serialNumber;
            [ProtoMember(2)] public BI_ArmySoul_Mes soul;
        }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Buy_Map_Res
    {
        [ProtoMember(1)] public int buyRemainderNumber;
        [ProtoMember(2)] public int consumeMoney;
        [ProtoMember(3)] public ErrorCode errorCode;
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Composite_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Create_Advanced_Map_Res
    {
        [ProtoMember(1)] public int buyRemainderNumber;
        [ProtoMember(2)] public int createNumber;
        [ProtoMember(3)] public ErrorCode errorCode;
        [ProtoMember(4)] public List<BI_ArmySoul_Mes> souls = new List<BI_ArmySoul_Mes>();
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Create_Map_Res
    {
        [ProtoMember(1)] public int buyRemainderNumber;
        [ProtoMember(2)] public int createNumber;
        [ProtoMember(3)] public ErrorCode errorCode;
        [ProtoMember(4)] public List<BI_ArmySoul_Mes> souls = new List<BI_ArmySoul_Mes>();
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Get_Batch_Grub_Info_Res
    {
        [ProtoMember(1)] public int consumeIngot;
        [ProtoMember(2)] public ErrorCode errorCode;
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Get_Grub_Top_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
        [ProtoMember(2)] public List<GS2C_ArmySoul_Get_Grub_Top_Res.GrubTop> groubTop = new List<GS2C_ArmySoul_Get_Grub_Top_Res.GrubTop>();

        [ProtoContract]
        public class GrubTop
        {
            [ProtoMember(1)] public int roleId;
            [ProtoMember(2)] public int rarityLevel;
            [ProtoMember(3)] public string roleName;
            [ProtoMember(4)] public int soulName;
            [ProtoMember(5)] public long grubTime;
        }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Get_Map_Info_Res
    {
        [ProtoMember(1)] public int advancedMapConsumeIngot;
        [ProtoMember(2)] public int buyRemainderNumber;
        [ProtoMember(3)] public int consumeMoney;
        [ProtoMember(4)] public int createdNumber;
        [ProtoMember(5)] public ErrorCode errorCode;
        [ProtoMember(6)] public int freeGrubNumber;
        [ProtoMember(7)] public int freeMapNumber;
        [ProtoMember(8)] public int grubNumber;
        [ProtoMember(9)] public List<BI_ArmySoul_Mes> mapSouls = new List<BI_ArmySoul_Mes>();
        [ProtoMember(10)] public int nextBuyGrubConsumeIngot;
        [ProtoMember(11)] public List<BI_ArmySoul_Mes> souls = new List<BI_ArmySoul_Mes>();
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Grub_Res
    {
        [ProtoMember(1)] public int consumeIngot;
        [ProtoMember(2)] public ErrorCode errorCode;
        [ProtoMember(3)] public int freeRemainderNumber;
        [ProtoMember(4)] public int grubNumber;
        [ProtoMember(5)] public bool isBuy;
        [ProtoMember(6)] public int nextBuyGrubConsumeIngot;
        [ProtoMember(7)] public int serialNumber;
        [ProtoMember(8)] public BI_ArmySoul_Mes soul;
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Swallow_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode;
    }
}
