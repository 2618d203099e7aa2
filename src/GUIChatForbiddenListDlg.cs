using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The chat dialog listing the players whose messages are dropped. The list is kept in a file
/// under persistentDataPath so it survives restarts; chat asks IsPlayerForbidden for each
/// message, the friend list adds names through ForbiddenPlayer.
/// </summary>
public class GUIChatForbiddenListDlg : GUIWindow
{
	private static List<string> _mForbiddenList = null;

	public UIScrollList ForbiddenList;
	public UIButton ForbiddenItemPreb;
	public UIButton CloseBtn;

	private static string ForbiddenListFile
	{
		get {
			return Application.persistentDataPath + "/ChatForbiddenList.txt";
		}
	}

	public static void ReadForbiddenList()
	{
		_mForbiddenList = new List<string>();
		if (File.Exists(ForbiddenListFile))
		{
			foreach (string line in File.ReadAllLines(ForbiddenListFile))
			{
				if (line.Length > 0 && !_mForbiddenList.Contains(line))
				{
					_mForbiddenList.Add(line);
				}
			}
		}
	}

	private static void WriteForbiddenList()
	{
		File.WriteAllLines(ForbiddenListFile, _mForbiddenList.ToArray());
	}

	public static bool IsPlayerForbidden(string playerName)
	{
		if (null == _mForbiddenList)
		{
			ReadForbiddenList();
		}
		return _mForbiddenList.Contains(playerName);
	}

	public static void ForbiddenPlayer(string playerName)
	{
		if (IsPlayerForbidden(playerName))
			return;
		_mForbiddenList.Add(playerName);
		WriteForbiddenList();
	}

	private static void RemoveForbiddenPlayer(string playerName)
	{
		if (null == _mForbiddenList)
		{
			ReadForbiddenList();
		}
		if (_mForbiddenList.Remove(playerName))
		{
			WriteForbiddenList();
		}
	}

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		CloseBtn.SetValueChangedDelegate(delegate(IUIObject obj) { SetVisible(false); });
	}

	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);
		if (visible)
		{
			UpdateList();
		}
	}

	private void UpdateList()
	{
		if (null == _mForbiddenList)
		{
			ReadForbiddenList();
		}
		ForbiddenList.ClearList(true);
		foreach (string playerName in _mForbiddenList)
		{
			UIButton item = (UIButton)Instantiate(ForbiddenItemPreb);
			item.Text = playerName;
			item.Data = playerName;
			item.SetValueChangedDelegate(OnClickForbiddenItem);
			ForbiddenList.AddItem(item.gameObject);
		}
	}

	// Tapping a name takes it off the list.
	private void OnClickForbiddenItem(IUIObject obj)
	{
		RemoveForbiddenPlayer((string)obj.Data);
		UpdateList();
	}
}
