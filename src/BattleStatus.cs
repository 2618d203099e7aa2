using System;
using System.Collections.Generic;
using UnityEngine;
using GameData.BattleGameData;

/// <summary>
/// Plays a battle back from its result (MBattleResult): the steps run one after another; the
/// tutorial battle hooks its events (SetTeachEventDelegateType) to pause on them. When the
/// last step has run the logic state is END.
/// </summary>
public class BattleStatus : GameStatus
{
	public enum EBattleState
	{
		INVALID,
		PLAYING,
		END,
	}

	public enum TeachBattleEvent
	{
		e_startMoving,
		e_firstFire,
		e_ownShipDown,
	}

	/// <summary>
	/// Where the main camera stands outside a battle; put back when a battle is left.
	/// </summary>
	public static Vector3 CamOrignalPos = Vector3.zero;

	/// <summary>
	/// The camera track of the battle.
	/// </summary>
	public static string FightCameraTrack = "FightCameraTrack";

	/// <summary>
	/// Seconds each battle step takes.
	/// </summary>
	protected const float STEP_INTERVAL = 1.0f;

	public BattleResult MBattleResult;
	public Action<GUIBattle> m_guiLoadedCallback;

	protected EBattleState _mLogicState = EBattleState.INVALID;
	protected int _mStepIndex;
	protected float _mStepTime;
	private Dictionary<TeachBattleEvent, Action<TeachBattleEvent>> _mTeachEvents = new Dictionary<TeachBattleEvent, Action<TeachBattleEvent>>();
	private bool _mFirstFireRaised;
	private bool _mPaused;

	public override void Initialize()
	{
		_mLogicState = EBattleState.PLAYING;
		_mStepIndex = 0;
		_mStepTime = 0.0f;
		_mFirstFireRaised = false;
		_mPaused = false;
		CamOrignalPos = Camera.main != null ? Camera.main.transform.position : Vector3.zero;

		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIBattle>(delegate(GUIBattle gui)
		{
			if (m_guiLoadedCallback != null)
				m_guiLoadedCallback(gui);
		});
		RaiseTeachEvent(TeachBattleEvent.e_startMoving);
	}

	public override void Release()
	{
		_mLogicState = EBattleState.INVALID;
		_mTeachEvents.Clear();
		MBattleResult = null;
		if (Camera.main != null)
			Camera.main.transform.position = CamOrignalPos;
	}

	public override void Pause()
	{
		_mPaused = true;
	}

	public override void Resume()
	{
		_mPaused = false;
	}

	public override void Update()
	{
		if (_mPaused || _mLogicState != EBattleState.PLAYING)
			return;

		_mStepTime += Time.deltaTime;
		if (_mStepTime < STEP_INTERVAL)
			return;
		_mStepTime = 0.0f;

		List<BattleStep> steps = MBattleResult != null ? MBattleResult.BattleSteps : null;
		if (steps == null || _mStepIndex >= steps.Count)
		{
			_mLogicState = EBattleState.END;
			OnBattleEnd();
			return;
		}

		if (!_mFirstFireRaised)
		{
			_mFirstFireRaised = true;
			RaiseTeachEvent(TeachBattleEvent.e_firstFire);
		}
		_mStepIndex++;
		if (_mStepIndex >= steps.Count)
			RaiseTeachEvent(TeachBattleEvent.e_ownShipDown);
	}

	/// <summary>
	/// Quick fight: the steps not yet played are passed over and the battle ends at once.
	/// </summary>
	public void SkipToEnd()
	{
		if (_mLogicState != EBattleState.PLAYING)
			return;
		List<BattleStep> steps = MBattleResult != null ? MBattleResult.BattleSteps : null;
		_mStepIndex = steps != null ? steps.Count : 0;
		_mStepTime = STEP_INTERVAL;
	}

	/// <summary>
	/// How many steps have been played.
	/// </summary>
	public int PlayedStepCount
	{
		get { return _mStepIndex; }
	}

	public EBattleState GetLogicState()
	{
		return _mLogicState;
	}

	public void SetTeachEventDelegateType(TeachBattleEvent type, Action<TeachBattleEvent> eventDelegate)
	{
		_mTeachEvents[type] = eventDelegate;
	}

	protected void RaiseTeachEvent(TeachBattleEvent type)
	{
		Action<TeachBattleEvent> eventDelegate;
		if (_mTeachEvents.TryGetValue(type, out eventDelegate) && eventDelegate != null)
			eventDelegate(type);
	}

	/// <summary>
	/// The last step has run.
	/// </summary>
	protected virtual void OnBattleEnd()
	{
	}
}

/// <summary>
/// The battle state (GAME_STATE_BATTLE): plays the battle back and, at its end, leaves to the
/// state the battle was entered from.
/// </summary>
public class GameStatus_Battle : BattleStatus
{
	private FightCutscene _mFightCutscene;
	private GameState _mReturnState = GameState.GAME_STATE_PORT;

	public override void Initialize()
	{
		// SetGameState has already moved MGameState/MGameNextState on to the battle; the state it
		// left is the one to go back to (a copy, or else the port).
		GameState previous = Singleton<GameStatusManager>.Instance.MGameLastState;
		_mReturnState = previous == GameState.GAME_STATE_COPY ? GameState.GAME_STATE_COPY : GameState.GAME_STATE_PORT;
		base.Initialize();
	}

	public override void Release()
	{
		if (_mFightCutscene != null)
		{
			UnityEngine.Object.Destroy(_mFightCutscene.gameObject);
			_mFightCutscene = null;
		}
		base.Release();
	}

	/// <summary>
	/// The cut-scene that covers the change into a battle, made on first use.
	/// </summary>
	public FightCutscene GetFightCutscene()
	{
		if (_mFightCutscene == null)
		{
			GameObject go = new GameObject("FightCutscene");
			_mFightCutscene = go.AddComponent<FightCutscene>();
		}
		return _mFightCutscene;
	}

	/// <summary>
	/// The state the battle returns to when it is left.
	/// </summary>
	public GameState MReturnState
	{
		get { return _mReturnState; }
	}

	protected override void OnBattleEnd()
	{
		BattleResult result = MBattleResult;
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIBattle>(delegate(GUIBattle gui)
		{
			gui.ShowResult(result);
		});
	}

	/// <summary>
	/// Leaves the ended battle: closes the battle screen, goes back to the state the battle was
	/// entered from, tells the windows waiting for the battle (arena, port contest) with its result,
	/// and shows what the beaten fleets dropped.
	/// </summary>
	public void LeaveBattle()
	{
		if (Singleton<GameStatusManager>.Instance.MCurrentGameStatus != this || _mLogicState != EBattleState.END)
			return;
		BattleResult result = MBattleResult;
		GUIBattle gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBattle>();
		if (gui != null)
			gui.Close();
		Singleton<GameStatusManager>.Instance.SetGameState(_mReturnState);
		new BattleStatusPublisher().NotifyLeaveBattle(result);
		if (GUISingleDrop.dropItemList.Count > 0)
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUISingleDrop>(delegate(GUISingleDrop drop) { drop.UpdateData(); });
	}
}
