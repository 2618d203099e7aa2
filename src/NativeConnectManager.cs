using UnityEngine;

/// <summary>
/// What the device itself tells about the machine (on the phones, through the native plug-in;
/// here, through the engine's SystemInfo).
/// </summary>
public class NativeConnectManager
{
	/// <summary>
	/// The machine's model and operating system, as the engine reports them.
	/// </summary>
	public static string GetMachineType()
	{
		return SystemInfo.deviceModel + " (" + SystemInfo.operatingSystem + ")";
	}
}
