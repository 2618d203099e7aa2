/*
 * Holds build defines and user settings as static fields with defaults, and saves part of them to
 * a key=value text file. ReadConfigFile overwrites only the keys it finds, and WriteConfigFile
 * writes every saved key, so a write followed by a read restores the same values.
 * LowPerformenceSystem, ToastEnabled and the two chinaMobile fields are not in the file and keep
 * their defaults.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The build's channel (which platform SDK it is made for).
/// </summary>
public enum OutputVersionDefs
{
    /// <summary>
    /// Stored in the config file by name, so reordering members leaves saved files readable, but
    /// renaming or removing a member makes Enum.Parse throw for a file that holds the old name.
    /// </summary>
    WIFIOnly,
    IOSTest,
    GfanAndroid,
    GfaniPhone,
    Nd91Android,
    Nd91iPhone,
    UCAndroid,
    UCiPhone,
    UCTW,
    PPAndroid,
    PPiPhone,
    KYIOS,
    TBTIOS,
    HaimaIOS,
    AisiIOS,
    ItoolsIOS,
    IPAYiPhone,
    MiAndroid,
    MiiPhone,
    FLAndroid,
    FLIOS,
    Duoku,
    WDJAndroid,
    AZAndroid,
    DLAndroid,
    Android360,
    AndroidLenovo,
    AndroidMmog,
    ChinaMobile,
    NGSteam,
}

/// <summary>
/// The build's defines and the user's settings. The settings and the login server's address are
/// kept in the config file under Application.persistentDataPath: read at start, written by
/// WriteConfigFile.
/// </summary>
public static class GameDefines
{
    public const string CONFIG_FILE_NAME = "config.txt";

    /// <summary>
    /// These are the defaults until ReadConfigFile finds the matching key.
    /// </summary>
    public static OutputVersionDefs OutputVerDefs = OutputVersionDefs.WIFIOnly;
    public static string GameChannel = "0";
    public static string GameVersion = "1.0.0";
    public static string DownloadSkipToUrl = string.Empty;

    public static string LoginServerHost = "127.0.0.1";
    public static int LoginServerPort = 8301;

    public static bool LowPerformenceSystem = false;
    public static bool ToastEnabled = false;
    public static string chinaMobileDeviceID = string.Empty;
    public static bool chinaMobileNoRegister = false;

    /// <summary>
    /// Each is saved under its name without the Setting_ prefix; for example, Setting_MusicVol is
    /// saved as MusicVol.
    /// </summary>
    public static bool Setting_IsUseSDK = false;
    public static bool Setting_IsAutoLogin = false;
    public static bool Setting_IsGuest = false;
    public static string Setting_LoginName = string.Empty;
    public static string Setting_LoginPass = string.Empty;
    public static int Setting_Language = 0;
    public static int Setting_MusicVol = 100;
    public static int Setting_SoundVol = 100;
    public static int Setting_ScreenQuality = 1;
    public static bool Setting_Gravity = false;
    public static bool Setting_ShakeEnable = true;
    public static bool Setting_SkipCopyCameraTrack = false;

    /// <summary>
    /// A new player is one whose newbie guidance is still on.
    /// </summary>
    public static bool IsNewPlayer()
    {
        return TeachManager.mMiJiNum == TeachManager.MI_JI_TEACH_OPEN;
    }

    public static string ConfigFilePath
    {
        // Recomputed on each access from Application.persistentDataPath.
        get { return Path.Combine(Application.persistentDataPath, CONFIG_FILE_NAME); }
    }

    /// <summary>
    /// Reads the config file, if there is one; a key it does not hold keeps its value.
    /// </summary>
    public static void ReadConfigFile()
    {
        // Without a file, every field keeps its current value.
        if (!File.Exists(ConfigFilePath))
            return;
        Dictionary<string, string> values = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(ConfigFilePath))
        {
            // Splits at the first '=', so a value may itself contain '=': "LoginPass=a=b" gives
            // key LoginPass and value a=b. Lines with no '=', or that start with '=', are skipped.
            // A repeated key keeps its last value, and unknown keys are ignored.
            int eq = line.IndexOf('=');
            if (eq > 0)
                values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
        }
        string v;
        // A malformed value throws out of the method: Enum.Parse on an unknown name, int.Parse or
        // bool.Parse on bad text. Keys handled above that one are already applied; those below it
        // are not.
        if (values.TryGetValue("OutputVerDefs", out v)) OutputVerDefs = (OutputVersionDefs)Enum.Parse(typeof(OutputVersionDefs), v);
        if (values.TryGetValue("GameChannel", out v)) GameChannel = v;
        if (values.TryGetValue("GameVersion", out v)) GameVersion = v;
        if (values.TryGetValue("LoginServerHost", out v)) LoginServerHost = v;
        if (values.TryGetValue("LoginServerPort", out v)) LoginServerPort = int.Parse(v, CultureInfo.InvariantCulture);
        if (values.TryGetValue("IsUseSDK", out v)) Setting_IsUseSDK = bool.Parse(v);
        if (values.TryGetValue("IsAutoLogin", out v)) Setting_IsAutoLogin = bool.Parse(v);
        if (values.TryGetValue("IsGuest", out v)) Setting_IsGuest = bool.Parse(v);
        if (values.TryGetValue("LoginName", out v)) Setting_LoginName = v;
        if (values.TryGetValue("LoginPass", out v)) Setting_LoginPass = v;
        if (values.TryGetValue("Language", out v)) Setting_Language = int.Parse(v, CultureInfo.InvariantCulture);
        if (values.TryGetValue("MusicVol", out v)) Setting_MusicVol = int.Parse(v, CultureInfo.InvariantCulture);
        if (values.TryGetValue("SoundVol", out v)) Setting_SoundVol = int.Parse(v, CultureInfo.InvariantCulture);
        if (values.TryGetValue("ScreenQuality", out v)) Setting_ScreenQuality = int.Parse(v, CultureInfo.InvariantCulture);
        if (values.TryGetValue("Gravity", out v)) Setting_Gravity = bool.Parse(v);
        if (values.TryGetValue("ShakeEnable", out v)) Setting_ShakeEnable = bool.Parse(v);
        if (values.TryGetValue("SkipCopyCameraTrack", out v)) Setting_SkipCopyCameraTrack = bool.Parse(v);
    }

    public static void WriteConfigFile()
    {
        // Bools and the enum are written with ToString ("True", the member name), forms the
        // parsers in ReadConfigFile accept; numbers use the invariant culture to match int.Parse
        // there.
        string[] lines =
        {
            "OutputVerDefs=" + OutputVerDefs,
            "GameChannel=" + GameChannel,
            "GameVersion=" + GameVersion,
            "LoginServerHost=" + LoginServerHost,
            "LoginServerPort=" + LoginServerPort.ToString(CultureInfo.InvariantCulture),
            "IsUseSDK=" + Setting_IsUseSDK,
            "IsAutoLogin=" + Setting_IsAutoLogin,
            "IsGuest=" + Setting_IsGuest,
            "LoginName=" + Setting_LoginName,
            "LoginPass=" + Setting_LoginPass,
            "Language=" + Setting_Language.ToString(CultureInfo.InvariantCulture),
            "MusicVol=" + Setting_MusicVol.ToString(CultureInfo.InvariantCulture),
            "SoundVol=" + Setting_SoundVol.ToString(CultureInfo.InvariantCulture),
            "ScreenQuality=" + Setting_ScreenQuality.ToString(CultureInfo.InvariantCulture),
            "Gravity=" + Setting_Gravity,
            "ShakeEnable=" + Setting_ShakeEnable,
            "SkipCopyCameraTrack=" + Setting_SkipCopyCameraTrack,
        };
        // Creates the data folder if it is missing; does nothing when it exists.
        Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
        // Replaces the whole file.
        File.WriteAllLines(ConfigFilePath, lines);
        // The file holds the login password: only its owner may read it.
        if (!OperatingSystem.IsWindows())
            File.SetUnixFileMode(ConfigFilePath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
    }
}
