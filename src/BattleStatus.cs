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
	/// Seconds each battle step takes at least; a step also waits for its missiles and moves.
	/// </summary>
	protected const float STEP_INTERVAL = 1.0f;

	/// <summary>
	/// The sides stand this far apart (the attackers at negative z, facing the others); the places
	/// of a fleet's formation are SHIP_SPACING apart along x.
	/// </summary>
	public const float SIDE_DISTANCE = 300f;
	public const float SHIP_SPACING = 60f;

	/// <summary>
	/// A damage or skill text rises this far (GUI units) while it shows, over TEXT_RISE_TIME.
	/// </summary>
	public const float TEXT_RISE = 40f;
	public const float TEXT_RISE_TIME = 0.8f;

	public BattleResult MBattleResult;
	public Action<GUIBattle> m_guiLoadedCallback;

	protected EBattleState _mLogicState = EBattleState.INVALID;
	protected int _mStepIndex;
	protected float _mStepTime;
	private Dictionary<TeachBattleEvent, Action<TeachBattleEvent>> _mTeachEvents = new Dictionary<TeachBattleEvent, Action<TeachBattleEvent>>();
	private bool _mStartMovingRaised;
	private bool _mFirstFireRaised;
	private bool _mPaused;

	// The battle's ships by their battle ShipID, with their side; the missiles in flight; the texts shown.
	private Dictionary<int, WarshipL> _mWarships = new Dictionary<int, WarshipL>();
	private Dictionary<int, bool> _mAttackers = new Dictionary<int, bool>();
	private List<MissileL> _mMissiles = new List<MissileL>();
	private List<GameObject> _mTexts = new List<GameObject>();
	private BattleCamera _mCamera;

	public override void Initialize()
	{
		_mLogicState = EBattleState.PLAYING;
		_mStepIndex = 0;
		_mStepTime = 0.0f;
		_mStartMovingRaised = false;
		_mFirstFireRaised = false;
		_mPaused = false;
		CamOrignalPos = Camera.main != null ? Camera.main.transform.position : Vector3.zero;
		_mCamera = BattleCamera.Use(true);
		CreateFleets();

		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIBattle>(delegate(GUIBattle gui)
		{
			if (m_guiLoadedCallback != null)
				m_guiLoadedCallback(gui);
		});
	}

	public override void Release()
	{
		_mLogicState = EBattleState.INVALID;
		_mTeachEvents.Clear();
		MBattleResult = null;
		foreach (MissileL missile in _mMissiles)
			missile.OnEnd();
		_mMissiles.Clear();
		foreach (WarshipL ship in _mWarships.Values)
			ship.Release();
		_mWarships.Clear();
		_mAttackers.Clear();
		foreach (GameObject text in _mTexts)
			UnityEngine.Object.Destroy(text);
		_mTexts.Clear();
		// The battle screen (its result) goes with the battle.
		GUIBattle gui = Singleton<Globals>.Instance.MGUIManager.GetGUIWindow<GUIBattle>();
		if (gui != null)
			gui.Close();
		BattleCamera.Use(false);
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

		if (!_mStartMovingRaised)
		{
			_mStartMovingRaised = true;
			RaiseTeachEvent(TeachBattleEvent.e_startMoving);
		}
		_mStepTime += Time.deltaTime;
		bool busy = UpdateShipsAndMissiles();
		if (_mStepTime < STEP_INTERVAL || busy)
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
		PlayStep(steps[_mStepIndex], false);
		_mStepIndex++;
		if (_mStepIndex >= steps.Count)
			RaiseTeachEvent(TeachBattleEvent.e_ownShipDown);
	}

	/// <summary>
	/// Quick fight: the steps not yet played are passed over (their moves and hits take effect at
	/// once, the missiles in flight land) and the battle ends at once.
	/// </summary>
	public void SkipToEnd()
	{
		if (_mLogicState != EBattleState.PLAYING)
			return;
		foreach (MissileL missile in new List<MissileL>(_mMissiles))
			missile.Finish();
		_mMissiles.Clear();
		List<BattleStep> steps = MBattleResult != null ? MBattleResult.BattleSteps : null;
		for (; steps != null && _mStepIndex < steps.Count; _mStepIndex++)
			PlayStep(steps[_mStepIndex], true);
		_mStepTime = STEP_INTERVAL;
	}

	/// <summary>
	/// How many steps have been played.
	/// </summary>
	public int PlayedStepCount
	{
		get { return _mStepIndex; }
	}

	/// <summary>
	/// The ship of the battle with this ShipID; null for one not in it or sunk.
	/// </summary>
	public WarshipL GetWarship(int shipID)
	{
		WarshipL ship;
		return _mWarships.TryGetValue(shipID, out ship) ? ship : null;
	}

	/// <summary>
	/// How many missiles are in flight.
	/// </summary>
	public int MissileCount
	{
		get { return _mMissiles.Count; }
	}

	/// <summary>
	/// Where the formation place of a side lies.
	/// </summary>
	public static Vector3 PlacePosition(bool attacker, int place)
	{
		return new Vector3(place * SHIP_SPACING, 0f, (attacker ? -0.5f : 0.5f) * SIDE_DISTANCE);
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

	/// <summary>
	/// Each ship of the fleets comes in at its formation place with the life it brings, named.
	/// </summary>
	private void CreateFleets()
	{
		if (MBattleResult == null)
			return;
		foreach (Fleet fleet in MBattleResult.Fleets)
		{
			foreach (Ship ship in fleet.Ships)
			{
				WarshipData data = new WarshipData(ship.ShipID, ship.TypeID, ship.IsNpc);
				if (!string.IsNullOrEmpty(ship.ShipName))
					data.BasicData.Name = ship.ShipName;
				data.PropertyData.Life = ship.InitialCurrentLife;
				data.PropertyData.MaxLife = ship.MaxLife;
				WarshipL warship = new WarshipL(data);
				bool attacker = fleet.IsAttacker;
				_mWarships[ship.ShipID] = warship;
				_mAttackers[ship.ShipID] = attacker;
				warship.ForceMoveTo(PlacePosition(attacker, ship.Position));
				warship.Initialize(delegate(WarshipL ws)
				{
					ws.U3DGameObject.transform.rotation = Quaternion.LookRotation(attacker ? Vector3.forward : Vector3.back);
					ws.Show3DName(true);
				});
			}
		}
	}

	/// <summary>
	/// One step: each ship named in it takes its power, goes to its place and fires its skill at
	/// its targets. Played at once (quick fight), the moves and hits take effect without missiles.
	/// </summary>
	private void PlayStep(BattleStep step, bool atOnce)
	{
		foreach (BattleShip battleShip in step.BattleShips)
		{
			WarshipL ship = GetWarship(battleShip.ShipID);
			if (ship == null)
				continue;
			ship.Data.PropertyData.Power = battleShip.CurrentPower;
			Vector3 place = PlacePosition(_mAttackers[battleShip.ShipID], battleShip.CurrentPosition);
			if (atOnce)
				ship.ForceMoveTo(place);
			else if (place != ship.lastTargetPosition)
				ship.MoveTo(place, false, null);

			SkillData skill = Singleton<Globals>.Instance.MSkillManager.GetSkillData(battleShip.SkillLogicID);
			if (!atOnce && skill != null && !skill.BasicData.SkillIsNormalAttack)
				ShowText(ship, skill.BasicData.SkillName);
			if (battleShip.AttackedTargets.Count > 0)
				ship.PlayAnimation(AnimationDefine.ANIMATION_ATTACK);
			foreach (AttackedTarget attacked in battleShip.AttackedTargets)
			{
				WarshipL target = GetWarship(attacked.ShipID);
				if (target == null)
					continue;
				int targetID = attacked.ShipID;
				float damage = attacked.Damage;
				if (atOnce)
				{
					Hit(targetID, damage, false);
					continue;
				}
				MissileL missile = Singleton<Globals>.Instance.MSkillManager.Fire(skill,
					ship.GetTagPointPosition(TagPointDefine.TAG_POINT_SHIP_CANNON), target.Position,
					delegate() { Hit(targetID, damage, true); });
				if (missile != null)
					_mMissiles.Add(missile);
			}
		}
	}

	/// <summary>
	/// A hit lands: the ship takes the damage (shown over it) and, at zero life, sinks and leaves
	/// the battle.
	/// </summary>
	private void Hit(int shipID, float damage, bool show)
	{
		WarshipL ship = GetWarship(shipID);
		if (ship == null)
			return;
		bool sunk = ship.TakeDamage(damage);
		if (show)
			ShowText(ship, (damage >= 0f ? "-" : "+") + Mathf.RoundToInt(Mathf.Abs(damage)));
		if (sunk)
		{
			ship.Sink();
			_mWarships.Remove(shipID);
		}
	}

	/// <summary>
	/// Moves the ships and the missiles on; true while any is still under way.
	/// </summary>
	private bool UpdateShipsAndMissiles()
	{
		bool busy = false;
		Vector3 centre = Vector3.zero;
		foreach (WarshipL ship in _mWarships.Values)
		{
			ship.Update();
			busy |= ship._isMoving;
			centre += ship.Position;
		}
		if (_mWarships.Count > 0 && _mCamera != null)
			_mCamera.LookAtPoint = centre / _mWarships.Count;
		foreach (MissileL missile in new List<MissileL>(_mMissiles))
			missile.Update();
		_mMissiles.RemoveAll(delegate(MissileL missile) { return missile.IsEnd; });
		return busy || _mMissiles.Count > 0;
	}

	/// <summary>
	/// A text over the ship (under EZ3DItemParent) that rises and, after a second, fades
	/// (AffectorDelayFade) and goes.
	/// </summary>
	private void ShowText(WarshipL ship, string text)
	{
		if (string.IsNullOrEmpty(text))
			return;
		GameObject textObj = new GameObject("BattleText");
		textObj.transform.parent = Singleton<Globals>.Instance.M3DItemManager.EZ3DItemParent;
		textObj.transform.localScale = Vector3.one;
		EZ3DSimipleText label = textObj.AddComponent(typeof(EZ3DSimipleText)) as EZ3DSimipleText;
		label.TextLabel = textObj.AddComponent(typeof(SpriteText)) as SpriteText;
		label.SetText(text);
		label.Reposition(ship.Position + new Vector3(0f, WarshipL.NAME_HEIGHT, 0f));
		AnimationControl.DoPositionAnimate(textObj, textObj.transform.localPosition + new Vector3(0f, TEXT_RISE, 0f), TEXT_RISE_TIME, null);
		_mTexts.Add(textObj);
		new AffectorDelayFade().DoAffect(null, delegate(Affector affector)
		{
			_mTexts.Remove(textObj);
			UnityEngine.Object.Destroy(textObj);
		}, textObj);
	}
}

/// <summary>
/// The camera controller of a battle (Globals.MCameraController, on which timed affectors run):
/// while a battle plays, the main camera stands over the middle of its ships (BattleStatus puts it
/// back at CamOrignalPos when the battle is left).
/// </summary>
public class BattleCamera : CameraBehaviour
{
	public static Vector3 CAMERA_OFFSET = new Vector3(0f, 300f, -300f);

	public Vector3 LookAtPoint = Vector3.zero;

	/// <summary>
	/// Turns the controller on for a battle (made, under the starter, when there is none) or off.
	/// </summary>
	public static BattleCamera Use(bool on)
	{
		Globals globals = Singleton<Globals>.Instance;
		BattleCamera camera = globals.MCameraController as BattleCamera;
		if (camera == null && on)
		{
			GameObject go = new GameObject("BattleCamera");
			if (globals.MStarter != null)
				go.transform.parent = globals.MStarter.transform;
			camera = go.AddComponent<BattleCamera>();
			globals.MCameraController = camera;
		}
		if (camera != null)
			camera.enabled = on;
		return camera;
	}

	public override void LateUpdate()
	{
		if (Camera.main != null)
			Camera.main.transform.position = LookAtPoint + CAMERA_OFFSET;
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
		// A duel from the dock goes back there after its result (the TASK_BATTLE dialog's OK).
		Singleton<GameStatusManager>.Instance.EnterPKBattleByPlayerDock = previous == GameState.GAME_STATE_PLAYER_DOCK;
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
		// A duel's result (the PK result the server pushed) shows in its dialog, whose OK leaves.
		if (result != null && result.BattleType == BattleType.TASK_BATTLE)
			Singleton<Globals>.Instance.MGUIManager.CreateGUIDialog(delegate(GUIDialog dialog)
			{
				dialog.SetDialogType(EDialogType.TASK_BATTLE);
			}, EDialogStyle.DialogOk);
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
		// The player's ships keep the lives they ended the battle with.
		if (result != null)
		foreach (WarshipBattleEndCurrLife life in result.ListWarshipBattleEndCurrLife)
		{
			WarshipData warshipData = Singleton<Globals>.Instance.MGameDataManager.MActorData.GetWarshipData(life.ShipID);
			if (warshipData != null)
				warshipData.PropertyData.Life = life.ShipCurrLife;
		}
		Singleton<GameStatusManager>.Instance.SetGameState(_mReturnState);
		new BattleStatusPublisher().NotifyLeaveBattle(result);
		if (GUISingleDrop.dropItemList.Count > 0)
			Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUISingleDrop>(delegate(GUISingleDrop drop) { drop.UpdateData(); });
	}
}
