using System.IO;

public delegate void HandlePacketDelegate(Packet packet);

/// <summary>
/// One message between the client and a server: its opcode and its protocol object (an sg class).
/// </summary>
public class Packet
{
    public PacketOpcode m_packetType;
    public object m_object;

    public Packet()
    {
    }

    public Packet(PacketOpcode packetType, object obj)
    {
        m_packetType = packetType;
        m_object = obj;
    }

    /// <summary>
    /// Decodes a received body into the packet of its opcode; null when the opcode has no
    /// handler or its payload type no serializer.
    /// </summary>
    public static Packet Parse(PacketOpcode packetType, Stream stream)
    {
        return PacketManager.Instance.HandlePacketStream(packetType, stream);
    }
}

/// <summary>
/// The module of an opcode: its high byte (PacketProcessorMgr.GetPacketModule).
/// </summary>
public enum PacketModule
{
}
