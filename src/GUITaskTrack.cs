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

	/// <summary>
	/// Draws the first unfinished task (main tasks come first) on the main task button; with
	/// none, the button carries no task. TaskManager.UpdateTaskTrackView calls this: it must not
	/// call back there.
	/// </summary>
	public void UpdateData()
	{
		InitializeGUI();
		TaskManager taskManager = Singleton<Globals>.Instance.MTaskManager;
		TaskData task = taskManager._mUnfinishList.Count > 0 ? taskManager._mUnfinishList[0] : null;
		if (task == null)
		{
			MainTaskButton0.Text = string.Empty;
			MainTaskButton0.Data = null;
			return;
		}
		TaskConfig taskConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<TaskConfig>();
		System.Collections.Generic.Dictionary<int, TaskConfig.TaskObject> taskList = null;
		taskConfig.GeTaskObjectList(out taskList);
		TaskConfig.TaskObject taskObject;
		MainTaskButton0.Text = taskList != null && taskList.TryGetValue(task.Task_ID, out taskObject)
			? Singleton<Globals>.Instance.MDataTableManager.GetWordText(taskObject.Name) : string.Empty;
		MainTaskButton0.Data = task.Task_ID;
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
