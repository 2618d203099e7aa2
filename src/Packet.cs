/*
 * Declares the attribute that marks a method as the handler for one opcode, with an optional type
 * to deserialize its payload into, and a wrapper that stores the handler delegate. PacketManager
 * scans for the attribute and stores one wrapper per opcode.
 */
using UnityEngine;
using System;

public class PacketHandlerAttribute : Attribute
{
    public PacketHandlerAttribute(PacketOpcode identifier)
    {
        PacketOpcodeID = identifier;
        IsGamePacket = true;
        IsRequirePacket = true;
        // With no type given, PacketManager records null for this opcode and HandlePacketStream
        // returns null for it.
        HandlerType = null;
    }

    public PacketHandlerAttribute(PacketOpcode identifier, Type type)
    {
        PacketOpcodeID = identifier;
        IsGamePacket = true;
        IsRequirePacket = true;
        HandlerType = type;
    }

    public PacketOpcode PacketOpcodeID
    {
        get;
        set;
    }

    /// <summary>
    /// Type that HandlePacketStream deserializes this opcode's stream into.
    /// </summary>
    public Type HandlerType
    {
        get;
        set;
    }

    public bool IsGamePacket
    {
        get;
        set;
    }

    public bool IsRequirePacket
    {
        get;
        set;
    }
}

/// <summary>
/// Holds the delegate that PacketManager.HandlePacket calls for one opcode.
/// </summary>
public class PacketHandler
{
    public PacketHandler(HandlePacketDelegate handler)
    {
        Handler = handler;
    }

    public HandlePacketDelegate Handler
    {
        get;
        set;
    }
}
