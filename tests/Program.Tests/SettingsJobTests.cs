/*
 * Opens the settings window and related features from the main screen of a player already in the
 * port. It then checks window text, GameDefines values and files in the harness data folder.
 * OpenSettings enters the port and waits for GUIConfig, and most tests start there; the others tap
 * main-screen buttons directly. Settings are set before start through the configure callback and
 * read back from config.txt after the window closes. Feedback is checked through the files left in
 * DataPath. The dialog tests compare what reaches the stub server after Cancel, after OK, and with
 * a stored "don't ask again" choice.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

/// <summary>
/// Settings, feedback, the shared dialog and the radar overlay, opened
/// from the main screen of a player in the port.
/// </summary>
public class SettingsJobTests
{
    /// <summary>
    /// Enters the port, taps the xitong button and gives GUIConfig ten steps to appear. The
    /// returned window is not used by the callers here; they only need it open.
    /// </summary>
    static GUIConfig OpenSettings(GameHarness game)
    {
        game.EnterPort();
        game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/xitong/ButtonInvisible");
        Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIConfig>() != null, 10));
        return Globals.Instance.MGUIManager.GetGUIWindow<GUIConfig>();
    }

    [Fact]
    public void SettingsChangedInTheWindowAreWrittenOnCloseAndReadAtTheNextStart()
    {
        // The configure callback sets these values before the game starts, so the window must show
        // them as they are.
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true, configure: () =>
        {
            GameDefines.Setting_MusicVol = 80;
            GameDefines.Setting_SoundVol = 60;
            GameDefines.Setting_ShakeEnable = true;
            GameDefines.Setting_Language = 0;
        }))
        {
            OpenSettings(game);
            string shown = game.Player.Execute("show GUIConfig");
            // Volumes from 0 to 100 appear as slider values divided by 100: 80 gives 0.8 and 60
            // gives 0.6.
            Assert.Contains("m_settingParent1/m_musicSliderVolume [UISlider] value=0.8", shown);
            Assert.Contains("m_settingParent1/m_soundSliderVolume [UISlider] value=0.6", shown);
            Assert.Contains("m_settingParent1/ShakeEnableBtn [UIStateToggleBtn] text=\"\" state=1", shown);
            Assert.Contains("m_settingParent1/m_languageRadio0 [UIRadioBtn] text=\"\" value=true", shown);
            // Quality is on ("two"); the done tutorial's toggle is off ("one") and a tap opens the
            // tutorial again.
            Assert.Contains("m_arrPromptConfig0 [UIStateToggleBtn] text=\"\" state=1 (two)", shown);
            Assert.Contains("mNewbieIndicatorBtn [UIStateToggleBtn] text=\"\" state=0 (one)", shown);
            game.Player.Execute("tap GUIConfig/m_settingParent1/mNewbieIndicatorBtn");
            Assert.True(Globals.Instance.MTeachManager.IsOpenTeach);

            // The first tab (the player's information) has no defaults to restore; the second has.
            Assert.Contains("m_defaultConfigBtn [UIButton] text=\"\" state=NORMAL hidden", shown);
            // The restore button is used on the second tab, where it is shown. The music slider is
            // moved to 0.9 first, so the restore can be seen bringing it back to 0.5.
            game.Player.Execute("tap GUIConfig/m_tabsRadioBtn1");
            game.Player.Execute("type GUIConfig/m_settingParent1/m_musicSliderVolume 0.9");
            game.Player.Execute("tap GUIConfig/m_settingParent1/m_defaultConfigBtn");
            Assert.Contains("m_musicSliderVolume [UISlider] value=0.5", game.Player.Execute("show GUIConfig"));

            // These changes come after the restore: music goes to 0.35, the language to radio 2,
            // and the shake toggle flips the true set at start to false.
            game.Player.Execute("type GUIConfig/m_settingParent1/m_musicSliderVolume 0.35");
            game.Player.Execute("tap GUIConfig/m_settingParent1/m_languageRadio2");
            game.Player.Execute("tap GUIConfig/m_settingParent1/ShakeEnableBtn");
            // A tap turns quality off at once.
            game.Player.Execute("tap GUIConfig/m_settingParent1/m_arrPromptConfig0");
            Assert.Equal(0, GameDefines.Setting_ScreenQuality);
            game.Player.Execute("tap GUIConfig/FormRoot/UICloseBtn");
            // Closing the window writes config.txt. The slider's 0.35 is stored as MusicVol=35.
            game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIConfig>() == null, 30);
            Assert.Contains("MusicVol=35", File.ReadAllLines(Path.Combine(game.DataPath, "config.txt")));
            // It holds the login password: only its owner may read it.
            Assert.Equal(UnixFileMode.UserRead | UnixFileMode.UserWrite, File.GetUnixFileMode(Path.Combine(game.DataPath, "config.txt")));

            // The next start reads the file again.
            GameDefines.Setting_MusicVol = 100;
            // Each value is set away from what the file holds, so only ReadConfigFile can bring it
            // back.
            GameDefines.Setting_ShakeEnable = true;
            GameDefines.Setting_Language = 0;
            GameDefines.ReadConfigFile();
            Assert.Equal(35, GameDefines.Setting_MusicVol);
            // The restored defaults hold where not changed after.
            Assert.Equal(50, GameDefines.Setting_SoundVol);
            Assert.False(GameDefines.Setting_ShakeEnable);
            Assert.Equal(0, GameDefines.Setting_ScreenQuality);
            Assert.Equal(2, GameDefines.Setting_Language);
        }
    }

    [Fact]
    public void LogoutAsksFirstCancelKeepsThePlayerInThePortAndOkStartsAgainFromTheLogin()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true))
        {
            OpenSettings(game);
            // Logout asks through GUIDialog first. After Cancel, the game link, the settings
            // window and the running program must all stay as they were.
            game.Player.Execute("tap GUIConfig/m_settingParent0/mLogoutBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null, 10));
            Assert.Contains("Button1Cancel [UIButton] text=\"Cancel\"", game.Player.Execute("show GUIDialog"));
            game.Player.Execute("tap GUIDialog/Button1Cancel");
            game.RunUntil(() => false, 10);
            Assert.True(Globals.Instance.MGSNetManager.Connected);
            Assert.NotNull(Globals.Instance.MGUIManager.GetGUIWindow<GUIConfig>());
            Assert.False(UnityEngine.Application.QuitRequested);

            // OK logs out: the game starts again from the login, no longer logging in by itself.
            game.Player.Execute("tap GUIConfig/m_settingParent0/mLogoutBtn");
            // The second argument is the failure message: the list of open windows at the time of
            // the check.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>()?.IsVisible ?? false, 60), game.Player.Execute("windows"));
            game.Player.Execute("tap GUIDialog/Button1OK");
            // The null-conditional lets the wait continue even if MGUIManager is null at a polled
            // step while the game starts again.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager?.GetGUIWindow<GUIPreLogin>() != null, 120), game.Player.Execute("windows"));
            // After the logout the game no longer logs in by itself.
            Assert.False(GameDefines.Setting_IsAutoLogin);
            Assert.Null(Globals.Instance.MGUIManager.GetGUIWindow<GUIMainTank>());
        }
    }

    [Fact]
    public void FeedbackZipsTheTextAndTheLogAndShowsTheFailedUpload()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true))
        {
            OpenSettings(game);
            game.Player.Execute("tap GUIConfig/m_settingParent0/mFeedbackBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIFeedback>() != null, 10));
            string shown = game.Player.Execute("show GUIFeedback");
            Assert.Contains("btn_Send [UIButton] text=\"Send\"", shown);

            game.Player.Execute("type GUIFeedback/textfield_input The radar never stops turning");
            game.Player.Execute("type GUIFeedback/textfield_Email captain@example.org");
            // The start time is taken just before Send, for the wall-clock bound checked below.
            DateTime started = DateTime.UtcNow;
            game.Player.Execute("tap GUIFeedback/btn_Send");
            // The example hosts do not resolve: the mail is only logged as failed and the upload
            // fails, shown as the window shows it.
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIFeedback").Contains("m_loadingStateText [SpriteText] text=\"Upload failed.\""), 3000));
            // Apart from the step budget, the failed mail and the failed upload together must end
            // in under 30 seconds of real time.
            Assert.True(DateTime.UtcNow - started < TimeSpan.FromSeconds(30));
            // After the failure the Send button is shown again, so the player can retry.
            Assert.Contains("btn_Send [UIButton] text=\"Send\"", game.Player.Execute("show GUIFeedback"));

            // The typed text is written to suggest.txt in the data folder. Exactly one zip
            // matching *_log_*.zip must exist, holding the log and that text.
            Assert.Contains("The radar never stops turning", File.ReadAllText(Path.Combine(game.DataPath, "suggest.txt")));
            string zip = Directory.GetFiles(game.DataPath, "*_log_*.zip").Single();
            using (ZipFile z = new ZipFile(zip))
                Assert.Equal(new[] { "log.txt", "suggest.txt" }, z.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray());
        }
    }

    [Fact]
    public void WithNothingTypedOnlyTheLogIsZippedAndNoMailIsWritten()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true))
        {
            OpenSettings(game);
            game.Player.Execute("tap GUIConfig/m_settingParent0/mFeedbackBtn");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIFeedback>() != null, 10));
            // Send is tapped with nothing typed, yet the upload is still tried and fails.
            game.Player.Execute("tap GUIFeedback/btn_Send");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIFeedback").Contains("text=\"Upload failed.\""), 3000));
            // With no text, no suggest.txt is written, and the zip holds log.txt alone.
            Assert.False(File.Exists(Path.Combine(game.DataPath, "suggest.txt")));
            string zip = Directory.GetFiles(game.DataPath, "*_log_*.zip").Single();
            using (ZipFile z = new ZipFile(zip))
                Assert.Equal(new[] { "log.txt" }, z.Cast<ZipEntry>().Select(e => e.Name).ToArray());
        }
    }

    /// <summary>
    /// The oil price answer of 25 ingots is what the dialog's question shows: "Buy oil for 25
    /// ingots?", behind a colour tag.
    /// </summary>
    static World WithOilPrice()
    {
        World world = GameHarness.ExampleWorld();
        world.responses["BUY_OIL_PRICE"] = new JsonObject { ["errorCode"] = 10000, ["costIngot"] = 25 };
        return world;
    }

    [Fact]
    public void TheConfirmationSendsOnOkOnlyAndAKeptDontAskAgainBuysAtOnce()
    {
        using (GameHarness game = new GameHarness(WithOilPrice(), tutorialDone: true))
        {
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_youliao");
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
            Assert.Contains("SpriteText [SpriteText] text=\"[#E9E6D8FF]Buy oil for 25 ingots?\"", game.Player.Execute("show GUIDialog"));
            // Cancel must send nothing. The run of 20 gives a stray C2GS_BUY_OIL_INGOT time to
            // show up before its absence is asserted.
            game.Player.Execute("tap GUIDialog/Button1Cancel");
            game.RunUntil(() => false, 20);
            Assert.False(game.Got("GS", PacketOpcode.C2GS_BUY_OIL_INGOT));

            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_youliao");
            // The dialog from the cancelled round may still exist, so only its visibility shows
            // that the question was asked again.
            Assert.True(game.RunUntil(() => { GUIDialog d = Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>(); return d != null && d.IsVisible; }));
            game.Player.Execute("tap GUIDialog/Button1OK");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_BUY_OIL_INGOT)));
        }

        // The oil dialog shows no checkbox and no settings switch is joined to it (GUIConfig
        // joins only switches 0 and 1); a device that kept "don't ask again" for it buys at once.
        using (GameHarness game = new GameHarness(WithOilPrice(), tutorialDone: true, configure: () =>
            File.WriteAllText(Path.Combine(UnityEngine.Application.persistentDataPath, "NewGUIDialogPopupAgainConfig.txt"), "2.0.0\n1\nBUY_OIL_INGOT\nFalse\n")))
        {
            // The stored choice skips the question: the buy request goes out, and no dialog is
            // left visible.
            game.EnterPort();
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_youliao");
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.C2GS_BUY_OIL_INGOT)));
            Assert.False(Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>()?.IsVisible ?? false);
        }
    }

    [Fact]
    public void TheRadarShowsWhileAMarkedRequestWaitsAndHidesOnItsAnswer()
    {
        using (GameHarness game = new GameHarness(GameHarness.ExampleWorld(), tutorialDone: true))
        {
            game.EnterPort();
            // The oil price (the oil button's) is not a marked request: no radar.
            game.Player.Execute("tap GUIMainTank/TankLeftTop/Btn_youliao");
            // This is checked right after the tap, before any stepping, so a radar raised by the
            // price request would already be visible.
            Assert.False(Globals.Instance.MGUIManager.GetGUIWindow<GUIRadarScan>()?.IsVisible ?? false);
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIDialog>() != null));
            game.Player.Execute("tap GUIDialog/Button1Cancel");

            // A short-info request (a friend's profile, from the friends list) is marked
            // (PacketManager.ShowHideRadarOpcode).
            Assert.Contains((int)PacketOpcode.Player_Short_Info_Req, PacketManager.ShowHideRadarOpcode);
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/shejiao/ButtonInvisible");
            game.Player.Execute("tap GUIMainTank/TankRightBottom/BG/shejiao/group/Btn_haoyou");
            Assert.True(game.RunUntil(() => game.Player.Execute("show GUIFriend").Contains("FriendsListItem(Clone)/Name [SpriteText] text=\"Mate\""), 120));
            game.Player.Execute("tap GUIFriend/m_friendsList/FriendsListItemUIContainer(Clone)/FriendsListItem(Clone)/BgBtn");
            game.Player.Execute("tap GUIFriend/m_friendAttrParent/m_shipInfoBtn");
            // The short budget of 5 requires the radar to show as soon as the profile request
            // starts.
            Assert.True(game.RunUntil(() => Globals.Instance.MGUIManager.GetGUIWindow<GUIRadarScan>()?.IsVisible ?? false, 5));
            Assert.True(game.RunUntil(() => game.Got("GS", PacketOpcode.Player_Short_Info_Req)));
            // The radar must hide once the answer to the marked request has arrived.
            Assert.True(game.RunUntil(() => !Globals.Instance.MGUIManager.GetGUIWindow<GUIRadarScan>().IsVisible));
        }
    }
}
