using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;

/// <summary>
/// The program as the player starts it, in one process with the server stand-in: a fresh data
/// folder whose config file points the login server at a free port on this machine.
/// </summary>
public sealed class GameHarness : IDisposable
{
    public readonly string DataPath;
    public readonly ServerStandIn Server;
    public readonly PlayerSession Player;
    public readonly World World;

    public GameHarness(World world = null, bool startServer = true, Action configure = null, bool tutorialDone = false)
    {
        DataPath = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("PROGRAM_DATA_PATH", DataPath);
        EngineLoop.Reset();
        ForgetTheLastGame();
        // The settings start from their defaults, not from what the last test chose.
        GameDefines.Setting_IsAutoLogin = false;
        GameDefines.Setting_IsGuest = false;
        GameDefines.Setting_Language = 0;
        GameDefines.Setting_MusicVol = GameDefines.Setting_SoundVol = 100;
        GameDefines.Setting_ScreenQuality = 1;
        GameDefines.Setting_Gravity = false;
        GameDefines.Setting_ShakeEnable = true;
        GameDefines.Setting_SkipCopyCameraTrack = false;
        GameDefines.LoginServerPort = FreePort();
        GameDefines.OutputVerDefs = OutputVersionDefs.WIFIOnly;
        GameDefines.Setting_IsUseSDK = false;
        GameDefines.Setting_LoginName = string.Empty;
        GameDefines.Setting_LoginPass = string.Empty;
        GameDefines.chinaMobileNoRegister = false;
        GameDefines.chinaMobileDeviceID = string.Empty;
        if (configure != null) configure();
        GameDefines.WriteConfigFile();
        // A device that has played the first battle of the tutorial before.
        if (tutorialDone) File.WriteAllText(Path.Combine(DataPath, "1EnterGameTeachingDone.txt"), "");

        World = world ?? new World();
        if (World.gameServers.Count == 0)
            World.gameServers.Add(new JsonObject { ["id"] = 1, ["ip"] = "127.0.0.1", ["port"] = FreePort(), ["name"] = "1", ["loginState"] = 1, ["recommendState"] = 2 });
        if (startServer)
        {
            Server = new ServerStandIn(World);
            Server.Start("127.0.0.1", GameDefines.LoginServerPort);
        }
        Player = new PlayerSession { Sleep = false };
        Player.Start();
    }

    /// <summary>
    /// The example world that ships with the server stand-in, its game server on a free port.
    /// </summary>
    public static World ExampleWorld()
    {
        World world = World.Load(Path.Combine(AppContext.BaseDirectory, "world.json"));
        world.gameServers.Clear();
        // Today's login package is already received, so its window (which covers the port until
        // it is received) does not open; the tests of that window set their own answer.
        world.responses["C2GS_PACKAGE_LOGIN_CHECK_REQ"]["loginPackageIsRecive"] = true;
        return world;
    }

    /// <summary>
    /// Runs the start until the login server has answered and the server list is shown.
    /// </summary>
    public void LoginToServerList()
    {
        if (!RunUntil(() => Globals.Instance.MLSNetManager.AllGameServers != null && Globals.Instance.MGUIManager.GetGUIWindow<GUIPreLogin>() != null))
            throw new InvalidOperationException("no server list");
    }

    /// <summary>
    /// From the server list into the port: taps enter and runs until the main screen is open.
    /// </summary>
    public void EnterPort()
    {
        LoginToServerList();
        Player.Execute("tap GUIPreLogin/WelcomeRoot/EnterGameBtn");
        if (!RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>() != null
            && Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_PORT, 1200))
            throw new InvalidOperationException("not in the port");
    }

    // Each test is a new start of the program: what the last one left in static state goes (the
    // game's singletons, the event subscribers, the newbie-guide switch).
    static void ForgetTheLastGame()
    {
        foreach (Type t in typeof(Globals).Assembly.GetTypes())
        {
            if (!t.IsClass || t.IsAbstract || t.ContainsGenericParameters || t.GetConstructor(Type.EmptyTypes) == null) continue;
            Type singleton;
            try { singleton = typeof(Singleton<>).MakeGenericType(t); }
            catch (ArgumentException) { continue; }
            System.Reflection.FieldInfo f = singleton.GetField("s_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            if (f.GetValue(null) != null) f.SetValue(null, null);
        }
        ((System.Collections.IDictionary)typeof(EventManager).GetField("_mSubscribers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        TeachManager.mMiJiNum = "...";
        typeof(GUIChatForbiddenListDlg).GetField("_mForbiddenList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        GUISingleDrop.dropItemList.Clear();
        System.Reflection.BindingFlags hidden = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
        typeof(GUIVipStore).GetField("_mPendingOrderIds", hidden).SetValue(null, null);
        ((System.Collections.IDictionary)typeof(GUIVipStore).GetField("_mCommodityDatas", hidden).GetValue(null)).Clear();
        GUIVipStore.PayCommodityData = null;
        GUIVipStore.OpenRecharge = false;
        GUIVipStore.OpenVIPCharge = false;
        GUIVipStore.ShowItemLogicID = 0;
        ((System.Collections.IDictionary)typeof(GameDataManager).GetField("_mServerDataList", hidden).GetValue(null)).Clear();
        foreach (string cd in new[] { "smCdTimeLeft", "smCdTimeLast", "smCdTimeDelta" })
            typeof(GUIPlayerDock).GetField(cd, hidden).SetValue(null, 0f);
        GUIPlayerDock.TEMPTIME = string.Empty;
        GUIPlayerDock.data = null;
        NetSender.Instance.hasSendTechnology = false;
        NetSender.Instance.NetSenderTime = 0;
        GUIConvoy.curSelectQiangItem = null;
        // The library's static listener lists (the guidance listens there).
        foreach ((Type owner, string list) in new[] { (typeof(AutoSpriteControlBase), "s_ptrListeners"), (typeof(UIButton), "s_doubleClickListeners"), (typeof(UIScrollKnob), "s_dragListeners") })
            ((System.Collections.IList)owner.GetField(list, hidden).GetValue(null)).Clear();
    }

    /// <summary>
    /// Whether the server stand-in received a request of that opcode ("LS" or "GS" side); the
    /// opcode names share values, so they are compared as numbers.
    /// </summary>
    public bool Got(string side, PacketOpcode opcode)
    {
        foreach (string r in Server.Received)
            if (r.StartsWith(side + " ") && (int)(PacketOpcode)Enum.Parse(typeof(PacketOpcode), r.Substring(3)) == (int)opcode) return true;
        return false;
    }

    /// <summary>
    /// The line of `show` output for the widget at that path, or "".
    /// </summary>
    public static string Line(string shown, string path)
    {
        return shown.Split('\n').FirstOrDefault(l => l.Trim().StartsWith(path + " [")) ?? "";
    }

    /// <summary>
    /// The player's touch on the port's building of that type (`touch` at its object), then the
    /// frames of the press and the let-go; returns the player's answer.
    /// </summary>
    public string TouchBuilding(EBuildingType type)
    {
        // A window over the scene is closed first, as the player would.
        foreach (string window in Player.Execute("windows").Split('\n'))
            Player.Execute("tap " + window.Trim() + "/FormRoot/UICloseBtn");
        RunUntil(() => Camera.main != null, 60);
        Building building = Singleton<GameStatusManager>.Instance.MPortStatus.GetHoldBuildingList().Values.Single(b => b.Property.Type == type);
        string answer = Player.Execute("touch " + building.U3DGameObject.name);
        Player.RunFrames(2);
        return answer;
    }

    public static int FreePort()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    /// <summary>
    /// Runs frames until the condition holds (the network answers between frames), at most
    /// maxFrames; returns whether it held.
    /// </summary>
    public bool RunUntil(Func<bool> condition, int maxFrames = 600)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition()) return true;
            Player.RunFrames(1);
            System.Threading.Thread.Sleep(2);
        }
        return condition();
    }

    public void Dispose()
    {
        if (Server != null) Server.Dispose();
        EngineLoop.Reset();
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }

    /// <summary>
    /// From the port's main screen into the first copy of its copy list.
    /// </summary>
    public void EnterFirstCopy()
    {
        Player.Execute("tap GUIMainTank/TankLeftBottom/Btn_gongji");
        if (!RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUICopySelect>() != null))
            throw new InvalidOperationException("no copy list");
        Player.Execute("tap GUICopySelect/ScrollList/Container1/SingleCopyPrefab(Clone)/Bottom/ButtonEnter");
        if (!RunUntil(() => Singleton<GameStatusManager>.Instance.MGameState == GameState.GAME_STATE_COPY))
            throw new InvalidOperationException("not in the copy");
    }
}
