/*
 * Game-server connection built on NetManager, adding a heartbeat, reconnect handling and packet
 * encryption. Update sends a heartbeat every HB_SEND_INTERVAL seconds once the client has entered
 * the server, and counts sends that ReceiveHeartBeat has not answered. Too many unanswered sends
 * trigger ReconnectServer, which also clears the entered flag and the cipher. StartCrypt turns
 * both back on; until it runs, OnEncrypt and OnDecrypt do nothing.
 */
using UnityEngine;
using ProtoBuf;
using ICSharpCode.SharpZipLib.Zip.Compression;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;

/// <summary>
/// GameServer网络通讯操作类
/// </summary>
public class GSNetManager : NetManager
{
    public static readonly int RECONNECT_FAIL_LIMIT = 3;
    public static readonly int HB_SEND_FAIL_LIMIT = 3;
    public static readonly float HB_SEND_INTERVAL = 30.0f;
    public static readonly float HB_C2GS_OVER_TIME = 10.0f;

    private long hbSendTime;
    private long hbReceiveTime;
    private float hbIntervalTimer;
    private int hbSendCount;
    private float hbConnectTimer;

    public bool HasEnterGS { get; set; }
    
    public GSNetManager()
    {
        //现在GS是随时可以连接的
        m_state = NetManager.ConnectionState.NotConnect;
        //包序号是一定要的
        m_sequencePacket = true;

        reconnectCount = 0;
        reconnectInterval = 0.0f;
        hbSendTime = 0;
        hbReceiveTime = 0;
        hbIntervalTimer = 0;
        hbSendCount = 0;
        hbConnectTimer = 0;

        HasEnterGS = false;
        isEncryptProtol = false;
    }

    public void RequestHeartBeat()
    {
        // The count rises once per send, so the fifth call after four unanswered heartbeats
        // reconnects instead of sending.
        if (hbSendCount > HB_SEND_FAIL_LIMIT)
        {
            ReconnectServer();

            Debug.Log("[HeartBeat:]The net connect is lost. will try reconnect the net.");
            return;
        }
        hbSendCount++;
        NetSender.Instance.RequestHeartBeat();
    }

    public void ReceiveHeartBeat()
    {
        hbSendCount = 0;
    }

    protected override void ReconnectServer()
    {
        base.ReconnectServer();
        hbSendCount = 0;

        HasEnterGS = false;
        isEncryptProtol = false;
        // Dropping the cipher makes the next StartCrypt build a new one from the current
        // sessionKey. Heartbeats pause until then, because HasEnterGS is false.
        packetCrypt = null;
    }

    protected override void ReconnectDoneProc(NetManager.ConnectionState state)
    {
        if (state == NetManager.ConnectionState.Connected)
        {
            reconnectCount = 0;
            int playerId = Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID;
            NetSender.Instance.RequestReConnectGameServer(playerId);

            Debug.Log("[Reconnect:]Try reconnect game server is successful.");
        }
        else if (state == NetManager.ConnectionState.ConnectFailed || state == NetManager.ConnectionState.ConnectTimeout)
        {
            reconnectCount++;
            // The dialog appears on every third failure (3, 6, 9…) or when no network is reported,
            // and only when the GUI manager is present.
            if (reconnectCount % RECONNECT_FAIL_LIMIT == 0 || Singleton<Globals>.Instance.MConnectManager.GetCurrNetworkInfo() == string.Empty)
            {
                Debug.Log("[Reconnect:]The connect time is too long. please quit game.");

                string MSG_NET_ERROR = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23200002);
                if (Singleton<Globals>.Instance.MGUIManager)
                {
                    Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
                    {
                        gui.SetDialogType(EDialogType.CHECK_NETWORK, new object[] { MSG_NET_ERROR });
                    }, EDialogStyle.DialogOk, null);
                }
            }
            Debug.Log("[Reconnect:]The connect request is failed.");
        }
        Debug.Log("[Reconnect:]Try reconnect game server count is " + reconnectCount);
    }

    #region Encrypt
    public void printKey(byte[] ar)
    {
        string str = string.Empty;
        for (int i = 0; i < ar.Length; i++)
        {
            // Two lowercase hex digits per byte.
            str += ar[i].ToString("x2");
        }
        Debug.Log(str);
    }
    public void StartCrypt()
    {
        HasEnterGS = true;
        isEncryptProtol = true;
        
        // An existing cipher is kept; only ReconnectServer clears it.
        if (packetCrypt == null)
        {
            packetCrypt = new Cryptography.PacketCrypt(this.sessionKey);
        }
    }
    public override void OnEncrypt(byte[] data)
    {
        if (!isEncryptProtol) return;
        // isEncryptProtol is only true after StartCrypt has set packetCrypt, so the cipher is
        // present here.
        packetCrypt.Encrypt(data, 0, 4);
    }

    public override void OnDecrypt(byte[] data)
    {
        if (!isEncryptProtol) return;
        packetCrypt.Decrypt(data, 0, 4);
    }
    #endregion

    #region Update
    public override void Update()
    {
        base.Update();
        if (!IsValidate() || m_state != NetManager.ConnectionState.Connected || !HasEnterGS)
        {
            return;
        }

        // The timer only advances while the checks above pass, so time spent disconnected or
        // before entering the server does not count.
        if (hbIntervalTimer >= HB_SEND_INTERVAL)
        {
            hbIntervalTimer = 0;
            RequestHeartBeat();
        }
        else
        {
            hbIntervalTimer += Time.deltaTime;
        }
    }
    #endregion
}
