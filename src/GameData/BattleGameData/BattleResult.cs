namespace GameData.BattleGameData
{
    /// <summary>
    /// A battle's outcome as the game server reports it.
    /// </summary>
    public partial class BattleResult
    {
        public enum EWinResult
        {
            OBSERVER_WIN,
        }
    }
}

/// <summary>
/// What a battle was fought for.
/// </summary>
public enum BattleType
{
    COPY_BATTLE,
    ARENA_BATTLE,
    PORT_VIE_BATTLE,
    PROT_DEFENSE_BATTLE,
    TASK_BATTLE,
    EXPLORE_BATTLE,
    UNION_BATTLE,
    PVP,
}
