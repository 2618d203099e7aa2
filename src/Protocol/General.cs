using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class C2GS_General_Foster_Modify_Req
    {
        [ProtoMember(1)] public int generalId;
        [ProtoMember(2)] public int roleId;
        [ProtoMember(3)] public int type;
    }

    [ProtoContract]
    public class C2GS_General_Foster_Save_Req
    {
        [ProtoMember(1)] public int generalId;
        [ProtoMember(2)] public int roleId;
    }

    [ProtoContract]
    public class General_GetHarborGeneral_Req
    {
        [ProtoMember(1)] public int seaId;
    }

    [ProtoContract]
    public class General_GetHarborGeneral_Res
    {
        [ProtoMember(1)] public List<General_GetHarborGeneral_Res.HarborGeneralItem> aircraftCarriers = new List<General_GetHarborGeneral_Res.HarborGeneralItem>();
        [ProtoMember(2)] public List<General_GetHarborGeneral_Res.HarborGeneralItem> artilleries = new List<General_GetHarborGeneral_Res.HarborGeneralItem>();
        [ProtoMember(3)] public int errorCode;
        [ProtoMember(4)] public int maxGeneralNumber;
        [ProtoMember(5)] public int recruitGeneralNumber;
        [ProtoMember(6)] public List<General_GetHarborGeneral_Res.HarborGeneralItem> submarines = new List<General_GetHarborGeneral_Res.HarborGeneralItem>();

        [ProtoContract]
        public class HarborGeneralItem
        {
            [ProtoMember(1)] public string generalAvatar;
            [ProtoMember(2)] public int generalChivalrous;
            [ProtoMember(3)] public int generalCommand;
            [ProtoMember(4)] public int generalDegree;
            [ProtoMember(5)] public int generalId;
            [ProtoMember(6)] public int generalIntelligence;
            [ProtoMember(7)] public int generalListId;
            [ProtoMember(8)] public List<int> generalSkill = new List<int>();
            [ProtoMember(9)] public int needIngot;
            [ProtoMember(10)] public int needMoney;
            [ProtoMember(11)] public int needRank;
            [ProtoMember(12)] public int status;
        }
    }

    [ProtoContract]
    public class General_Info_Req
    {
    }

    [ProtoContract]
    public class General_Info_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Role_General> roleGeneral = new List<Role_General>();
    }

    [ProtoContract]
    public class General_Leave_Req
    {
        [ProtoMember(1)] public int generalListId;
    }

    [ProtoContract]
    public class General_Leave_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int generalId;
        [ProtoMember(3)] public int generalListId;
    }

    [ProtoContract]
    public class General_Open_Equipment_Pack_Req
    {
        [ProtoMember(1)] public int generalListId;
        [ProtoMember(2)] public int serialNumber;
    }

    [ProtoContract]
    public class General_Open_Equipment_Pack_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class General_Recall_Req
    {
        [ProtoMember(1)] public int generalListId;
    }

    [ProtoContract]
    public class General_Recall_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int generalId;
        [ProtoMember(3)] public int generalListId;
    }

    [ProtoContract]
    public class General_Recruit_Req
    {
        [ProtoMember(1)] public int generalId;
        [ProtoMember(2)] public int seaId;
    }

    [ProtoContract]
    public class General_Recruit_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int generalId;
        [ProtoMember(3)] public int generalListId;
    }

    [ProtoContract]
    public class General_Use_Pharmacy_Req
    {
        [ProtoMember(1)] public int generalListId;
        [ProtoMember(2)] public int itemId;
    }

    [ProtoContract]
    public class General_Use_Pharmacy_Res
    {
        [ProtoMember(1)] public int errorCode;
    }

    [ProtoContract]
    public class GS2C_General_Foster_Next_Mod_Attibute_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int generalId;
        [ProtoMember(3)] public int modChivalrous;
        [ProtoMember(4)] public int modCommand;
        [ProtoMember(5)] public int modIntelligence;
        [ProtoMember(6)] public int totalChivalrous;
        [ProtoMember(7)] public int totalCommand;
        [ProtoMember(8)] public int totalIntelligence;
    }

    [ProtoContract]
    public class GS2C_General_Foster_Saved_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int generalId;
        [ProtoMember(3)] public int modChivalrous;
        [ProtoMember(4)] public int modCommand;
        [ProtoMember(5)] public int modIntelligence;
        [ProtoMember(6)] public int totalChivalrous;
        [ProtoMember(7)] public int totalCommand;
        [ProtoMember(8)] public int totalIntelligence;
    }
}
