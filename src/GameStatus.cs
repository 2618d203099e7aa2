/// <summary>
/// One state of the game (login, role creation, port, copy, battle ...), run by GameStatusManager.
/// </summary>
public abstract class GameStatus
{
    public abstract void Initialize();

    public abstract void Release();

    public abstract void Pause();

    public abstract void Resume();

    public abstract void Update();
}

public enum GameState
{
    GAME_STATE_INITIAL,
    GAME_STATE_ROLE_CREATE,
    GAME_STATE_PORT,
    GAME_STATE_COPY,
    GAME_STATE_BATTLE,
    GAME_STATE_BOSSBATTLE,
    GAME_STATE_PLAYER_DOCK,
}
