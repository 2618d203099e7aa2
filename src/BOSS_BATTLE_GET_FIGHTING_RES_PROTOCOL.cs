/// <summary>
/// Boss battle status kept by GameDataManager.
/// </summary>
public enum BOSS_BATTLE_GET_FIGHTING_RES_PROTOCOL
{
	// As the info answer's status: 1 the boss is being fought (GUIBossBattle.JudgeFighting),
	// 2 the fight has ended.
	BOSS_BATTLE_IS_FIGHTING = 1,
	BOSS_BATTLE_IS_BATTLE_END = 2,
}
