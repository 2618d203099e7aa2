/*
 * Declares the base class that each game state derives from, and the enum that names those states.
 * Subclasses must implement the five lifecycle methods. Every finger callback has a default that
 * ignores its input and returns false, so a state overrides only the events it handles.
 */
using UnityEngine;

/// <summary>
/// One state of the game (login, role creation, port, copy, battle ...), run by GameStatusManager.
/// A state that takes the finger input on the 3D scene adds itself to FingerEvent and overrides
/// the events it uses; the others use none.
/// </summary>
public abstract class GameStatus : IFingerEventListener
{
    /// <summary>
    /// GameStatusManager calls Initialize on entering the state, Release on leaving it and Update
    /// each frame while it is current.
    /// </summary>
    public abstract void Initialize();

    public abstract void Release();

    public abstract void Pause();

    public abstract void Resume();

    public abstract void Update();

    /// <summary>
    /// The default always reports active, while SetFingerEventActive ignores its argument; a state
    /// that needs switching off overrides both.
    /// </summary>
    public virtual bool IsFingerEventActive() { return true; }
    public virtual void SetFingerEventActive(bool active) { }
    public virtual bool OnFingerDownEvent(int fingerIndex, Vector2 fingerPos) { return false; }
    public virtual bool OnFingerUpEvent(int fingerIndex, Vector2 fingerPos, float timeHeldDown) { return false; }
    public virtual bool OnFingerMoveBeginEvent(int fingerIndex, Vector2 fingerPos) { return false; }
    public virtual bool OnFingerMoveEvent(int fingerIndex, Vector2 fingerPos) { return false; }
    public virtual bool OnFingerMoveEndEvent(int fingerIndex, Vector2 fingerPos) { return false; }
    public virtual bool OnFingerPinchBegin(Vector2 fingerPos1, Vector2 fingerPos2) { return false; }
    public virtual bool OnFingerPinchMove(Vector2 fingerPos1, Vector2 fingerPos2, float delta) { return false; }
    public virtual bool OnFingerPinchEnd(Vector2 fingerPos1, Vector2 fingerPos2) { return false; }
    public virtual bool OnFingerStationaryBeginEvent(int fingerIndex, Vector2 fingerPos) { return false; }
    public virtual bool OnFingerStationaryEvent(int fingerIndex, Vector2 fingerPos, float elapsedTime) { return false; }
    public virtual bool OnFingerStationaryEndEvent(int fingerIndex, Vector2 fingerPos, float elapsedTime) { return false; }
    public virtual bool OnFingerDragBeginEvent(int fingerIndex, Vector2 fingerPos, Vector2 startPos) { return false; }
    public virtual bool OnFingerDragMoveEvent(int fingerIndex, Vector2 fingerPos, Vector2 delta) { return false; }
    public virtual bool OnFingerDragEndEvent(int fingerIndex, Vector2 fingerPos) { return false; }
}

/// <summary>
/// Each value except GAME_STATE_INITIAL has a status registered in GameStatusManager; entering
/// INITIAL leaves no current status.
/// </summary>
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
