/*
 * Contracts for army souls. BI_ArmySoul_Mes describes one soul: its id, level, experience, the
 * experience the next level needs, and isGrub. The grub, batch-grub and map replies carry souls
 * singly or in lists. Requests without fields serialize to empty messages. The grub request adds
 * isBuy and a serialNumber, and the swallow request names a source and a target Item_Pack plus a
 * generalListId. Every reply here types errorCode as ErrorCode rather than int.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class BI_ArmySoul_Mes
    {
        [ProtoMember(1)] public bool isGrub { get; set; }
        /// <summary>
        /// soulLevel and both experience values arrive as plain ints, and nothing here keeps
        /// soulExperience below soulNextLevelExperience.
        /// </summary>
        [ProtoMember(2)] public int soulExperience { get; set; }
        [ProtoMember(3)] public int soulId { get; set; }
        [ProtoMember(4)] public int soulLevel { get; set; }
        [ProtoMember(5)] public int soulNextLevelExperience { get; set; }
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
        [ProtoMember(1)] public bool isBuy { get; set; }
        /// <summary>
        /// serialNumber appears again in the grub reply and in each batch GrubInfo, which ties a
        /// result to the serial number it came from.
        /// </summary>
        [ProtoMember(2)] public int serialNumber { get; set; }
    }

    [ProtoContract]
    public class C2GS_ArmySoul_Swallow_Req
    {
        /// <summary>
        /// fromItemPack and toItemPack are Item_Pack sub-messages, and either one left null is not
        /// written at all.
        /// </summary>
        [ProtoMember(1)] public Item_Pack fromItemPack { get; set; }
        [ProtoMember(2)] public int generalListId { get; set; }
        [ProtoMember(3)] public Item_Pack toItemPack { get; set; }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Batch_Grub_Res
    {
        [ProtoMember(1)] public int consumeIngot { get; set; }
        [ProtoMember(2)] public ErrorCode errorCode { get; set; }
        [ProtoMember(3)] public int freeRemainderNumber { get; set; }
        /// <summary>
        /// Each entry pairs a serialNumber with its BI_ArmySoul_Mes. The empty initializer keeps
        /// the list non-null when no entries arrive.
        /// </summary>
        [ProtoMember(4)] public List<GS2C_ArmySoul_Batch_Grub_Res.GrubInfo> grubInfos { get; set; } = new List<GS2C_ArmySoul_Batch_Grub_Res.GrubInfo>();
        [ProtoMember(5)] public int grubNumber { get; set; }
        /// <summary>
        /// nextBuyGrubConsumeIngot sits beside consumeIngot and freeRemainderNumber. The
        /// single-grub reply carries these three fields under the same tags: 6, 1 and 3.
        /// </summary>
        [ProtoMember(6)] public int nextBuyGrubConsumeIngot { get; set; }
        [ProtoContract]
        public class GrubInfo
        {
            [ProtoMember(1)] public int serialNumber { get; set; }
            [ProtoMember(2)] public BI_ArmySoul_Mes soul { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Buy_Map_Res
    {
        [ProtoMember(1)] public int buyRemainderNumber { get; set; }
        [ProtoMember(2)] public int consumeMoney { get; set; }
        [ProtoMember(3)] public ErrorCode errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Composite_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Create_Advanced_Map_Res
    {
        [ProtoMember(1)] public int buyRemainderNumber { get; set; }
        [ProtoMember(2)] public int createNumber { get; set; }
        [ProtoMember(3)] public ErrorCode errorCode { get; set; }
        /// <summary>
        /// The two create-map replies share one layout (tags 1 to 4 for buyRemainderNumber,
        /// createNumber, errorCode and souls) but remain separate classes.
        /// </summary>
        [ProtoMember(4)] public List<BI_ArmySoul_Mes> souls { get; set; } = new List<BI_ArmySoul_Mes>();
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Create_Map_Res
    {
        [ProtoMember(1)] public int buyRemainderNumber { get; set; }
        [ProtoMember(2)] public int createNumber { get; set; }
        [ProtoMember(3)] public ErrorCode errorCode { get; set; }
        [ProtoMember(4)] public List<BI_ArmySoul_Mes> souls { get; set; } = new List<BI_ArmySoul_Mes>();
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Get_Batch_Grub_Info_Res
    {
        [ProtoMember(1)] public int consumeIngot { get; set; }
        [ProtoMember(2)] public ErrorCode errorCode { get; set; }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Get_Grub_Top_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
        /// <summary>
        /// The list property is spelled groubTop. The wire identifies it only by tag 2, so the
        /// spelling matters only to code that reads it.
        /// </summary>
        [ProtoMember(2)] public List<GS2C_ArmySoul_Get_Grub_Top_Res.GrubTop> groubTop { get; set; } = new List<GS2C_ArmySoul_Get_Grub_Top_Res.GrubTop>();
        [ProtoContract]
        public class GrubTop
        {
            [ProtoMember(1)] public int roleId { get; set; }
            [ProtoMember(2)] public int rarityLevel { get; set; }
            [ProtoMember(3)] public string roleName { get; set; }
            /// <summary>
            /// soulName is an int, not a string, while roleName is a string; grubTime on the next
            /// line is a long.
            /// </summary>
            [ProtoMember(4)] public int soulName { get; set; }
            [ProtoMember(5)] public long grubTime { get; set; }
        }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Get_Map_Info_Res
    {
        [ProtoMember(1)] public int advancedMapConsumeIngot { get; set; }
        [ProtoMember(2)] public int buyRemainderNumber { get; set; }
        [ProtoMember(3)] public int consumeMoney { get; set; }
        [ProtoMember(4)] public int createdNumber { get; set; }
        [ProtoMember(5)] public ErrorCode errorCode { get; set; }
        [ProtoMember(6)] public int freeGrubNumber { get; set; }
        [ProtoMember(7)] public int freeMapNumber { get; set; }
        [ProtoMember(8)] public int grubNumber { get; set; }
        /// <summary>
        /// The map-info reply carries two soul lists, mapSouls at tag 9 and souls at tag 11, plus
        /// the counters and prices for free and bought grubs and maps.
        /// </summary>
        [ProtoMember(9)] public List<BI_ArmySoul_Mes> mapSouls { get; set; } = new List<BI_ArmySoul_Mes>();
        [ProtoMember(10)] public int nextBuyGrubConsumeIngot { get; set; }
        [ProtoMember(11)] public List<BI_ArmySoul_Mes> souls { get; set; } = new List<BI_ArmySoul_Mes>();
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Grub_Res
    {
        [ProtoMember(1)] public int consumeIngot { get; set; }
        [ProtoMember(2)] public ErrorCode errorCode { get; set; }
        [ProtoMember(3)] public int freeRemainderNumber { get; set; }
        [ProtoMember(4)] public int grubNumber { get; set; }
        [ProtoMember(5)] public bool isBuy { get; set; }
        [ProtoMember(6)] public int nextBuyGrubConsumeIngot { get; set; }
        [ProtoMember(7)] public int serialNumber { get; set; }
        /// <summary>
        /// soul is a single sub-message and stays null if the reply omits it.
        /// </summary>
        [ProtoMember(8)] public BI_ArmySoul_Mes soul { get; set; }
    }

    [ProtoContract]
    public class GS2C_ArmySoul_Swallow_Res
    {
        [ProtoMember(1)] public ErrorCode errorCode { get; set; }
    }
}
