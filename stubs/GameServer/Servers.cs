// Stand-in for the game's login server and game server, on 127.0.0.1: it answers the client's
// requests so that the game's code runs. The login server does the server's side of the SRP-6
// login proof with the client's own SecureRemotePassword; the game server answers each request
// with the response type that NetReceiver registers for its opcode, filled from the world file,
// and sends the pushes the world file lists after it (or before it). It computes nothing of the
// game's rules.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using Cryptography;
using ProtoBuf.Meta;
using sg;

/// <summary>
/// Plays both servers from the world file: Start first maps each opcode to its response and request
/// types, then opens one accept thread per listener and one background thread per connection. A
/// successful login proof stores the SRP shared secret under the world's account id. On a game
/// link, C2GS_LOGIN_GAME_SERVER_REQ or C2GS_RECONNECT_REQ is handled in this order: the pushes
/// marked before go out, then the answer in the clear, then, if a key is stored, the link's header
/// cipher switches to it, so the pushes marked after and every later header are encrypted.
/// DropGameLinks closes only game-server connections; Dispose stops the listeners but leaves open
/// links running.
/// </summary>
public class ServerStandIn : IDisposable
{
    static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

    readonly World m_world;
    readonly List<TcpListener> m_listeners = new List<TcpListener>();
    readonly ConcurrentDictionary<int, byte[]> m_sessionKeys = new ConcurrentDictionary<int, byte[]>();
    readonly ConcurrentQueue<string> m_log = new ConcurrentQueue<string>();
    Dictionary<int, Type> m_responseTypes;
    Dictionary<int, Type> m_requestTypes;
    volatile bool m_stopped;
    readonly List<TcpClient> m_gameLinks = new List<TcpClient>();

    public ServerStandIn(World world) { m_world = world; }

    public int RequestTypeCount { get { return m_requestTypes.Count; } }
    public int ResponseTypeCount { get { return m_responseTypes.Count; } }

    // Every request the servers received, as "LS OPCODE" / "GS OPCODE".
    public IEnumerable<string> Received { get { return m_log; } }

    public void Start(string host, int loginPort)
    {
        m_responseTypes = ResponseTypes();
        m_requestTypes = RequestTypes.Read();
        Listen(host, loginPort, ServeLogin);
        foreach (JsonObject gs in m_world.gameServers)
            Listen((string)gs["ip"], (int)gs["port"], ServeGame, true);
    }

    // Closes the open game-server links, as a server does that goes away (the client reconnects).
    public void DropGameLinks()
    {
        lock (m_gameLinks)
        {
            foreach (TcpClient c in m_gameLinks) c.Close();
            m_gameLinks.Clear();
        }
    }

    void Listen(string host, int port, Action<Framing> serve, bool game = false)
    {
        TcpListener listener = new TcpListener(IPAddress.Parse(host), port);
        listener.Start();
        m_listeners.Add(listener);
        Thread t = new Thread(() =>
        {
            while (!m_stopped)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                client.NoDelay = true;
                if (game) lock (m_gameLinks) m_gameLinks.Add(client);
                Thread c = new Thread(() =>
                {
                    using (client)
                    {
                        try { serve(new Framing(client.GetStream())); }
                        catch (Exception e) { Console.Error.WriteLine("server: " + e.Message); }
                    }
                });
                c.IsBackground = true;
                c.Start();
            }
        });
        t.IsBackground = true;
        t.Start();
    }

    public void Dispose()
    {
        m_stopped = true;
        foreach (TcpListener l in m_listeners) l.Stop();
    }

    // The response type NetReceiver registers for each opcode.
    static Dictionary<int, Type> ResponseTypes()
    {
        Dictionary<int, Type> types = new Dictionary<int, Type>();
        Type receiver = typeof(Packet).Assembly.GetType("NetReceiver");
        if (receiver == null) return types;
        foreach (MethodInfo m in receiver.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            foreach (PacketHandlerAttribute a in m.GetCustomAttributes(typeof(PacketHandlerAttribute), false))
                if (a.HandlerType != null) types[(int)a.PacketOpcodeID] = a.HandlerType;
        return types;
    }

    // ---- login server ----

    sealed class LoginSession
    {
        public SecureRemotePassword srp;
        public BigInteger verifier, secretB, publicB;
    }

    void ServeLogin(Framing link)
    {
        LoginSession session = null;
        PacketOpcode opcode;
        byte[] body;
        while (!m_stopped && link.Read(out opcode, out body))
        {
            m_log.Enqueue("LS " + opcode);
            switch (opcode)
            {
                case PacketOpcode.LOGIN_CHALLENGE_REQ:
                    session = Challenge(Framing.Decode<C2LS_Login_Challenge_Req>(body), link, opcode);
                    break;
                case PacketOpcode.LOGIN_PROOF_REQ:
                    Proof(session, Framing.Decode<C2LS_Login_Proof_Req>(body), link, opcode);
                    break;
                default:
                    object res = Answer(opcode, body);
                    if (res != null) link.Send(opcode, res);
                    break;
            }
        }
    }

    // The password is the one the client derives from its device id (LSNetManager), which a real
    // server would have stored when the device first registered.
    static string DevicePassword(string deviceId)
    {
        Type manager = typeof(Packet).Assembly.GetType("LSNetManager");
        string salt = (string)manager.GetField("sandHashKey", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        return HashUtilities.CalculateMD5Hash(deviceId + salt + deviceId.Substring(1, 3));
    }

    LoginSession Challenge(C2LS_Login_Challenge_Req req, Framing link, PacketOpcode opcode)
    {
        LoginSession s = new LoginSession();
        s.srp = new SecureRemotePassword(req.accountName, DevicePassword(req.deviceUniqueID));
        byte[] salt = SecureRemotePassword.RandomNumber().getBytes();
        s.srp.Salt = new BigInteger(HashUtilities.AddZeroFirst(salt));
        s.verifier = s.srp.Generator.modPow(s.srp.CredentialsHash, s.srp.Modulus);
        s.secretB = SecureRemotePassword.RandomNumber();
        s.publicB = (s.srp.Multiplier * s.verifier + s.srp.Generator.modPow(s.secretB, s.srp.Modulus)) % s.srp.Modulus;
        link.Send(opcode, new LS2C_Login_Challenge_Res { errorCode = 10000, b = s.publicB.getBytes(), salt = s.srp.Salt.getBytes() });
        return s;
    }

    void Proof(LoginSession s, C2LS_Login_Proof_Req req, Framing link, PacketOpcode opcode)
    {
        LS2C_Login_Proof_Res res = new LS2C_Login_Proof_Res();
        if (s == null) { res.errorCode = 10001; link.Send(opcode, res); return; }
        BigInteger a = new BigInteger(HashUtilities.AddZeroFirst(req.a));
        BigInteger u = s.srp.Hash(a, s.publicB);
        BigInteger secret = (a * s.verifier.modPow(u, s.srp.Modulus)).modPow(s.secretB, s.srp.Modulus);
        BigInteger m = s.srp.Hash(a, s.publicB, secret);
        if (m != new BigInteger(HashUtilities.AddZeroFirst(req.m1)))
        {
            res.errorCode = 10001;
            link.Send(opcode, res);
            return;
        }
        res.errorCode = 10000;
        res.m2 = s.srp.Hash(a, m, secret).getBytes();
        res.accountID = m_world.accountId;
        foreach (JsonObject gs in m_world.gameServers)
            res.allGameList.Add(JsonSerializer.Deserialize<LS2C_Login_Proof_Res.LoginGameServer>(gs.ToJsonString(), s_json));
        m_sessionKeys[res.accountID] = secret.getBytes();
        link.Send(opcode, res);
    }

    // ---- game server ----

    void ServeGame(Framing link)
    {
        PacketOpcode opcode;
        byte[] body;
        while (!m_stopped && link.Read(out opcode, out body))
        {
            m_log.Enqueue("GS " + opcode);
            object res = Answer(opcode, body);
            List<World.Push> pushes = Lookup(m_world.pushes, opcode);
            SendPushes(link, pushes, true);
            if (res != null) link.Send(opcode, res);
            if (opcode == PacketOpcode.C2GS_LOGIN_GAME_SERVER_REQ || opcode == PacketOpcode.C2GS_RECONNECT_REQ)
            {
                byte[] key;
                if (m_sessionKeys.TryGetValue(m_world.accountId, out key)) link.Crypt = new PacketCrypt(key);
            }
            SendPushes(link, pushes, false);
        }
    }

    // The pushes listed to go before the answer (or those after it).
    void SendPushes(Framing link, List<World.Push> pushes, bool beforeAnswer)
    {
        if (pushes == null) return;
        foreach (World.Push p in pushes)
        {
            PacketOpcode pushCode = ParseOpcode(p.opcode);
            Type t;
            if (p.before != beforeAnswer || !m_responseTypes.TryGetValue((int)pushCode, out t)) continue;
            link.Send(pushCode, Build(t, p.body));
        }
    }

    // The response NetReceiver registers for the opcode: the world file's fields for it, then
    // the request's same-named fields where the world file gives none.
    object Answer(PacketOpcode opcode, byte[] body)
    {
        Type t;
        if (!m_responseTypes.TryGetValue((int)opcode, out t)) return null;
        JsonObject given = Lookup(m_world.responses, opcode);
        object res = Build(t, given);
        Type reqType;
        if (!m_requestTypes.TryGetValue((int)opcode, out reqType)) return res;
        object req = RuntimeTypeModel.Default.Deserialize(new MemoryStream(body), null, reqType);
        foreach (PropertyInfo p in reqType.GetProperties())
        {
            PropertyInfo target = t.GetProperty(p.Name);
            if (target == null || !target.CanWrite || target.PropertyType != p.PropertyType) continue;
            if (given != null && given.ContainsKey(p.Name)) continue;
            target.SetValue(res, p.GetValue(req));
        }
        return res;
    }

    static object Build(Type t, JsonObject body)
    {
        if (body != null) return JsonSerializer.Deserialize(body.ToJsonString(), t, s_json);
        // With no world-file entry, the answer is a fresh instance whose int or enum errorCode is
        // set to 10000, the code the login answers here use for success; every other field keeps
        // its default.
        object res = Activator.CreateInstance(t);
        PropertyInfo error = t.GetProperty("errorCode");
        if (error != null && (error.PropertyType == typeof(int) || error.PropertyType.IsEnum))
            error.SetValue(res, error.PropertyType.IsEnum ? Enum.ToObject(error.PropertyType, 10000) : (object)10000);
        return res;
    }

    static T Lookup<T>(Dictionary<string, T> table, PacketOpcode opcode) where T : class
    {
        foreach (KeyValuePair<string, T> kv in table)
            if ((int)ParseOpcode(kv.Key) == (int)opcode) return kv.Value;
        return null;
    }

    static PacketOpcode ParseOpcode(string s)
    {
        int n;
        // World-file keys may be opcode numbers or PacketOpcode names, so "5" and a name both
        // match; an unknown name makes Enum.Parse throw.
        if (int.TryParse(s, out n)) return (PacketOpcode)n;
        return (PacketOpcode)Enum.Parse(typeof(PacketOpcode), s);
    }
}
