/*
 * Marks a method with a packet opcode and two flags. The constructor copies its three arguments
 * into settable auto-properties.
 */
using System;
using System.Xml.Serialization;

using ProtoBuf;


/// <summary>
/// AllowMultiple lets one method carry several of these attributes, for example one per opcode.
/// </summary>
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public class PacketSequenceAttribute : Attribute
{
    public PacketSequenceAttribute(PacketOpcode identifier, bool gamePacket, bool sequencePacket)
    {
        PacketOpcodeID = identifier;
        IsGamePacket = gamePacket;
        IsSequence = sequencePacket;
    }

    public PacketOpcode PacketOpcodeID
    {
        get;
        set;
    }

    public bool IsGamePacket
    {
        get;
        set;
    }

    public bool IsSequence
    {
        get;
        set;
    }
}
