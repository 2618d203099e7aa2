/*
 * Attribute that pairs an opcode with a game-packet flag chosen by the caller; it carries no
 * handler type.
 */
using System;

public class PacketRepeateAttribute : Attribute
{
    public PacketRepeateAttribute(PacketOpcode identifier, bool gamePacket)
    {
        PacketOpcodeID = identifier;
        IsGamePacket = gamePacket;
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
}
