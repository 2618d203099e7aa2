// Stand-in for the game's servers: the client's framing (2-byte little-endian length that
// counts the 4-byte header, 2-byte opcode, protobuf body), with the client's own header cipher.
using System;
using System.IO;
using System.Net.Sockets;
using Cryptography;
using ProtoBuf.Meta;

/// <summary>
/// Frames packets on one stream: only the 4-byte header goes through Crypt once it is set, while
/// the protobuf body stays in the clear; sends are serialized under a lock, reads are not.
/// </summary>
public class Framing
{
    readonly NetworkStream m_stream;
    readonly object m_sendLock = new object();

    public PacketCrypt Crypt { get; set; }

    public Framing(NetworkStream stream) { m_stream = stream; }

    // Reads one packet; null when the connection closes.
    public bool Read(out PacketOpcode opcode, out byte[] body)
    {
        opcode = 0;
        body = null;
        byte[] header = new byte[4];
        if (!ReadFull(header)) return false;
        if (Crypt != null) Crypt.Decrypt(header, 0, 4);
        int len = (header[0] | (header[1] << 8)) - 4;
        opcode = (PacketOpcode)(header[2] | (header[3] << 8));
        if (len < 0) return false;
        body = new byte[len];
        return ReadFull(body);
    }

    bool ReadFull(byte[] buffer)
    {
        int offset = 0;
        while (offset < buffer.Length)
        {
            int n;
            try { n = m_stream.Read(buffer, offset, buffer.Length - offset); }
            catch (IOException) { return false; }
            catch (ObjectDisposedException) { return false; }
            if (n <= 0) return false;
            offset += n;
        }
        return true;
    }

    public void Send(PacketOpcode opcode, object message)
    {
        MemoryStream ms = new MemoryStream();
        if (message != null) RuntimeTypeModel.Default.Serialize(ms, message);
        byte[] body = ms.ToArray();
        byte[] packet = new byte[body.Length + 4];
        int size = packet.Length;
        packet[0] = (byte)size;
        packet[1] = (byte)(size >> 8);
        packet[2] = (byte)(int)opcode;
        packet[3] = (byte)((int)opcode >> 8);
        lock (m_sendLock)
        {
            if (Crypt != null) Crypt.Encrypt(packet, 0, 4);
            Array.Copy(body, 0, packet, 4, body.Length);
            m_stream.Write(packet, 0, packet.Length);
        }
    }

    public static T Decode<T>(byte[] body)
    {
        return (T)RuntimeTypeModel.Default.Deserialize(new MemoryStream(body), null, typeof(T));
    }
}
