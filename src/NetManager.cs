/*
 * Base MonoBehaviour for one TCP connection carrying framed protobuf packets: two
 * little-endian-style header shorts (total length, opcode) then the body. BeginConnect and
 * ReconnectServer start DoConnect, whose StartConnect coroutine waits up to 15 seconds for the
 * socket, then creates the send and receive iterators. Update advances those iterators by calling
 * MoveNext directly once per frame. When the connection is lost, Update retries the connection
 * every RECONNECT_INTERVAL seconds. Send only enqueues; StartSend serializes later. Subclasses
 * supply OnEncrypt and OnDecrypt and may extend OnPacket.
 */
using UnityEngine;
using System.IO;
using System;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using sg;
using Cryptography;


public abstract class NetManager : MonoBehaviour
{
    /// <summary>
    /// Seconds of accumulated frame time between reconnect attempts in Update.
    /// </summary>
    public static readonly float RECONNECT_INTERVAL = 5.0f;

    public delegate void RevCallBack();
    /// <summary>
    /// One callback per opcode: a later Send with the same opcode replaces it. Entries are never
    /// removed, so a callback fires on every received packet of that type.
    /// </summary>
    public Dictionary<int, RevCallBack> revCallBackDic = new Dictionary<int, RevCallBack>();

    public enum ConnectionState
    {
        NotConnect = 0,
        Connecting = 1,
        Connected,
        ConnectFailed,
        ConnectTimeout,
    };
    public delegate void NetDelegate(ConnectionState state);

    protected int reconnectCount = 0;
    /// <summary>
    /// Accumulates Time.deltaTime while not connected; reset to zero on each attempt.
    /// </summary>
    protected float reconnectInterval = 0.0f;

    protected ConnectionState m_state = ConnectionState.NotConnect;
    protected IEnumerator m_sendCoroutine;
    protected IEnumerator m_recvCoroutine;

    // 服务端域名或地址
    protected string serverHost = string.Empty;

    // 当前连接的服务器信息
    protected int serverPort = 0;

    /// <summary>
    /// 是否以类似的库存顺序进行消息的处理
    /// </summary>
    protected bool m_sequencePacket = false;

    // 消息发送队列
    private List<Packet> m_pendingSendQueue = new List<Packet>();

    //连接超时计时器
    private float m_connectingTime = 0;

    /// <summary>
    /// Stored by BeginConnect and cleared only after a Connected result, so a failed attempt keeps
    /// it and later reconnect results are reported to it too.
    /// </summary>
    protected NetDelegate m_connectDoneDelegate;

    // 数据安全加密算法类
    protected PacketCrypt packetCrypt = null;
    // 协议标识
    [HideInInspector]
    public bool isEncryptProtol = false;

    /// <summary>
    /// Filled by the login manager from the SRP session key before the game-server connect.
    /// </summary>
    public byte[] sessionKey { get; set; }

    /// <summary>
    /// On receive, the hook gets only the 4-byte header; on send, it gets the whole frame while the
    /// body bytes are still zero, since the body is copied in afterwards.
    /// </summary>
    public abstract void OnEncrypt(byte[] data);
    public abstract void OnDecrypt(byte[] data);



    /// <summary>
    /// The real Socket class to start the connection.
    /// </summary>
    private Socket m_socket = null;

    /// <summary>
    /// 主要作为释放网络资源的接入点
    /// </summary>
    private void OnDestroy()
    {
        Disconnect();
    }

    /// <summary>
    /// most Times, App should not call this method.
    /// Generally, The Application invokes .EveryFrame.
    /// And Receive the packed seted to his packet Queue.
    /// </summary>
    public virtual void Update()
    {
         // No socket (before the first connect or after Close) skips everything, including the
         // reconnect timer.
         if (IsValidate() == false)
         {
             return;
         }

         if (m_state == ConnectionState.Connected)
         {
             // Receive runs before send each frame. Because MoveNext is called directly rather
             // than through StartCoroutine, yielded WaitForSeconds values are not waited on; each
             // call just resumes the iterator. Any exception drops the state to NotConnect, which
             // switches later frames to the reconnect branch.
             try
             {
                 ///> 接收
                 m_recvCoroutine.MoveNext();
                 /// Dispatch the packet
                 m_sendCoroutine.MoveNext();

                 if (m_sequencePacket)
                 {
                         /// pop the packet!
                         PacketManager.Instance.Update();
                 }
             }
             catch (Exception e)
             {
                 MWDebug.LogError(e.ToString());
                 m_state = ConnectionState.NotConnect;
             }
         }
         else if (ConnectionState.Connecting == m_state)
         {

         }
         else
         {
             // 计算距离上一次重连后的时间间隔
             reconnectInterval += Time.deltaTime;
             // At 60 frames per second this fires roughly every 300 frames.
             if (reconnectInterval >= RECONNECT_INTERVAL)
             {
                 reconnectInterval = 0.0f;

                 ReconnectServer();
             }
         }
    }

    /// <summary>
    /// Server data is recorded first, then the packet is either queued for PacketManager.Update to
    /// pop in order or handled immediately.
    /// </summary>
    protected virtual void OnPacket(Packet pak)
    {
        Debug.Log("Receive Packet: " + pak.m_packetType);
        GameDataManager.SetServerData(pak.m_object);
        if (m_sequencePacket)
        {
                PacketManager.Instance.ReceivePacket(pak);
        }
        else
        {
            PacketManager.Instance.HandlePacket(pak);
        }
    }

    /// <summary>
    /// Runs StartConnect as a real Unity coroutine, so its per-frame waits do advance with frames.
    /// </summary>
    protected IEnumerator DoConnect(NetDelegate _dele = null)
    {
        m_connectingTime = 0;
        m_state = ConnectionState.Connecting;

        StartCoroutine(StartConnect(serverHost, serverPort, _dele));

        yield return 0;
    }

    /// <summary>
    /// Host, port and delegate are always overwritten, but a connection only starts from
    /// NotConnect; in any other state the new target is used by the next reconnect. The wrapper
    /// reads m_connectDoneDelegate when the connect finishes, not when it starts.
    /// </summary>
    public void BeginConnect(string host, int port, NetDelegate dele = null)
    {
        this.serverHost = host;
        this.serverPort = port;
        this.m_connectDoneDelegate = dele;

        if (m_state == ConnectionState.NotConnect)
        {
            StartCoroutine(DoConnect(delegate(ConnectionState state)
            {
                ConnectedDoneProc(state);
            }));
        }
    }

    /// <summary>
    /// Closes the old socket first, then reconnects to the last host and port. The subclass hook
    /// runs before the BeginConnect delegate.
    /// </summary>
    protected virtual void ReconnectServer()
    {
        Disconnect();

        Debug.Log("[Reconnect:]Request reconnect the server: " + serverHost + " port: " + serverPort);

        StartCoroutine(DoConnect(delegate(ConnectionState state)
            {
                ReconnectDoneProc(state);
                ConnectedDoneProc(state);
            }
        ));
    }

    /** 
     * 建立连接完成后的事件处理
     */
    private void ConnectedDoneProc(ConnectionState state)
    {
        if (m_connectDoneDelegate != null)
        {
            m_connectDoneDelegate(state);
            if (state == ConnectionState.Connected)
            {
                m_connectDoneDelegate = null;
            }
        }
    }

    protected virtual void ReconnectDoneProc(ConnectionState state)
    {

    }

    /// <summary>
    /// Also drops encryption state, so a new connection starts with isEncryptProtol false and no
    /// packetCrypt.
    /// </summary>
    public void Disconnect()
    {

        Close();

        m_state = ConnectionState.NotConnect;

        isEncryptProtol = false;
        packetCrypt = null;
    }

    /// <summary>
    /// Queues the packet, registers it with PacketManager in sequenced mode, and keys any callback
    /// by opcode, replacing an earlier one.
    /// </summary>
    public void Send(Packet pak, RevCallBack callBack = null)
    {
        SendPacket(pak);

        if (m_sequencePacket)
        {
            PacketManager.Instance.RequestPacket(pak);
        }

        if (callBack != null)
        {
            revCallBackDic[(int)pak.m_packetType] = callBack;
        }
    }

    public ConnectionState State
    {
        get { return m_state; }
    }

    public bool Connected
    {
        get { return (m_state == ConnectionState.Connected); }
    }

    /// <summary>
    /// Shutdown or close errors are logged and ignored; m_socket is nulled either way, which makes
    /// IsValidate false.
    /// </summary>
    public void Close()
    {
        if (m_socket != null)
        {
            try
            {
                m_socket.Shutdown(SocketShutdown.Both);
                m_socket.Close();
            }
            catch (Exception e)
            {
                Debug.LogError("m_socket.Shutdown Exception:" + e.Message);
            }
            
        }

        m_socket = null;
    }

    #region Connection & Send & Receive
    private void OnEndConnect(System.IAsyncResult ar)
    {
        if (m_socket != null)
        {
            // A refused connection is left to StartConnect's wait, which then reports
            // ConnectFailed (the .NET runtime would end the program on this worker thread's error).
            try { m_socket.EndConnect(ar); }
            catch (Exception e) { Debug.LogError("m_socket.EndConnect Exception:" + e.Message); }
        }
    }

    /// <summary>
    /// Disables Nagle and lingering, then polls Connected once per frame until 15 seconds of frame
    /// time pass. A BeginConnect exception is only logged, so that case waits out the full 15
    /// seconds. The iterators are created only on success, and del receives the final state in both
    /// cases.
    /// </summary>
    public IEnumerator StartConnect(string host, int port, NetDelegate del)
    {
        m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
        if (m_socket == null)
        {
            m_state = ConnectionState.ConnectFailed;

            yield return 0;
        }

        m_socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, true);

        // Close the Socket without lingering.
        m_socket.LingerState = new LingerOption(false, 0);

        System.IAsyncResult async_ = null;
        try
        {
            async_  = m_socket.BeginConnect(host, port, new System.AsyncCallback(this.OnEndConnect), null);
        }
        catch (Exception e)
        {
            Debug.LogError("m_socket.BeginConnect Exception:" + e.Message);
        }
        
       
        m_connectingTime = 0;
        while (m_socket.Connected == false && m_connectingTime < 15)
        {
            m_connectingTime += Time.deltaTime;
            m_state = ConnectionState.Connecting;
            yield return 0;
        }

        // Connect失败后，Connected属性依然会返回为False,需要通过新连接上
        if (m_socket != null && m_socket.Connected == true)
        {
            m_state = ConnectionState.Connected;

            {
                m_sendCoroutine = StartSend();

                m_recvCoroutine = StartReceive();
            }
        }
        else
        {
           m_state = ConnectionState.ConnectFailed;
        }

        // Invoke the callback after the connect has success or failed.
        if (del != null)
        {
            del(m_state);
        }
    }

    /// <summary>
    /// Each frame is a 4-byte header: bytes 0 and 1 give the total length including the header (low
    /// byte first), and bytes 2 and 3 give the opcode. For example, {0x0C, 0x00, 0x34, 0x12} means
    /// 8 body bytes with opcode 0x1234. Poll with 1 microsecond checks readability without blocking
    /// the frame.
    /// </summary>
    public IEnumerator StartReceive()
    {
        while (m_socket == null)
        { // wait the first connect
            yield return 0;
        }

        byte[] header = new byte[4];

		int tProcessedPacket = 0;

        while (true)
        {
            if (m_socket.Connected && m_socket.Poll(1, SelectMode.SelectRead))
            {
                // read the head
                if (ForceReadByte(header, header.Length))
                {
                    // decrypt
                        OnDecrypt(header);

                    // A header length below 4 makes len negative; the array allocation then
                    // throws, and Update's catch turns that into NotConnect.
                    int len = ((header[0] | (header[1] << 8))) - 4;

                    PacketOpcode packetType = (PacketOpcode)(((header[2]) | (header[3] << 8))); //协议编号

                    byte[] bytes = new byte[len];
                    Debug.Log("----size: " + len);
                    // read the body
                    if (ForceReadByte(bytes, len))
                    {
                        /// 反序列化.....
                            Packet p = Packet.Parse(packetType, new MemoryStream(bytes));

                            if (p != null)
                            {
                                OnPacket(p);
                                // Iterates over a copy of the keys so a callback may change the
                                // dictionary; callbacks run after OnPacket has dispatched the
                                // packet.
                                foreach (int key in new List<int>(revCallBackDic.Keys))
                                {
                                    if (key == (int)p.m_packetType)
                                    {
                                        revCallBackDic[key]();
                                    }
                                }
                            }
                            else
                            {
                                Debug.LogError("Unhandler Opcode:0x" + ((int)packetType).ToString("X4"));
                            }
                    }
                }

				// The counter is checked after each read, so up to six packets are handled per
				// step before yielding.
				if(++tProcessedPacket > 5)
				{
					tProcessedPacket = 0;
					yield return null;
				}
            }
            else
            {
				tProcessedPacket = 0;
                yield return null;
            }
        }
    }

    /// <summary>
    /// Loops on blocking Receive until len bytes arrive, giving up after 1024 calls; on that limit,
    /// it closes the socket and marks it NotConnect. Returns true only when exactly len bytes were
    /// read. An exception marks the state NotConnect without closing the socket.
    /// </summary>
    private bool ForceReadByte(byte[] bytes, int len)
    {
        int offset = 0;
        int failedCount = 1024; // Avoid deadlock.

        try
        {
            if (len < 0)
            {
                Debug.LogWarning("ForceReadByte len < 0 Close this socket!");
                return false;
            }

            // force read
            while (offset < len && m_socket.Connected && failedCount-- > 0)
            {
                offset += m_socket.Receive(bytes, offset, (len - offset), SocketFlags.None);
            }

            if (failedCount <= 0 && offset < len)
            { // Close this socket when dead-loop.
                m_socket.Close();
                m_state = ConnectionState.NotConnect;
                Debug.LogWarning("ForceReadByte 1024 Close this socket! Current Length need read<" + len + "> has been read<" + offset + ">");
            }

            return offset == len;
        }
        catch (Exception e)
        {
            Debug.LogError("ForceReadByte Exception:" + e.Message);
            m_state = ConnectionState.NotConnect;
            return false;
        }
    }

    /// <summary>
    /// One reused MemoryStream serializes bodies. Packets leave strictly in queue order, one per
    /// step, and nothing leaves while Connected is false.
    /// </summary>
    public IEnumerator StartSend()
    {
        MemoryStream ms = new MemoryStream();

        while (true)
        {
            // 当连接失败或者连接中，那么消息会缓存在消息队列里
            while (this.Connected == false || m_pendingSendQueue.Count == 0)
            {
                yield return new WaitForSeconds(0.1f);
            }

            // serialize

            Packet pak = m_pendingSendQueue[0];
            m_pendingSendQueue.RemoveAt(0);

            ms.SetLength(0);
            Debug.Log("[NetManager]: Prepare send the login packet 0 " + pak.m_packetType.ToString("X"));
            TypeModel serializerType = PacketManager.Instance.GetSerializerType(pak.m_object);
            if (serializerType != null)
                serializerType.Serialize(ms, pak.m_object);
            else
            {
                yield return 0;
            }

            // The frame size must fit a short, so bodies up to 32763 bytes; the 4 added bytes
            // cover the length and opcode header.
            short packetSize = (short)ms.Length;
            packetSize += 4;

            byte[] protobuf = new byte[packetSize];

            // Serialize the Head(包头) - Length of the complete packet
            byte[] headBytes = TypeConvertUtil.shortToBytes(packetSize, true);
            protobuf[0] = headBytes[0];
            protobuf[1] = headBytes[1];


            // Serialize the Opcode(包的类型)
            short opcode = (short)pak.m_packetType;
            byte[] bytes = TypeConvertUtil.shortToBytes(opcode, true);

            protobuf[2] = bytes[0];
            protobuf[3] = bytes[1];

            if (pak.m_packetType == PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ)
            {
                Debug.Log("[NetManager]: Prepare send the login packet 2");
            }

            // 开启加密
            OnEncrypt(protobuf);

            if (pak.m_packetType == PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ)
            {
                Debug.Log("[NetManager]: Prepare send the login packet 3");
            }


            ms.Position = 0;
            // The body is copied in after OnEncrypt, starting at offset 4 behind the header.
            ms.Read(protobuf, 4, (int)ms.Length);
            m_socket.Send(protobuf);                                                        /// Here is the Send Function Call!

            // A reconnect request is followed by an extra yield before the next packet goes out.
            if (pak.m_packetType == PacketOpcode.C2GS_RECONNECT_REQ)
            {
                yield return new WaitForSeconds(1.5f);
            }
        }
    }

    /// <summary>
    /// append the packet to the pending list
    /// </summary>
    /// <param name="pak"></param>
    public void SendPacket(Packet pak)
    {
        Debug.Log("send packet " + pak.m_packetType);
        // Listed opcodes show the radar-scan indicator as soon as they are queued.
        if (Array.IndexOf(PacketManager.ShowHideRadarOpcode, (int)pak.m_packetType) != -1)
        {
            GUIRadarScan.Show();
        }

        // Reconnect requests jump to the front so they go out before anything queued while
        // disconnected.
        if (pak.m_packetType == PacketOpcode.C2GS_RECONNECT_REQ)
        {
            m_pendingSendQueue.Insert(0, pak);
        }
        else
        {
            m_pendingSendQueue.Add(pak);
        }
    }

    #endregion

    /// <summary>
    /// True whenever a socket object exists, even one still connecting or already disconnected by
    /// the peer.
    /// </summary>
    public bool IsValidate()
    {
        return m_socket != null;
    }
}
