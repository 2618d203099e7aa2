using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the player's tasks: the unfinished ones (tracked on the main screen, main tasks
/// first), the ids of the tasks that can be accepted and of the finished ones, the daily task
/// and the copy of the task being followed.
/// </summary>
public class TaskManager : MonoBehaviour
{
	/// <summary>
	/// Task_Category values of TaskConfig.
	/// </summary>
	public enum TaskType
	{
		TYPE_MAIN = 1,
	}

	public List<TaskData> _mUnfinishList = new List<TaskData>();
	public List<int> _mCanAcceptList = new List<int>();
	public List<int> _mFinishedList = new List<int>();
	public TaskDailyData mTaskDailyData = new TaskDailyData();

	private int _mCurTaskCopyId = -1;
	private TaskData _mCurTask;

	/// <summary>
	/// Forgets the task lists of a previous login before the server sends them again.
	/// </summary>
	public void InitTaskData()
	{
		_mUnfinishList.Clear();
		_mCanAcceptList.Clear();
		_mFinishedList.Clear();
		mTaskDailyData = new TaskDailyData();
		ClearCurTask();
		// The running tasks are asked for anew; their answer asks for the daily task list, and
		// that one for the running daily task (ReceiveTaskGetRunning, ReceiveTaskDailyGetList).
		NetSender.Instance.RequestTaskGetRunning();
	}

	public void SetCurTaskCopyId(int copyId)
	{
		_mCurTaskCopyId = copyId;
	}

	public int GetCurTaskCopyId()
	{
		return _mCurTaskCopyId;
	}

	/// <summary>
	/// The task being followed is done (its reward has been shown).
	/// </summary>
	public void ClearCurTask()
	{
		_mCurTask = null;
		_mCurTaskCopyId = -1;
	}

	/// <summary>
	/// Tapping a port building: if an unfinished task has that building (npc) as its target,
	/// the task becomes the one followed, the callback runs and true is returned; otherwise
	/// false and the building does its own work.
	/// </summary>
	public bool GoToTalk(int npcLogicID, Action talkDoneCallback)
	{
		TaskConfig taskConfig = Singleton<Globals>.Instance.MDataTableManager.GetConfig<TaskConfig>();
		Dictionary<int, TaskConfig.TaskObject> taskList = null;
		taskConfig.GeTaskObjectList(out taskList);
		if (taskList == null)
			return false;

		foreach (TaskData task in _mUnfinishList)
		{
			TaskConfig.TaskObject taskObject;
			if (!taskList.TryGetValue(task.Task_ID, out taskObject))
				continue;
			if (taskObject.TargetID != npcLogicID)
				continue;

			_mCurTask = task;
			// A task whose goal is met hands in at its target with the completion talk; one still
			// running shows its middle talk. Without talk lines the callback runs at once.
			bool handIn = task.State == TALKSTATE.COMPLETE || task.IsPass;
			int talkId = handIn ? taskObject.Complete_Task_TalkID : taskObject.Middle_Task_TalkID;
			int taskId = task.Task_ID;
			ShowTalk(talkId, () =>
			{
				if (talkDoneCallback != null)
					talkDoneCallback();
				if (handIn)
					NetSender.Instance.RequestTaskComplete(taskId);
			});
			UpdateTaskTrackView();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Shows the lines of a talk (TaskTalksIDConfig: per line a side, a portrait and a
	/// TaskDialogConfig text) in GUITaskTalkView, one a tap; after the last line the view closes
	/// and talkDone runs. A talk without lines runs talkDone at once.
	/// </summary>
	public void ShowTalk(int talkId, Action talkDone)
	{
		Dictionary<int, List<TaskTalksIDConfig.TaskTalksIDObject>> talks = null;
		Singleton<Globals>.Instance.MDataTableManager.GetConfig<TaskTalksIDConfig>().GeTTaskDialogDic(out talks);
		List<TaskTalksIDConfig.TaskTalksIDObject> lines = null;
		if (talks == null || !talks.TryGetValue(talkId, out lines) || lines.Count == 0)
		{
			if (talkDone != null)
				talkDone();
			return;
		}
		Dictionary<int, string> dialogs = null;
		Singleton<Globals>.Instance.MDataTableManager.GetConfig<TaskDialogConfig>().GeTTaskDialogDic(out dialogs);
		int next = 0;
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUITaskTalkView>(delegate(GUITaskTalkView gui)
		{
			Action showNext = null;
			showNext = () =>
			{
				if (next >= lines.Count)
				{
					gui.mForTZZDelegate = null;
					gui.Close();
					if (talkDone != null)
						talkDone();
					return;
				}
				TaskTalksIDConfig.TaskTalksIDObject line = lines[next++];
				string text = null;
				if (dialogs == null || !dialogs.TryGetValue(line.DialogID, out text))
					text = string.Empty;
				gui.SetText(text, line.Icon, line.Type);
			};
			gui.mForTZZDelegate = showNext;
			showNext();
			gui.TalkAniIn();
		});
	}

	/// <summary>
	/// Redraws the task tracking view of the main screen, when it is open.
	/// </summary>
	public void UpdateTaskTrackView()
	{
		GUITaskTrack taskTrack = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUITaskTrack>();
		if (taskTrack != null)
			taskTrack.UpdateData();
	}
}
