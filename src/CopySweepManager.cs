using UnityEngine;

/// <summary>
/// 扫荡管理: keeps the raid (copy sweep) state the server's raid replies hand it and runs the
/// sweep countdown on the player loop. The countdown is published through TimerTickPublisher,
/// which the sweep window (GUICopySweep) listens to.
/// </summary>
public class CopySweepManager : MonoBehaviour
{
	/// <summary>
	/// The number of runs the sweep window starts from (its Reset button goes back to it too).
	/// </summary>
	public const int DEFAULT_SWEEP_COUNT = 4;

	/// <summary>
	/// While the countdown stands at zero and the server has not yet said the sweep is over, the
	/// raid state is asked for again after this many seconds.
	/// </summary>
	public const int SERVER_POLL_SECONDS = 5;

	// 扫荡的副本ID
	[HideInInspector] public int CopyID;

	// 已扫荡次数
	[HideInInspector] public int AlreadyNumber;

	// 扫荡开始时间（服务器时间）
	[HideInInspector] public long BeginTime;

	// 扫荡剩余秒数
	[HideInInspector] public int TimeLeft;

	// 扫荡是否正常完成
	[HideInInspector] public bool IsSweepNormalFinish;

	// 加速消耗的元宝
	[HideInInspector] public int ConsumeIngot;

	// 下次打开扫荡界面时先向服务器取扫荡数据
	[HideInInspector] public bool ShowSweepUI;

	// 是否正在扫荡
	[HideInInspector] public bool IsSweeping;

	// 扫荡次数
	[HideInInspector] public int copySweepCount = DEFAULT_SWEEP_COUNT;

	// 自动出售掉落
	[HideInInspector] public bool autoSaleItem;

	// 扫荡掉落记录
	[HideInInspector] public CopySweepData _copySweepData = new CopySweepData();

	private TimerTickPublisher _mPublisher = new TimerTickPublisher();
	private bool _mIsTicking = false;
	private int _mPollWait = 0;

	/// <summary>
	/// 计时开始: the sweep is running; the countdown goes on from TimeLeft, one tick a second.
	/// </summary>
	public void TimerStart()
	{
		IsSweeping = true;
		_mPollWait = 0;
		_mPublisher.NotifyTimerStart(TimeLeft);
		StartTicking();
	}

	/// <summary>
	/// 计时结束: the sweep is over (finished, stopped or refused by the server).
	/// </summary>
	public void TimerEnd()
	{
		StopTicking();
		IsSweeping = false;
		_mPublisher.NotifyTimerEnd(TimeLeft);
	}

	/// <summary>
	/// Stops the countdown while the sweep still runs (an acceleration is on its way to the
	/// server, whose reply ends or restarts it).
	/// </summary>
	public void StopTimer()
	{
		StopTicking();
	}

	/// <summary>
	/// New drops arrived while the sweep goes on: the sweep window redraws its log, and the
	/// countdown keeps (or starts again) running.
	/// </summary>
	public void TimerRefresh()
	{
		_mPublisher.NotifyTimerRefresh();
		if (IsSweeping)
		{
			StartTicking();
		}
	}

	/// <summary>
	/// 计时每秒通知
	/// </summary>
	public void TimerTickNotify()
	{
		if (TimeLeft > 0)
		{
			TimeLeft--;
			_mPublisher.NotifyTimerTick(TimeLeft);
			return;
		}

		// The client's countdown is over; the server says whether the sweep is, and hands the
		// last drops. Until it does, it is asked again every SERVER_POLL_SECONDS.
		if (_mPollWait <= 0)
		{
			_mPollWait = SERVER_POLL_SECONDS;
			NetSender.Instance.RequestGetRaid(CopyID);
		}
		else
		{
			_mPollWait--;
		}
	}

	/// <summary>
	/// Whether the player's admiral (the main avatar) commands one of the ships of the formation
	/// chosen for battle; the sweep fights with that formation.
	/// </summary>
	public bool IsMainAvatarInShip()
	{
		PlayerData actor = Singleton<Globals>.Instance.MGameDataManager.MActorData;
		if (null == actor)
		{
			return false;
		}

		GameData.FormationData formation = null;
		if (!actor.MHoldFormationDataList.TryGetValue(actor.currSelectFormationID, out formation) || null == formation)
		{
			return false;
		}

		foreach (int warshipID in formation._dictFormationLocationShip.Values)
		{
			// -1 marks an empty position of the formation.
			if (warshipID == -1)
			{
				continue;
			}

			WarshipData warship = actor.GetWarshipData(warshipID);
			if (null == warship || !warship.HasGeneral)
			{
				continue;
			}

			GeneralData general = actor.GetGeneralData(warship.WarshipGeneralID);
			if (null != general && general.BasicData.IsAdmiral)
			{
				return true;
			}
		}
		return false;
	}

	private void StartTicking()
	{
		if (_mIsTicking)
		{
			return;
		}
		_mIsTicking = true;
		InvokeRepeating("TimerTickNotify", 1f, 1f);
	}

	private void StopTicking()
	{
		_mIsTicking = false;
		CancelInvoke("TimerTickNotify");
	}
}
