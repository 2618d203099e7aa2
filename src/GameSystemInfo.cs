using UnityEngine;

/// <summary>
/// Which kind of device the game runs on.
/// </summary>
public static class GameSystemInfo
{
	public static bool IsAndroindPlatform
	{
		get { return Application.platform == RuntimePlatform.Android; }
	}

	public static bool IsIPhonePlatform
	{
		get { return Application.platform == RuntimePlatform.IPhonePlayer; }
	}
}
