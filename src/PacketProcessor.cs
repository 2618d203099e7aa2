/*
 * Routes each packet to a processor chosen by module, the opcode's high bits. Processors add
 * themselves to a static map when they are built and remove themselves when finalized, so every
 * PacketProcessorMgr instance shares the same routing table.
 */
using System.Collections.Generic;

public class PacketProcessorMgr
{
    /// <summary>
    /// Static, so the short-lived managers created in the processor constructor and finalizer all
    /// change this one map.
    /// </summary>
    protected static Dictionary<PacketModule, PacketProcessor> packetProcessors = new Dictionary<PacketModule, PacketProcessor>();

    public PacketProcessorMgr()
    {
    }

    public void ProcessPacket(Packet packet)
    {
        PacketModule module = GetPacketModule( (int)packet.m_packetType );

        // Throws KeyNotFoundException when no processor is registered for the packet's module.
        packetProcessors[module].ProcessPacket(packet);
    }
   

    public void AddPacketProcessor(PacketProcessor proc)
    {
        // Only one processor can be registered per module; a second one makes Add throw.
        packetProcessors.Add(proc.Module, proc);
    }

    public void RemovePacketProcessor(PacketProcessor proc)
    {
        packetProcessors.Remove(proc.Module);
    }

    public static PacketModule GetPacketModule( int opcode )
    {
        // Drops the low eight bits, so opcode 2565 (0x0A05) belongs to module 10 (0x0A).
        return (PacketModule)(opcode>>8);
    } 
}

public abstract class PacketProcessor
{
    protected PacketModule processModule;
    public PacketProcessor(PacketModule module)
    {
        processModule = module;
        PacketProcessorMgr pm = new PacketProcessorMgr();
        pm.AddPacketProcessor(this);
    }

    public PacketModule Module
    {
        get
        {
            return processModule;
        }
    }
	
	#region abstract
	public abstract void ProcessPacket( Packet packet );
	#endregion
	
    /// <summary>
    /// Removes whatever processor is registered for this module, even one other than this object.
    /// </summary>
    ~PacketProcessor()
    {
        PacketProcessorMgr pm = new PacketProcessorMgr();
        pm.RemovePacketProcessor(this);
    }
}

public class LoginProcessor : PacketProcessor
{
    public LoginProcessor(PacketModule module)
        : base(module)
    { 
       
    }

    public override void ProcessPacket(Packet packet)
    {
        PacketModule module = PacketProcessorMgr.GetPacketModule((int)packet.m_packetType);
        // Ignores packets from any other module; packets in its own module get no further handling
        // here.
        if (module != processModule)
            return;
       
    }
}
