using System.Collections.Generic;
using ProtoBuf;

namespace sg
{
    [ProtoContract]
    public class Explore_Auto_Req
    {
        [ProtoMember(1)] public int endExploreId;
        [ProtoMember(2)] public int startExploreId;
    }

    [ProtoContract]
    public class Explore_Auto_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public List<Explore_Fall> exploreFall = new List<Explore_Fall>();
    }

    [ProtoContract]
    public class Explore_Fall
    {
    }

    [ProtoContract]
    public class Explore_Manual_Req
    {
    }

    [ProtoContract]
    public class Explore_Manual_Res
    {
        [ProtoMember(1)] public int currentExploreId;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public Explore_Fall exploreFall;
        [ProtoMember(4)] public int farthestExploreId;
        [ProtoMember(5)] public bool isBattle;
        [ProtoMember(6)] public bool isBattleWin;
    }

    [ProtoContract]
    public class Explore_Refresh_Req
    {
    }

    [ProtoContract]
    public class Explore_Refresh_Res
    {
        [ProtoMember(1)] public int currentExploreId;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public Explore_Fall exploreFall;
        [ProtoMember(4)] public int farthestExploreId;
    }

    [ProtoContract]
    public class Explore_Skip_Cost_Req
    {
    }

    [ProtoContract]
    public class Explore_Skip_Cost_Res
    {
        [ProtoMember(1)] public int errorCode;
        [ProtoMember(2)] public int skipCost;
    }

    [ProtoContract]
    public class Explore_Skip_Req
    {
    }

    [ProtoContract]
    public class Explore_Skip_Res
    {
        [ProtoMember(1)] public int currentExploreId;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public Explore_Fall exploreFall;
        [ProtoMember(4)] public int farthestExploreId;
    }

    [ProtoContract]
    public class Explore_Start_Req
    {
    }

    [ProtoContract]
    public class Explore_Start_Res
    {
        [ProtoMember(1)] public int currentExploreId;
        [ProtoMember(2)] public int errorCode;
        [ProtoMember(3)] public Explore_Fall exploreFall;
        [ProtoMember(4)] public int farthestExploreId;
        [ProtoMember(5)] public int refreshCount;
    }
}
