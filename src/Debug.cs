using System;
using System.IO;
using System.Text;

/// <summary>
/// The game's own log: every file's Debug.Log/LogWarning/LogError comes here (a global type wins
/// over UnityEngine.Debug). Each message is handed on to UnityEngine.Debug and also written to a
/// log file under Application.persistentDataPath, which the feedback window uploads.
/// </summary>
public static class Debug
{
	private const string LOG_FILE_NAME = "log.txt";

	/// <summary>
	/// When set, a failed Resources.LoadAssetAtPath is reported as well (plain Load always is).
	/// </summary>
	public static bool EnableResourceErrorMode = false;

	/// <summary>
	/// When set, windows show their debug labels.
	/// </summary>
	public static bool EnableDebugMode = false;

	private static readonly object s_fileLock = new object();
	private static bool s_fileFailed = false;

	public static void Log(object message)
	{
		UnityEngine.Debug.Log(message);
		WriteLog("Log", message);
	}

	public static void LogWarning(object message)
	{
		UnityEngine.Debug.LogWarning(message);
		WriteLog("Warning", message);
	}

	/// <summary>
	/// Several values logged as one error line.
	/// </summary>
	public static void LogError(params object[] messages)
	{
		LogError((object)string.Join(" ", messages));
	}

	public static void LogError(object message)
	{
		UnityEngine.Debug.LogError(message);
		WriteLog("Error", message);
	}

	/// <summary>
	/// The file the log is written to; it is made (empty) if nothing was logged yet, so the
	/// caller can always read it.
	/// </summary>
	public static string GetWriteLogFilename()
	{
		lock (s_fileLock)
		{
			string filename = LogFilename();
			if (!File.Exists(filename))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(filename));
				File.WriteAllText(filename, string.Empty);
			}
			return filename;
		}
	}

	private static string LogFilename()
	{
		// Not kept: the data folder is the one of the current start.
		return Path.Combine(UnityEngine.Application.persistentDataPath, LOG_FILE_NAME);
	}

	private static void WriteLog(string level, object message)
	{
		lock (s_fileLock)
		{
			if (s_fileFailed)
			{
				return;
			}
			try
			{
				string filename = LogFilename();
				Directory.CreateDirectory(Path.GetDirectoryName(filename));
				string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + level + "] "
					+ (message == null ? "Null" : message.ToString()) + Environment.NewLine;
				File.AppendAllText(filename, line, Encoding.UTF8);
			}
			catch (Exception e)
			{
				// The log keeps going to the console; only the file is given up.
				s_fileFailed = true;
				UnityEngine.Debug.LogWarning("Log file not written: " + e.Message);
			}
		}
	}
}
