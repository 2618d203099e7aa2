/*
 * Keeps one GameStatus object per state, built once in the constructor and reused each time that
 * state is entered. SetGameState releases the current status, records the previous state and
 * initializes the new one. Update forwards each call only to the current status.
 */
using System.Collections.Generic;

/// <summary>
/// The game's state machine: one GameStatus runs at a time; SetGameState releases it and
/// initializes the status of the new state.
/// </summary>
public partial class GameStatusManager : Singleton<GameStatusManager>
{
    private GameState _mGameState = GameState.GAME_STATE_INITIAL;
    private GameState _mGameNextState = GameState.GAME_STATE_INITIAL;
    private GameState _mGameLastState = GameState.GAME_STATE_INITIAL;
    private GameStatus _mCurrentGameStatus;
    /// <summary>
    /// GAME_STATE_INITIAL has no entry.
    /// </summary>
    private readonly Dictionary<GameState, GameStatus> _mStatusList = new Dictionary<GameState, GameStatus>();

    /// <summary>
    /// Held in typed fields as well as in the table, so the accessors return the very objects the
    /// table runs. Because each object is reused, its Initialize has to cope with whatever the last
    /// visit left behind.
    /// </summary>
    private readonly PortStatus _mPortStatus = new PortStatus();
    private readonly CopyStatus _mCopyStatus = new CopyStatus();
    private readonly GameStatus_Battle _mBattleStatus = new GameStatus_Battle();
    private readonly PlayerDockStatus _mPlayerDockStatus = new PlayerDockStatus();

    public bool EnterPKBattleByPlayerDock;

    public GameStatusManager()
    {
        _mStatusList[GameState.GAME_STATE_ROLE_CREATE] = new RoleCreateStatus();
        _mStatusList[GameState.GAME_STATE_PORT] = _mPortStatus;
        _mStatusList[GameState.GAME_STATE_COPY] = _mCopyStatus;
        _mStatusList[GameState.GAME_STATE_BATTLE] = _mBattleStatus;
        _mStatusList[GameState.GAME_STATE_BOSSBATTLE] = new BossBattleStatus();
        _mStatusList[GameState.GAME_STATE_PLAYER_DOCK] = _mPlayerDockStatus;
    }

    public PortStatus MPortStatus
    {
        get { return _mPortStatus; }
    }

    public CopyStatus MCopyStatus
    {
        get { return _mCopyStatus; }
    }

    /// <summary>
    /// Returns the same object as MCopyStatus.
    /// </summary>
    public CopyStatus _pCopyStatus
    {
        get { return _mCopyStatus; }
    }

    public GameStatus_Battle MBattleStatus
    {
        get { return _mBattleStatus; }
    }

    public PlayerDockStatus MPlayerDockStatus
    {
        get { return _mPlayerDockStatus; }
    }

    public GameState MGameState
    {
        get { return _mGameState; }
    }

    /// <summary>
    /// SetGameState overwrites this with the state it enters.
    /// </summary>
    public GameState MGameNextState
    {
        get { return _mGameNextState; }
        set { _mGameNextState = value; }
    }

    /// <summary>
    /// The state the game was in before the last SetGameState.
    /// </summary>
    public GameState MGameLastState
    {
        get { return _mGameLastState; }
    }

    public GameStatus MCurrentGameStatus
    {
        get { return _mCurrentGameStatus; }
    }

    public GameState GetStatus()
    {
        return _mGameState;
    }

    public void SetGameState(GameState state)
    {
        // The old status is released before the new one initializes. Re-entering the current state
        // releases the same object and then initializes it again.
        if (_mCurrentGameStatus != null)
            _mCurrentGameStatus.Release();
        // Example: going from PORT to BATTLE leaves MGameLastState as PORT.
        _mGameLastState = _mGameState;
        _mGameState = state;
        _mGameNextState = state;
        GameStatus next;
        // For an unregistered state, TryGetValue yields null, so no status runs and Update does
        // nothing.
        _mStatusList.TryGetValue(state, out next);
        _mCurrentGameStatus = next;
        if (_mCurrentGameStatus != null)
            _mCurrentGameStatus.Initialize();
        // Role creation happens in the role window, which starts at the camp choice.
        if (state == GameState.GAME_STATE_ROLE_CREATE)
            Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUILogin>(delegate(GUILogin gui)
            {
                gui.GoToLoginType(GUILogin.LoginType.CampSelect);
            });
    }

    public void Update()
    {
        // Nothing runs before the first SetGameState, because no status is current until then.
        if (_mCurrentGameStatus != null)
            _mCurrentGameStatus.Update();
    }
}
