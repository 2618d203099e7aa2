/// <summary>
/// The boss battle state (GAME_STATE_BOSSBATTLE): the boss battle window (GUIBossBattle)
/// runs the fight from the boss battle data the server pushes.
/// </summary>
public class BossBattleStatus : GameStatus
{
	public override void Initialize()
	{
		Singleton<Globals>.Instance.MGUIManager.CreateWindow<GUIBossBattle>(delegate(GUIBossBattle gui) { });
	}

	public override void Release()
	{
	}

	public override void Pause()
	{
	}

	public override void Resume()
	{
	}

	public override void Update()
	{
	}
}
