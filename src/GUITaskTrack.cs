using UnityEngine;

/// <summary>
/// The task tracker on the main screen: the main task button (MainTaskButton0) and the
/// unfinished tasks. It redraws when the task lists change.
/// </summary>
public class GUITaskTrack : GUIWindow
{
	public UIButton MainTaskButton0;
	public GameObject TaskBG;

	public override void InitializeGUI()
	{
		if (_mIsLoaded)
			return;
		_mIsLoaded = true;

		GUILevel = GUIPriority.Level24;
		MainTaskButton0.SetValueChangedDelegate(OnClickMainTask);
	}

	public void UpdateData()
	{
		InitializeGUI();
		Singleton<Globals>.Instance.MTaskManager.UpdateTaskTrackView();
	}

	public void HideTaskBG()
	{
		TaskBG.SetActiveRecursively(false);
	}

	/// <summary> Acts on an unfinished task as a tap on its tracker entry does. </summary>
	public void UnfinishTaskDoSameThing(int taskId)
	{
		Singleton<Globals>.Instance.MTaskManager.SetCurTaskCopyId(taskId);
	}

	private void OnClickMainTask(IUIObject obj)
	{
		if (null != obj.Data)
		{
			UnfinishTaskDoSameThing((int)obj.Data);
		}
	}
}
