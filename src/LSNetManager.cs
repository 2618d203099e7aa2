/*
 * Runs the client side of the login-server handshake and then hands the player off to a game
 * server. A session starts with RequestCheckChannelAndVersion; its reply can route through a
 * third-party session check. RequestLoginChallenge then builds the SRP client object, and
 * ReceiveLoginChallenge answers the server's B and salt with A and the proof M. ReceiveLoginProof
 * picks CurrGameServer and publishes the session key and player id. ReceiveLoginConfirmGameServer
 * connects through Globals.Instance.MGSNetManager. srpProtocol and CurrGameServer are shared
 * across these steps, so the calls must come in this order: a challenge reply arriving before
 * RequestLoginChallenge finds srpProtocol null.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

using sg;
using ProtoBuf;

using Cryptography;

/// <summary>
/// Login-server connection; the base NetManager frames and queues packets, while this subclass
/// turns server replies into the next login request.
/// </summary>
public class LSNetManager : NetManager {

    /// <summary>
    /// Mixed into the password source in every build branch of RequestLoginChallenge, so changing
    /// it changes every derived password and therefore the MD5 value given to SRP.
    /// </summary>
    private const string sandHashKey = "YOUR_DEVICE_HASH_SALT";

    // 玩家是否已经成功登录
    private bool m_hasLogined = false;

    /// <summary>
    /// SRP协议管理器:Secure Remote Password protocol
    /// </summary>
    private SecureRemotePassword srpProtocol;

    /* 游戏服 登录状态 */
    public enum GSLoginState
    {
        /// <summary>
        /// Explicit start at 1 gives the values 1, 2 and 3, matched against the server's short
        /// loginState in ReceiveLoginProof.
        /// </summary>
        LatestLogin = 1, // 最近登陆
        OnceLogin,       // 曾经登陆
        NeverLogin       // 从未登陆
    }
    /* 游戏服推荐状态 */
    public enum GSRecommendState
    {
        /// <summary>
        /// Values 1 and 2, matched against the server's short recommendState when no latest-login
        /// server exists.
        /// </summary>
        NotRecommend = 1, // 不推荐
        Recommend         // 推荐
    }

    /// <summary>
    /// Becomes true only when a proof reply is processed (not buffered); a failed proof reply sets
    /// it back to false.
    /// </summary>
    public bool IsUserVerify { get; internal set; }

    /// <summary>
    /// Returns null until RequestLoginChallenge has created the SRP object; after that it converts
    /// the raw session key bytes to a string with HashUtilities.ArrayToString.
    /// </summary>
    public string SrpSessionKey()
    {
        if (srpProtocol != null)
        {
            return HashUtilities.ArrayToString(srpProtocol.SessionKeyRaw.getBytes());
        }
        return null;
    }

    /// <summary>
    /// Set in ReceiveLoginProof and read for ip and port by ReceiveLoginConfirmGameServer. It is
    /// not cleared before the search, so a value from an earlier call survives when nothing
    /// matches.
    /// </summary>
    public LS2C_Login_Proof_Res.LoginGameServer CurrGameServer { get; set; }

    /// <summary>
    /// The full list from the proof reply, kept as received; selection happens separately into
    /// CurrGameServer.
    /// </summary>
    public List<LS2C_Login_Proof_Res.LoginGameServer> AllGameServers { get; set; }


    /// <summary>
    /// Adds nothing to the base dispatch.
    /// </summary>
    protected override void OnPacket(Packet pak)
    {
        base.OnPacket(pak);

    }

    /// <summary>
    /// Pumps the base receive, send and reconnect logic only until the game-server confirmation
    /// sets m_hasLogined; after that this connection is left idle.
    /// </summary>
    public override void Update()
    {
        if (!m_hasLogined)
        {
            base.Update();
        }
    }

    /// <summary>
    /// Both hooks are empty, so login-server headers and bodies pass through unchanged.
    /// </summary>
    public override void OnEncrypt(byte[] data)
    {
    }
    public override void OnDecrypt(byte[] data)
    {
    }
    //发送验证渠道和版本
    public void RequestCheckChannelAndVersion(string channel, string version)
    {
        // Only forwards; the reply arrives in ReceiveCheckChannelAndVersion.
        NetSender.Instance.RequestCheckChannelAndVersion(channel, version);
    }
    //验证渠道和版本返回
    public void ReceiveCheckChannelAndVersion(Packet pak)
    {
        // The cast assumes the packet object is this reply type; any other type throws
        // InvalidCastException.
        LS2C_Channel_And_Version_Res packet = (LS2C_Channel_And_Version_Res)pak.m_object;
        Debug.Log("ReceiveCheckChannelAndVersion : errorCode : " + packet.errorCode);
        // Only 10000 continues the login and only 10037 with isEnforceUpgrade shows a dialog;
        // every other code is just logged.
        if (packet.errorCode == 10000)
        {
            // UC builds skip the direct login and first verify the SDK session id; the reply
            // continues in ReceiveTh3PlatformVerifySession.
            if (GameDefines.OutputVerDefs == OutputVersionDefs.UCAndroid || GameDefines.OutputVerDefs == OutputVersionDefs.UCiPhone)
            {
                NetSender.Instance.RequestTh3PlatformVerifySession(UCGameSdk.getSid(), "uc");
            }
            else
            {
                Debug.Log("ReceiveCheckChannelAndVersion : OutputVerDefs : " + GameDefines.OutputVerDefs);
                // ChinaMobile builds using the SDK stop here and show or refresh GUIPreLogin,
                // reusing an open window instead of creating a second one.
                if (GameDefines.Setting_IsUseSDK && GameDefines.OutputVerDefs == OutputVersionDefs.ChinaMobile)
                {
                    GUIPreLogin ps = Globals.Instance.MGUIManager.GetGUIWindow<GUIPreLogin>();

                    if (ps == null)
                    {
                        Globals.Instance.MGUIManager.CreateWindow<GUIPreLogin>(gui => { gui.UpdateGUI(); });
                    }
                    else
                    {
                        ps.UpdateGUI();
                    }
                }
                else
                {
                    //直接进入游戏
                    RequestLoginChallenge(GameDefines.Setting_LoginName, GameDefines.Setting_LoginPass);
                }
            }
        }
        else if (packet.errorCode == 10037)
        {
            if (packet.isEnforceUpgrade)
            {
                // The download target is stored before the dialog opens; when isEnforceUpgrade is
                // false nothing happens for 10037.
                GameDefines.DownloadSkipToUrl = packet.versionDownload;
                Globals.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog gui)
                {
                    gui.SetDialogType(EDialogType.CHECK_VERSION);
                    gui.SetTextAnchor(ETextAnchor.MiddleCenter);
                }, EDialogStyle.DialogOkCancel);
            }
        }
    }
    //接收UC SDK返回的UCuid
    public void ReceiveTh3PlatformVerifySession(Packet pak)
    {
        LS2C_Verify_Session_Res packet = (LS2C_Verify_Session_Res)pak.m_object;
        if (packet.errorCode == 10000)
        {
            if (GameDefines.OutputVerDefs == OutputVersionDefs.UCAndroid || GameDefines.OutputVerDefs == OutputVersionDefs.UCiPhone)
            {
                // The platform cuid becomes both the login name and ThirdPartyPlatform.UserUniqId
                // before the challenge starts. Builds other than UC ignore this reply, even with
                // errorCode 10000.
                GameDefines.Setting_LoginName = packet.cuid.ToString();
                ThirdPartyPlatform.UserUniqId = packet.cuid;
                RequestLoginChallenge(GameDefines.Setting_LoginName, GameDefines.Setting_LoginPass);
                Debug.Log("UC SDK UserUniqId " + ThirdPartyPlatform.UserUniqId);
            }
        }
    }
    //发送账号密码到login
    public void RequestLoginChallenge(string account, string password)
    {
        // Chooses account name, password source and cooperateId from the build type. Most branches
        // replace the given password with the device id, the salt constant and device-id
        // characters 1 to 3. For id "A1B2C3D4", Substring(1, 3) is "1B2", giving "A1B2C3D4" + salt
        // + "1B2". Ids shorter than 4 characters make Substring throw ArgumentOutOfRangeException.
        Debug.Log(@"RequestLoginChallenge :  account : " + account);
        string accountName = account;
        string hashPwd = password;
        string deviceUniqueId = SystemInfo.deviceUniqueIdentifier;
        // Default partner id; branches that don't set their own (ChinaMobile, NGSteam, IOSTest,
        // AndroidMmog, WIFIOnly) send this value.
        string cooperateId = "gfan";
        Debug.LogError("------------- " + GameDefines.OutputVerDefs.ToString());
        // WIFIOnly logs in with the fixed account "100" whatever the device id is.
        if (GameDefines.OutputVerDefs == OutputVersionDefs.WIFIOnly)
        {
            accountName = ParseNumberString(deviceUniqueId);
            accountName = "100"; //WIFI版本默认账号100
            string tempKey = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + tempKey;
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.GfanAndroid || GameDefines.OutputVerDefs == OutputVersionDefs.GfaniPhone)
        {
            string gfanSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + gfanSign;
            cooperateId = "gfan";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.Nd91Android)
        {
            string nd91Sign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + nd91Sign;
            cooperateId = "91";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.Nd91iPhone)
        {
            string nd91iSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + nd91iSign;
            cooperateId = "91";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.UCAndroid || GameDefines.OutputVerDefs == OutputVersionDefs.UCiPhone)
        {
            string ucSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + ucSign;
            cooperateId = "uc";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.PPAndroid)
        {
            string ppSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + ppSign;
            cooperateId = "pp";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.PPiPhone)
        {
            string ppSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + ppSign;
            cooperateId = "pp";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.KYIOS)
        {
            string kySign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + kySign;
            cooperateId = "kuaiyong";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.TBTIOS)
        {
            string tbtSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + tbtSign;
            cooperateId = "tongbu";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.HaimaIOS)
        {
            string haimaSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + haimaSign;
            cooperateId = "haima";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.AisiIOS)
        {
            string haimaSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + haimaSign;
            cooperateId = "i4";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.ItoolsIOS)
        {
            string itoolsSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + itoolsSign;
            cooperateId = "itools";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.MiAndroid || GameDefines.OutputVerDefs == OutputVersionDefs.MiiPhone)
        {
            string mi91Sign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + mi91Sign;
            cooperateId = "mi";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.IOSTest)
        {
            accountName = ParseNumberString(deviceUniqueId);
            string tempSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + tempSign;
            cooperateId = "gfan";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.IPAYiPhone)
        {
            string ipaySign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + ipaySign;
            cooperateId = "ipay";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.ChinaMobile)
        {
            // When chinaMobileNoRegister is false, the stored ChinaMobile device id is the
            // account. Otherwise the account is the digits of "ChinaMobile" + id, which
            // ParseNumberString caps at 9 for this build.
            if (GameDefines.chinaMobileNoRegister == false)
            {
                accountName = GameDefines.chinaMobileDeviceID;
            }

            else
            {
                accountName = ParseNumberString("ChinaMobile" + deviceUniqueId);
            }

            string chinaMobileSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + chinaMobileSign;
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.NGSteam)
        {
            // Steam account names are the digits of the device id, for example "a1b2c3" gives
            // "123".
            accountName = ParseNumberString(deviceUniqueId);
            string steamSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + steamSign;
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.FLAndroid)
        {
            string flSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + flSign;
            cooperateId = "flandroid";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.FLIOS)
        {
            string flSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + flSign;
            cooperateId = "flandroid";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.Duoku)
        {
            string dksign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + dksign;
            cooperateId = "duoku";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.WDJAndroid)
        {
            string wdjSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + wdjSign;
            cooperateId = "wandoujia";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.AZAndroid)
        {
            string azSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + azSign;
            cooperateId = "anzhi";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.DLAndroid)
        {
            string dlSign = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + dlSign;
            cooperateId = "dangle";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.Android360)
        {
            string sign360 = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + sign360;
            cooperateId = "360";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.AndroidLenovo)
        {
            string signLenovo = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + signLenovo;
            cooperateId = "lenovo";
        }
        else if (GameDefines.OutputVerDefs == OutputVersionDefs.AndroidMmog)
        {
            string signMmog = deviceUniqueId.Substring(1, 3);
            hashPwd = deviceUniqueId + sandHashKey + signMmog;
            cooperateId = "gfan";
        }


        // Only the MD5 of the password source reaches SRP. The account is upper-cased for SRP but
        // sent as-is in the challenge request. A new SRP object replaces any earlier one, which
        // discards a handshake still in progress.
        string md5HashPwd = HashUtilities.CalculateMD5Hash(hashPwd);
        srpProtocol = new SecureRemotePassword(accountName.ToUpper(), md5HashPwd);

        Debug.Log(@"userAccount : " + accountName + @"    deviceUniqueId : " + deviceUniqueId + @"    cooperateId : " + cooperateId);

        // The challenge request carries no password material; A and the proof M follow in
        // ReceiveLoginChallenge.
        NetSender.Instance.RequestLoginChallenge(accountName, deviceUniqueId, cooperateId);
		Debug.Log(accountName + " " + deviceUniqueId + " " + cooperateId);
    }
    /*
     * 根据平台唯一标识码生成只有数字组成的Gfan账户名
     * (代替掉原有的GfanID)
     */
    private string ParseNumberString(string deviceUniqueId)
    {
        // Keeps the digits in order and drops everything else. The length check runs after
        // appending, so the result stops at maxLength + 1 digits: 19 normally and 9 for
        // ChinaMobile. An id with no digits yields "188888".
        StringBuilder builder = new StringBuilder();
        int maxLength = 18;

        if (GameDefines.OutputVerDefs == OutputVersionDefs.ChinaMobile)
        {
            maxLength = 8;
        }

        for (int i = 0; i < deviceUniqueId.Length; i++)
        {
            char ch = deviceUniqueId[i];
            if (Char.IsDigit(ch))
            {
                builder.Append(ch);

                if (builder.Length > maxLength)
                { // 为了控制最终长度
                    break;
                }
            }
        }

        if (builder.Length == 0)
        {
            return "188888";
        }

        return builder.ToString();
    }
    //接收login返回登陆
    public void ReceiveLoginChallenge(Packet pak)
    {
        // The 10000 branch needs srpProtocol from RequestLoginChallenge; it is dereferenced
        // without a null check.
        LS2C_Login_Challenge_Res packet = (LS2C_Login_Challenge_Res)pak.m_object;
        if (packet.errorCode == 10000)
        {
            // Server B and the salt go through HashUtilities.AddZeroFirst before becoming
            // BigIntegers. Both are assigned before A and M are read, because in SRP the client
            // proof depends on them.
            srpProtocol.PublicEphemeralValueB = new BigInteger(HashUtilities.AddZeroFirst(packet.b));
            srpProtocol.Salt = new BigInteger(HashUtilities.AddZeroFirst(packet.salt));
            byte[] clientPublicEphemeralValue_A = srpProtocol.PublicEphemeralValueA.getBytes();
            byte[] clientSessionKeyProof_M = srpProtocol.ClientSessionKeyProof_M.getBytes();
            NetSender.Instance.RequestLoginProof(clientPublicEphemeralValue_A, clientSessionKeyProof_M);
        }
        else
        {
            // A rejected challenge clears the stored password, so a retry needs it entered again.
            GameDefines.Setting_LoginPass = string.Empty;
            Debug.Log("[LSNetManager]: " + packet.errorCode + " In ReceiveLoginChallenge");
        }
    }
    //接受login发送的服务器列表
    public void ReceiveLoginProof(Packet pak)
    {
        LS2C_Login_Proof_Res packet = (LS2C_Login_Proof_Res)pak.m_object;
        if (packet.errorCode == 10000)
        {
            // While the starter animation runs, the whole packet is parked in
            // m_bufferLoginProofPacket and none of the steps below run here.
            if (Globals.Instance.MStarter.isAnimationOn)
            {
                Globals.Instance.MStarter.m_bufferLoginProofPacket = pak;
            }
            else
            {
                srpProtocol.ServerProof = new BigInteger(HashUtilities.AddZeroFirst(packet.m2));
                IsUserVerify = true;

                AllGameServers = packet.allGameList;
                // Selection order: the first server whose loginState is LatestLogin; otherwise the
                // first one marked Recommend. If neither exists, the method logs and returns with
                // IsUserVerify already true but no session key or player data published.
                foreach (LS2C_Login_Proof_Res.LoginGameServer server in packet.allGameList)
                {
                    if (server.loginState == (short)GSLoginState.LatestLogin)
                    {
                        CurrGameServer = server;
                        break;
                    }
                }
                if (CurrGameServer == null)
                {
                    foreach (LS2C_Login_Proof_Res.LoginGameServer server in packet.allGameList)
                    {
                        if (server.recommendState == (short)GSRecommendState.Recommend)
                        {
                            CurrGameServer = server;
                            break;
                        }
                    }
                }

                if (CurrGameServer == null)
                {
                    Debug.Log(@"[LSNetManager]: The server data has some wrong.");
                    return;
                }

                // The same SRP session key goes to the game-server manager as bytes and to the
                // actor data as lowercase hex, two digits per byte; for example, {0x0A, 0xFF}
                // becomes "0aff".
                Globals.Instance.MGSNetManager.sessionKey = srpProtocol.SessionKeyRaw.getBytes();
                Globals.Instance.MGameDataManager.MActorData.PlayerID = packet.accountID;
                Globals.Instance.MGameDataManager.MActorData.PresentServerName = CurrGameServer.name;

                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < Globals.Instance.MGSNetManager.sessionKey.Length; i++)
                {
                    builder.Append(Globals.Instance.MGSNetManager.sessionKey[i].ToString("x2"));
                }
                Globals.Instance.MGameDataManager.MActorData.SessionKey = builder.ToString();

                // 转向到欢迎界面
                GUIPreLogin ps = Globals.Instance.MGUIManager.GetGUIWindow<GUIPreLogin>();

                // Reuses an open GUIPreLogin if one exists, otherwise creates it and switches to
                // the welcome view once it is built.
                if (ps != null)
                {
                    ps.EnterWelcomGUI();
                }
                else
                {
                    Globals.Instance.MGUIManager.CreateWindow<GUIPreLogin>(gui => { gui.EnterWelcomGUI(); });
                }
            }
        }
        else
        {
            IsUserVerify = false;
            GameDefines.Setting_LoginPass = string.Empty;
            Debug.Log("[LSNetManager]: " + packet.errorCode + " In ReceiveLoginProof");
        }
    }
    //接收login确认游戏服务器消息
    public void ReceiveLoginConfirmGameServer(Packet pak)
    {
        LS2C_Confirm_Server_Res packet = (LS2C_Confirm_Server_Res)pak.m_object;
        if (packet.errorCode == 10000)
        {
            // Setting m_hasLogined first stops Update from pumping this connection. CurrGameServer
            // must be set by then, or reading its ip throws.
            m_hasLogined = true;
            RequestEnterGameServer(CurrGameServer.ip, CurrGameServer.port);
            Debug.Log("[LSNetManager]: Success In ReceiveLoginConfirmGameServer");
        }
        else
        {
            Debug.Log("[LSNetManager]: " + packet.errorCode + " In ReceiveLoginConfirmGameServer");
        }
    }
    //发送请求到游戏服
    public void RequestEnterGameServer(string ip, int port)
    {
        // The enter request is sent only when the game-server socket reports Connected, using the
        // PlayerID and SessionKey stored in ReceiveLoginProof; other connection states do nothing
        // here. BeginConnect only starts a connection when that manager is NotConnect.
        Globals.Instance.MGSNetManager.BeginConnect(ip, port,
            delegate(ConnectionState state)
            {
                if (state == ConnectionState.Connected)
                {
                    Globals.Instance.MGUIManager.CreateWindow<GUILoading>(
                        delegate(GUILoading gui)
                        {
                            Debug.Log("[LSNetManager]: Success In RequestEnterGameServer");

                            NetSender.Instance.RequestEnterGameServer(
                                Globals.Instance.MGameDataManager.MActorData.PlayerID,
                                Globals.Instance.MGameDataManager.MActorData.SessionKey);

                            gui.SetVisible(false);
                            gui.LoadingType = GUILoading.ELoadingType.CONNECT_SERVER;
                        });
                }
            });
    }
}
