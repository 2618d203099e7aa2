using System.Collections.Generic;
using UnityEngine;
using sg;

/// <summary>
/// A message queued behind the main screen's hint button (GUIMainTank): the button shows the
/// first one's Name, a tap runs its OnClickMsg and removes it.
/// </summary>
public abstract class HintMsg
{
	/// <summary>
	/// What the hint button shows.
	/// </summary>
	public abstract string Name { get; }

	public abstract void OnClickMsg();
}

/// <summary>
/// Another player beat this player in the arena; a tap opens the arena.
/// </summary>
public class ArenaHintMsg : HintMsg
{
	private GS2C_Arena_Attacked_Log_Res.Arena_Attacked_Log _mLog;

	public ArenaHintMsg(GS2C_Arena_Attacked_Log_Res.Arena_Attacked_Log log)
	{
		_mLog = log;
	}

	public override string Name
	{
		get { return _mLog.admiralName; }
	}

	public override void OnClickMsg()
	{
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIArena>(delegate(GUIArena gui) { });
	}
}

/// <summary>
/// Another player attacked this player's dock; a tap opens the dock with the result in its
/// dialog (TASK_NOBATTLE, which reads GUIPlayerDock.data).
/// </summary>
public class PkHintMsg : HintMsg
{
	private GS2C_Pk_Result_Res _mResult;

	public PkHintMsg(GS2C_Pk_Result_Res result)
	{
		_mResult = result;
	}

	public override string Name
	{
		get { return _mResult.Attacker_Admiral_Name; }
	}

	public override void OnClickMsg()
	{
		GUIPlayerDock.data = _mResult;
		Singleton<GameStatusManager>.Instance.SetGameState(GameState.GAME_STATE_PLAYER_DOCK);
		Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dialog)
		{
			dialog.SetDialogType(EDialogType.TASK_NOBATTLE);
		}, EDialogStyle.DialogOk);
	}
}

/// <summary>
/// The queue of hint messages, oldest first.
/// </summary>
public class HintMsgManager
{
	private List<HintMsg> _mHintMsgList = new List<HintMsg>();

	public int Count
	{
		get { return _mHintMsgList.Count; }
	}

	public void AddHintMsg(HintMsg msg)
	{
		_mHintMsgList.Add(msg);
	}

	public HintMsg GetHintMsg(int index)
	{
		if (index < 0 || index >= _mHintMsgList.Count)
			return null;
		return _mHintMsgList[index];
	}

	public void RemoveHintMsg(HintMsg msg)
	{
		_mHintMsgList.Remove(msg);
	}
}
