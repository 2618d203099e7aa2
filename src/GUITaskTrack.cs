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
		// With no task running, the first task the server offers (RequestTaskGetAccept) is shown,
		// to be accepted by a tap.
		if (task == null && taskManager._mCanAcceptList.Count > 0)
		{
			task = new TaskData { Task_ID = taskManager._mCanAcceptList[0] };
		}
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
		// A daily task's name is in the daily task table.
		TaskDailyConfig.TaskDailyObject dailyObject = task.IsTaskDaily
			? Singleton<Globals>.Instance.MDataTableManager.GetConfig<TaskDailyConfig>().GetTaskID(task.Task_ID) : null;
		if (null != dailyObject)
			MainTaskButton0.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(dailyObject.Name);
		else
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

	/// <summary>
	/// A tap on the main task: an offered task is accepted, a running task whose goal is met
	/// (State COMPLETE, or its copy passed) is handed in; any other running task is followed.
	/// </summary>
	private void OnClickMainTask(IUIObject obj)
	{
		if (null == obj.Data)
		{
			return;
		}
		int taskId = (int)obj.Data;
		TaskManager taskManager = Singleton<Globals>.Instance.MTaskManager;
		TaskData running = taskManager._mUnfinishList.Find(t => t.Task_ID == taskId);
		if (running == null && taskManager._mCanAcceptList.Contains(taskId))
		{
			NetSender.Instance.RequestTaskAccept(taskId);
		}
		else if (running != null && (running.State == TALKSTATE.COMPLETE || running.IsPass))
		{
			NetSender.Instance.RequestTaskComplete(taskId);
		}
		else
		{
			UnfinishTaskDoSameThing(taskId);
		}
	}
}
