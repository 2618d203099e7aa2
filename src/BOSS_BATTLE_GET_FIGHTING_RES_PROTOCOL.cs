/// <summary>
/// Boss battle status kept by GameDataManager.
/// </summary>
public enum BOSS_BATTLE_GET_FIGHTING_RES_PROTOCOL
{
	BOSS_BATTLE_IS_FIGHTING,
	BOSS_BATTLE_IS_BATTLE_END,
}
