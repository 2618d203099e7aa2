/*
 * Tests the login path against the harness's server and against a bare TcpListener. It covers a
 * full login that lists a server and enters the game server, a proof made with the wrong password,
 * the wire framing of the first request and its answer, and the header cipher on its own. The
 * framing test reads raw bytes off the socket, so it checks the exact layout the client writes.
 * That layout is two bytes of length that count the four-byte header, then two bytes of opcode,
 * both low byte first, then the protobuf body.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Cryptography;
using ProtoBuf.Meta;
using sg;
using Xunit;

public class LoginTests
{
    static bool WindowOpen<T>() where T : GUIWindow
    {
        return Globals.Instance.MGUIManager.GetGUIWindow<T>() != null;
    }

    [Fact]
    public void LoginPassesTheProofListsTheServerAndEntersTheGameServerWithItsSessionKey()
    {
        using (GameHarness game = new GameHarness())
        {
            Assert.True(game.RunUntil(() => WindowOpen<GUIPreLogin>()));
            Assert.Contains("WelcomeRoot/ServerList/ServerItemPreb(Clone) [UIListButton] text=\"1\"", game.Player.Execute("show GUIPreLogin"));
            Assert.True(Globals.Instance.MLSNetManager.IsUserVerify);
            // Before the enter button is tapped, only these three login server requests have
            // reached the server, and in this order.
            Assert.Equal(new[] { "LS CHANNEL_AND_VERSION_REQ", "LS LOGIN_CHALLENGE_REQ", "LS LOGIN_PROOF_REQ" }, game.Server.Received.ToArray());

            game.Player.Execute("tap GUIPreLogin/WelcomeRoot/EnterGameBtn");
            // The request after the enter answer goes out with an encrypted header: the server
            // reads its opcode only with the same session key.
            Assert.True(game.RunUntil(() => game.Server.Received.Count(s => s.StartsWith("GS ")) >= 2));
            string[] gs = game.Server.Received.Where(s => s.StartsWith("GS ")).ToArray();
            Assert.Equal("GS C2GS_LOGIN_GAME_SERVER_REQ", gs[0]);
            // Substring(3) drops the "GS " prefix; every name left must be a defined opcode, which
            // holds only if the server decrypted each header with the session key.
            Assert.All(gs, s => Assert.True(System.Enum.IsDefined(typeof(PacketOpcode), s.Substring(3)), s));
            Assert.True(Globals.Instance.MGSNetManager.HasEnterGS);
        }
    }

    [Fact]
    public void AFailedLoginProofListsNoServer()
    {
        using (GameHarness game = new GameHarness())
        {
            Assert.True(game.RunUntil(() => game.Server.Received.Contains("LS LOGIN_CHALLENGE_REQ")));
            // The client's credentials no longer match the ones the challenge was made for.
            typeof(LSNetManager).GetField("srpProtocol", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(Globals.Instance.MLSNetManager, new SecureRemotePassword("100", "not the password"));
            Assert.True(game.RunUntil(() => game.Server.Received.Contains("LS LOGIN_PROOF_REQ")));
            // Sixty more steps give any answer to the proof time to arrive before the checks.
            game.RunUntil(() => false, 60);

            Assert.False(Globals.Instance.MLSNetManager.IsUserVerify);
            Assert.False(WindowOpen<GUIPreLogin>());
            Assert.Null(Globals.Instance.MLSNetManager.AllGameServers);
        }
    }

    [Fact]
    public void TheClientFramesEachPacketWithItsLengthAndOpcode()
    {
        TcpListener fake = new TcpListener(IPAddress.Loopback, 0);
        fake.Start();
        GameDefines.LoginServerPort = ((IPEndPoint)fake.LocalEndpoint).Port;
        using (GameHarness game = new GameHarness(startServer: false))
        {
            // The port is set again inside the harness scope and written to the config file, so
            // the client connects to the fake listener.
            GameDefines.LoginServerPort = ((IPEndPoint)fake.LocalEndpoint).Port;
            GameDefines.WriteConfigFile();
            TcpClient client = null;
            // The client is accepted lazily once a connection is pending, and the wait goes on
            // until a whole four-byte header can be read.
            Assert.True(game.RunUntil(() => (client = client ?? (fake.Pending() ? fake.AcceptTcpClient() : null)) != null && client.Available >= 4));
            NetworkStream stream = client.GetStream();
            byte[] header = new byte[4];
            stream.ReadExactly(header, 0, 4);
            // For example, header bytes 10 and 0 give a length of 10, which leaves a body of 6
            // bytes.
            int length = header[0] | (header[1] << 8);
            Assert.Equal((int)PacketOpcode.CHANNEL_AND_VERSION_REQ, header[2] | (header[3] << 8));
            byte[] body = new byte[length - 4];
            stream.ReadExactly(body, 0, body.Length);
            C2LS_Channel_And_Version_Req req = (C2LS_Channel_And_Version_Req)RuntimeTypeModel.Default.Deserialize(new MemoryStream(body), null, typeof(C2LS_Channel_And_Version_Req));
            Assert.Equal(GameDefines.GameChannel, req.channelId);
            Assert.Equal(GameDefines.GameVersion, req.versionNum);

            // The answer, framed the same way, moves the client on to the login challenge.
            MemoryStream ms = new MemoryStream();
            RuntimeTypeModel.Default.Serialize(ms, new LS2C_Channel_And_Version_Res { errorCode = 10000 });
            byte[] answer = new byte[ms.Length + 4];
            // The length written includes the four header bytes; answer[3] keeps its zero from
            // allocation, so the opcode's high byte goes out as 0.
            answer[0] = (byte)answer.Length;
            answer[1] = (byte)(answer.Length >> 8);
            answer[2] = (byte)PacketOpcode.CHANNEL_AND_VERSION_REQ;
            ms.ToArray().CopyTo(answer, 4);
            stream.Write(answer, 0, answer.Length);
            Assert.True(game.RunUntil(() => client.Available >= 4));
            stream.ReadExactly(header, 0, 4);
            Assert.Equal((int)PacketOpcode.LOGIN_CHALLENGE_REQ, header[2] | (header[3] << 8));
            client.Close();
        }
        fake.Stop();
    }

    [Fact]
    public void TheHeaderCipherOpensOnlyWithTheSameSessionKey()
    {
        byte[] key = { 7, 1, 200, 33, 90 };
        PacketCrypt client = new PacketCrypt(key);
        PacketCrypt server = new PacketCrypt(key);
        PacketCrypt stranger = new PacketCrypt(new byte[] { 8, 2, 201, 34, 91 });
        // Client and server are used in lockstep, one encrypt and one matching decrypt per round
        // over five different headers, so the server must open each header while the stranger's
        // key must not.
        for (int n = 0; n < 5; n++)
        {
            byte[] header = { (byte)(10 + n), 0, 2, 16 };
            byte[] sent = (byte[])header.Clone();
            client.Encrypt(sent, 0, 4);
            Assert.NotEqual(header, sent);
            byte[] wrong = (byte[])sent.Clone();
            stranger.Decrypt(wrong, 0, 4);
            Assert.NotEqual(header, wrong);
            server.Decrypt(sent, 0, 4);
            Assert.Equal(header, sent);
        }
    }
}
